// Working replacement for NGUI: UIButton, UIEventListener, UIEventTrigger, UIToggle (react to the OnClick/OnPress/OnDrag... messages).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite, pressedSprite, disabledSprite;
	GameObject mTweenTarget;
	string mNormalSprite, mRestore;
	State mState = State.Normal;

	public GameObject tweenTarget { get { return mTweenTarget != null ? mTweenTarget : gameObject; } set { mTweenTarget = value; } }
	UISprite TargetSprite => tweenTarget.GetComponent<UISprite>();
	public State state { get { return mState; } set { SetState(value, true); } }

	// an explicit normal sprite is shown at once; the state sprites are shown only when set, and the
	// sprite seen before is put back when the button returns to Normal
	public string normalSprite
	{
		get { if (mNormalSprite != null) return mNormalSprite; var s = TargetSprite; return s != null ? s.spriteName : null; }
		set { mNormalSprite = value; if (mState == State.Normal) SetSprite(value); else mRestore = value; }
	}

	public bool isEnabled
	{
		get { if (!enabled) return false; var col = GetComponent<Collider>(); return col == null || col.enabled; }
		set
		{
			var col = GetComponent<Collider>();
			if (col != null) col.enabled = value; else enabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}

	/// <summary>
	/// Only the target's sprite is swapped here; NGUI's UIButton also tweens the target's colour
	/// for each state, which this stub never does.
	/// </summary>
	public void SetState(State s, bool immediate)
	{
		if (s == mState) return;
		string sp = s == State.Hover ? hoverSprite : s == State.Pressed ? pressedSprite : s == State.Disabled ? disabledSprite : null;
		if (s == State.Normal) { if (mRestore != null) SetSprite(mRestore); mRestore = null; }
		else if (!string.IsNullOrEmpty(sp)) { if (mRestore == null) mRestore = normalSprite; SetSprite(sp); }
		mState = s;
	}

	void SetSprite(string sp)
	{
		var s = TargetSprite;
		if (s != null && !string.IsNullOrEmpty(sp)) s.spriteName = sp;
	}

	protected void OnPress(bool pressed) { if (isEnabled) SetState(pressed ? State.Pressed : State.Normal, false); }

	protected void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	public object parameter;
	public VoidDelegate onSubmit, onClick, onDoubleClick, onDragStart, onDragEnd, onDragOver, onDragOut;
	public BoolDelegate onHover, onPress, onSelect;
	public FloatDelegate onScroll;
	public VectorDelegate onDrag;
	public ObjectDelegate onDrop;

	bool Live { get { var col = GetComponent<Collider>(); return col == null || col.enabled; } }

	void OnSubmit() { if (Live) onSubmit?.Invoke(gameObject); }
	void OnClick() { if (Live) onClick?.Invoke(gameObject); }
	void OnDoubleClick() { if (Live) onDoubleClick?.Invoke(gameObject); }
	void OnHover(bool isOver) { if (Live) onHover?.Invoke(gameObject, isOver); }
	void OnPress(bool isPressed) { if (Live) onPress?.Invoke(gameObject, isPressed); }
	void OnSelect(bool selected) { if (Live) onSelect?.Invoke(gameObject, selected); }
	void OnScroll(float delta) { if (Live) onScroll?.Invoke(gameObject, delta); }
	void OnDragStart() { onDragStart?.Invoke(gameObject); }
	void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }
	void OnDragOver() { if (Live) onDragOver?.Invoke(gameObject); }
	void OnDragOut() { if (Live) onDragOut?.Invoke(gameObject); }
	void OnDragEnd() { onDragEnd?.Invoke(gameObject); }
	void OnDrop(GameObject go) { if (Live) onDrop?.Invoke(gameObject, go); }

	public void Clear()
	{
		onSubmit = onClick = onDoubleClick = onDragStart = onDragEnd = onDragOver = onDragOut = null;
		onHover = onPress = onSelect = null;
		onScroll = null; onDrag = null; onDrop = null;
	}

	public static UIEventListener Get(GameObject go)
	{
		var l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;
	public List<EventDelegate> onHoverOver = new List<EventDelegate>(), onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>(), onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>(), onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>(), onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>(), onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>(), onDragOut = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	void Fire(List<EventDelegate> list)
	{
		if (current != null || !enabled) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}

	void OnHover(bool isOver) { Fire(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Fire(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Fire(selected ? onSelect : onDeselect); }
	void OnClick() { Fire(onClick); }
	void OnDoubleClick() { Fire(onDoubleClick); }
	void OnDragStart() { Fire(onDragStart); }
	void OnDragEnd() { Fire(onDragEnd); }
	void OnDragOver(GameObject go) { Fire(onDragOver); }
	void OnDragOut(GameObject go) { Fire(onDragOut); }
	void OnDrag(Vector2 delta) { Fire(onDrag); }
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;
	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value, true);
		}
	}

	public static UIToggle GetActiveToggle(int group) => list.Find(t => t.group == group && t.mIsActive);

	protected void OnEnable() { list.Add(this); }
	protected void OnDisable() { list.Remove(this); }

	protected void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, false);
	}

	protected void OnClick()
	{
		if (!enabled) return;
		var col = GetComponent<Collider>();
		if (col == null || col.enabled) value = !value;
	}

	/// <summary>
	/// Only the stored state changes and onChange runs here; NGUI's UIToggle also fades its active
	/// sprite and plays its animation, which this stub has no fields for.
	/// </summary>
	public void Set(bool state, bool notify = true)
	{
		if (!mStarted) { startsActive = state; return; }
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (var t in list.ToArray()) if (t != this && t.group == group) t.Set(false, notify);
		mIsActive = state;
		if (notify && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}
