// Stand-in for NGUI 2 input controls (UIButton*, UIEventListener, UIInput, UICheckbox, UISlider, UIPopupList), written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	// as in NGUI, a disabled button's collider is off, so taps don't reach it
	public bool isEnabled
	{
		get { return mEnabled; }
		set { mEnabled = value; Collider c = collider; if (c != null) c.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(true); }
	// the release goes to the object pressed, though its collider went off meanwhile
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(isPressed); }

	// sends functionName to the target (or this object), with this button's object as argument
	void Send(bool hit)
	{
		if (!enabled || string.IsNullOrEmpty(functionName) || hit && !UIEventListener.Reachable(gameObject)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	// a tap reaches an object unless it is hidden, its collider is off or the game destroyed it (the host's tap, touch and drag ask it too)
	public static bool Reachable(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		return c != null ? c.enabled : !go.Lacks(typeof(Collider));
	}

	void OnClick() { if (onClick != null && Reachable(gameObject)) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null && Reachable(gameObject)) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIInput : MonoBehaviour
{
	public delegate void SubmitDelegate(string inputString);

	public SubmitDelegate onSubmit;
	string mText = "";
	UILabel mLabel;

	// the text shows in the input's label, the label on or under the input's object
	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			if (mLabel != null) mLabel.text = value;
		}
	}

	// what the keyboard's done did: hands the text to onSubmit
	public void Submit() { if (onSubmit != null) onSubmit(text); }
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	void OnClick() { if (enabled) isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Vector2 fullSize;
	public int numberOfSteps;
	// the object told of a changed value, and the function it is told by (the editor wires these)
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;

	// a changed value is sent to the receiver; with steps, the value keeps to the nearest of numberOfSteps even
	// places from 0 to 1
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	// the bar the editor wires in: a child of the slider
	void Awake() { if (foreground == null) { foreground = new GameObject("Foreground").transform; foreground.parent = transform; } }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
}
