/*
 * Drives a progress bar in two phases while a request is pending. initProgress starts a request
 * phase that fills the slider until 90% of the total time. goOnProgressRest lets it run through
 * the last 10% and then invokes the finish callback once. Update advances both phases from frame
 * time.
 */
using UnityEngine;

public class ManagerProgress : MonoBehaviour {
    public UILabel		tip			= null;
    public UISlider		progress	= null;

    private	bool	progressing_request		= false;
    private bool	progressing_rest		= false;
	private float	progressTime			= 0.0f;
	private float	progressTotalTime;
    private float   progressRestTime;

    public delegate void ProgressFinishedNotify();
    public event ProgressFinishedNotify progressFinishedNotify;

    public void initProgress(string tipStr, float totalTime, ProgressFinishedNotify notify) {
        tip.text = tipStr;
 	    // Plain assignment replaces any handlers added to the event before.
 	    progressFinishedNotify = notify;
	    progressTotalTime = totalTime;
        // Example: a total of 5 seconds gives a rest of 0.5, so the bar fills for 4.5 seconds and
        // then holds near 0.9 until goOnProgressRest is called.
        progressRestTime = progressTotalTime * 0.1f;
	    progressing_request = true;
    }

    public void goOnProgressRest() {
	    progressing_rest = true;
    }

    public void destroySelf() {
        Destroy(gameObject);
    }

    void Update() {
	    if(progressing_request) {
		    progressTime += Time.deltaTime;
		    if(progressTime > progressTotalTime - progressRestTime) {
			    progressing_request = false;
		    } else {
			    progress.sliderValue = progressTime / progressTotalTime;
		    }
	    }

	    // The rest phase waits for the request phase to end, so calling goOnProgressRest early
	    // only sets a flag.
	    if(!progressing_request && progressing_rest) {
		    progressTime += Time.deltaTime;
		    if(progressTime > progressTotalTime) {
			    // Clearing the flag before the callback makes the callback fire at most once per
			    // initProgress.
			    progressing_rest = false;
                if (progressFinishedNotify != null) {
                    progressFinishedNotify();
                }
		    } else {
			    progress.sliderValue = progressTime / progressTotalTime;
		    }
	    }
    }
}
