/*
 * Plays a flip-book animation on the attached UISlicedSprite by switching its spriteName through
 * every atlas sprite whose name starts with mPrefix, in sorted name order. The name list is built
 * in Start and rebuilt when namePrefix changes. Update advances at most one frame per call, at
 * mFPS, while the game is playing, and stops at the end unless looping. Reset lets a stopped
 * animation run again from index 0.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(UISlicedSprite))]
public class UISlicedSpriteAnimation : MonoBehaviour
{
	private UISlicedSprite mSprite;
	private float mDelta = 0f;
	private int mIndex = 0;
	private List<string> mSpriteNames = new List<string>();

	public int mFPS = 30;
	public string mPrefix = string.Empty;
	public bool mLoop = true;
	private bool mActive = true;

	public int frames { get { return mSpriteNames.Count; } }
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	/// <summary>
	/// Rebuilds only when the prefix actually changes, so assigning the same prefix again keeps the
	/// current list and index.
	/// </summary>
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }
	
	void Start ()
	{
		RebuildSpriteList ();
	}

	void Update ()
	{
		// Needs at least two frames and play mode; in the editor, despite ExecuteInEditMode,
		// nothing advances.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
		{
			mDelta += Time.deltaTime;
			float rate = 1f / mFPS;

			// Example: at 30 fps the rate is about 0.033 seconds, so with 60 updates per second
			// the frame changes roughly every second update.
			if (rate < mDelta)
			{
				// Only one rate is subtracted, so after a long update the leftover time is used up
				// over the following updates rather than by skipping frames.
				mDelta = (rate > 0f) ? mDelta - rate : 0f;

				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					// When not looping, the animation stops here, and because mActive is now false
					// the sprite keeps showing the last frame.
					mActive = loop;
				}

				if (mActive)
					mSprite.spriteName = mSpriteNames[mIndex];
			}
		}
	}
	
	void RebuildSpriteList ()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISlicedSprite>();
		
		mSpriteNames.Clear();
		
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;
			
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UIAtlas.Sprite sprite = sprites[i];
				
				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			// Sorting puts names such as walk_01, walk_02 in playback order, whatever their order
			// in the atlas.
			mSpriteNames.Sort();
		}
	}

	/// <summary>
	/// Does not touch the shown sprite or mDelta; the first frame is shown only when the next step
	/// wraps or advances the index.
	/// </summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
	}
}
