/*
 * Floating numbers drawn with AtlasNum that scale in, hold, rise and fade, timed with
 * realtimeSinceStartup. Add takes an entry from the mUnused pool, or creates a child object
 * holding an AtlasNum, and keeps mList sorted by movementStart. Update evaluates the three curves
 * for every entry, returns entries past the longest curve to the pool, and then stacks the live
 * entries upward. Offsets only push an entry higher than the one processed before it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Examples/HUD AltasNum")]
public class HUDAltasNum : MonoBehaviour
{
    /// <summary>
    /// time is when the entry was added and stay is how long it holds. movementStart = time + stay
    /// is where the offset and alpha curves begin.
    /// </summary>
    protected class AltasNumEntry
    {
        public float time;
        public float stay;
        public float offset;
        public AtlasNum m_altasNum;
        public UILabel label;
        public GameObject m_parent;
        public string val = string.Empty;

        public float movementStart { get { return time + stay; } }
    }

    public UIAtlas m_yellowAltas;
    public UIAtlas m_greenAltas;

    int counter = 0;
    /// <summary>
    /// The time of each curve's last key is that curve's duration. The defaults rise 40 units over
    /// 3 s, fade from 1 s to 3 s after movement starts, and grow to full size 0.25 s after
    /// creation.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));

    private List<AltasNumEntry> mList = new List<AltasNumEntry>();
    private List<AltasNumEntry> mUnused = new List<AltasNumEntry>();

    static int Comparison(AltasNumEntry a, AltasNumEntry b)
    {
        if (a.movementStart < b.movementStart) return -1;
        else if (a.movementStart > b.movementStart) return 1;
        return 0;
    }

    public bool isVisible { get { return mList.Count != 0; } }

    /// <summary>
    /// A pooled entry is taken from the end of mUnused, gets its time reset and offset zeroed, and
    /// is reactivated. A new entry starts at scale 0.01 and is named after counter.
    /// </summary>
    AltasNumEntry Create()
    {
        if (mUnused.Count > 0)
        {
            AltasNumEntry ent = mUnused[mUnused.Count - 1];
            mUnused.RemoveAt(mUnused.Count - 1);
            ent.time = Time.realtimeSinceStartup;
            NGUITools.SetActive(ent.m_parent, true);
            ent.offset = 0;
            mList.Add(ent);
            return ent;
        }
        AltasNumEntry entry = new AltasNumEntry();
        entry.time = Time.realtimeSinceStartup;
        entry.m_parent = new GameObject();
        entry.m_parent.transform.parent = transform;
        AtlasNum num = entry.m_parent.AddComponent<AtlasNum>();
        entry.m_altasNum = num;
        entry.m_parent.name = counter.ToString();
        entry.m_parent.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        mList.Add(entry);
        counter++;
        return entry;
    }

    void Delete(AltasNumEntry ent)
    {
        mList.Remove(ent);
        mUnused.Add(ent);
        NGUITools.SetActive(ent.m_parent, false);
    }

    /// <summary>
    /// Nothing is added while the component is disabled. The atlas is set on every call, so a
    /// pooled entry can switch between yellow and green. Sorting by movementStart means the end of
    /// mList holds the latest movers.
    /// </summary>
    public void Add(string text, float stayDuration, bool yellow)
    {
        if (!enabled) return;
        AltasNumEntry ent = Create();
        ent.stay = stayDuration;
        ent.m_altasNum.cornor = AtlasNum.Cornor.CENTER;
        if (yellow)
        {
            ent.m_altasNum.mAtlas = m_yellowAltas;
        }
        else
        {
            ent.m_altasNum.mAtlas = m_greenAltas;
        }
        ent.m_altasNum.SetValue(text);  
        // Update replaces this scale with the scaleCurve value on the next frame.
        ent.m_parent.transform.localScale = new Vector3(1,1,1);  
        ent.val = text;  
        mList.Sort(Comparison);
    }

    /// <summary>
    /// Counting down lets RemoveAt drop entries whose object is gone without skipping any. Entries
    /// that still have an object are only hidden and stay in mList.
    /// </summary>
    void OnDisable()
    {
        int i = mList.Count;

        while (i > 0)
        {
            AltasNumEntry ent = mList[--i];
            if (ent.m_parent != null) ent.m_parent.SetActive(false);
            else mList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Alpha is applied only to the direct child UISprites, which are the glyphs AtlasNum built.
    /// </summary>
    private void ChangeSpriteAlpha(Transform parent, float alpha)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            UISprite sp = parent.GetChild(i).GetComponent<UISprite>();
            if (sp != null)
                sp.alpha = alpha;
        }
    }

    void Update()
    {
        float time = Time.realtimeSinceStartup;
        Keyframe[] offsetCurveKeys = offsetCurve.keys;
        Keyframe[] alphaCurveKeys = alphaCurve.keys;
        Keyframe[] scaleCurveKeys = scaleCurve.keys;

        float movementDuration = offsetCurveKeys[offsetCurveKeys.Length - 1].time;
        float alphaDuration = alphaCurveKeys[alphaCurveKeys.Length - 1].time;
        float scaleDuration = scaleCurveKeys[scaleCurveKeys.Length - 1].time;
        // An entry lives until the longest curve ends. The defaults give max(0.25, 3, 3) = 3, so
        // an entry is removed 3 s after movementStart, which is stay + 3 s after it was added.
        float totalDuration = Mathf.Max(scaleDuration, Mathf.Max(movementDuration, alphaDuration));

        {
            int count = mList.Count;

            while (count > 0)
            {
                AltasNumEntry ent = mList[--count];
                // currentTime is negative during the hold, and the curves then return their first
                // key values: offset 0 and alpha 1.
                float currentTime = time - ent.movementStart;
                ent.offset = offsetCurve.Evaluate(currentTime);
                ChangeSpriteAlpha(ent.m_parent.transform, alphaCurve.Evaluate(currentTime));
                // Scale uses the time since creation rather than movementStart, so the pop-in
                // plays during the hold. The floor of 0.001 keeps the scale from reaching zero.
                float scale = scaleCurve.Evaluate(time - ent.time);
                if (scale < 0.001f)
                    scale = 0.001f;
                ent.m_parent.transform.localScale = new Vector3(scale, scale, scale);
                // Deleting at the current index while counting down leaves the lower, unvisited
                // indices where they were.
                if (currentTime > totalDuration)
                {
                    Delete(ent);
                }
                else
                {
                    ent.m_parent.SetActive(true);
                }
            }
        }

        // Walking from the latest mover down, each entry sits at the larger of the running y and
        // its own offset. y then grows by its rounded scale: 1 at full size, 0 below 0.5.
        float y = 0f;
        {
            int count = mList.Count;

            while (count > 0)
            {
                AltasNumEntry ent = mList[--count];
                y = Mathf.Max(y, ent.offset);
                ent.m_parent.transform.localPosition = new Vector3(0, y, 0);
                y += Mathf.Round(ent.m_parent.transform.localScale.y);

            }
        }
    }
}
