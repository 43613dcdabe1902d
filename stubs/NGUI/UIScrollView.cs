// Working replacement for NGUI: UIScrollView, UIDragScrollView, UIWrapContent, UIGrid.
// A drag delta (screen pixels) is taken as local units of the panel's parent (a pixel-perfect UI root).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public float momentumAmount = 35f;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted, onDragFinished, onMomentumMove, onStoppedMoving;

	UIPanel mPanel;
	UIScrollBar mHBar, mVBar;
	bool mPressed, mDragStarted, mSpring, mIgnoreBars;
	Vector3 mMomentum, mSpringTarget, mLastPos;

	public UIPanel panel { get { if (mPanel == null) { mPanel = GetComponent<UIPanel>(); if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>(); } return mPanel; } }
	public UIScrollBar horizontalScrollBar { get { return mHBar; } set { Link(ref mHBar, value); } }
	public UIScrollBar verticalScrollBar { get { return mVBar; } set { Link(ref mVBar, value); } }
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }
	public bool isDragging => mPressed && mDragStarted;
	public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f);
	public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f);

	void Link(ref UIScrollBar field, UIScrollBar bar)
	{
		if (field != null) EventDelegate.Remove(field.onChange, OnScrollBar);
		field = bar;
		if (bar != null) EventDelegate.Add(bar.onChange, OnScrollBar);
	}

	void OnScrollBar()
	{
		if (!mIgnoreBars) SetDragAmount(mHBar != null ? mHBar.value : 0f, mVBar != null ? mVBar.value : 0f, false);
	}

	bool Clipped => panel.clipping != UIDrawCall.Clipping.None;

	// content rectangle (min x, min y, max x, max y) in the panel's local space; false when there is no widget
	public bool GetBounds(out Vector4 b)
	{
		b = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
		bool any = false;
		Transform pt = panel.transform;
		foreach (var w in GetComponentsInChildren<UIWidget>())
		{
			foreach (var c in w.localCorners)
			{
				Vector3 p = pt.InverseTransformPoint(w.transform.TransformPoint(c));
				b.x = Mathf.Min(b.x, p.x); b.y = Mathf.Min(b.y, p.y); b.z = Mathf.Max(b.z, p.x); b.w = Mathf.Max(b.w, p.y);
				any = true;
			}
		}
		return any;
	}

	static float Fit(float cMin, float cMax, float aMin, float aMax)
	{
		if (cMax - cMin > aMax - aMin)
		{
			if (cMin > aMin) return aMin - cMin;
			if (cMax < aMax) return aMax - cMax;
			return 0f;
		}
		if (cMin < aMin) return aMin - cMin;
		if (cMax > aMax) return aMax - cMax;
		return 0f;
	}

	Vector3 ConstrainOffset(bool horizontal, bool vertical)
	{
		Vector4 b;
		if (!Clipped || !GetBounds(out b)) return Vector3.zero;
		Vector4 c = panel.finalClipRegion;
		float hx = c.z * 0.5f, hy = c.w * 0.5f;
		return new Vector3(horizontal ? Fit(b.x, b.z, c.x - hx, c.x + hx) : 0f, vertical ? Fit(b.y, b.w, c.y - hy, c.y + hy) : 0f, 0f);
	}

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		Vector3 off = ConstrainOffset(horizontal, vertical);
		if (off.sqrMagnitude < 0.01f) return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
		{
			// Starts a spring that LateUpdate plays out itself, whereas NGUI adds a SpringPanel
			// component to the panel's object for this.
			mSpring = true;
			mSpringTarget = transform.localPosition + off;
		}
		else
		{
			MoveRelative(off);
			mMomentum = Vector3.zero;
		}
		return true;
	}

	public void DisableSpring() { mSpring = false; }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
		mLastPos = transform.localPosition;
		UpdateScrollbars();
	}

	// x: 0 shows the left edge of the content, 1 the right; y: 0 the top, 1 the bottom
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Vector4 b;
		if (!Clipped || !GetBounds(out b)) return;
		Vector4 c = panel.finalClipRegion;
		Vector3 rel = Vector3.zero;
		if (canMoveHorizontally) rel.x = c.x - (b.x + c.z * 0.5f + x * (b.z - b.x - c.z));
		if (canMoveVertically) rel.y = c.y - (b.w - c.w * 0.5f - y * (b.w - b.y - c.w));
		mIgnoreBars = !updateScrollbars;
		MoveRelative(rel);
		mIgnoreBars = false;
	}

	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	public void UpdateScrollbars()
	{
		Vector4 b;
		if (mIgnoreBars || (mHBar == null && mVBar == null) || !Clipped || !GetBounds(out b)) return;
		Vector4 c = panel.finalClipRegion;
		mIgnoreBars = true;
		if (mHBar != null && b.z - b.x > c.z)
		{
			mHBar.barSize = c.z / (b.z - b.x);
			mHBar.value = (c.x - c.z * 0.5f - b.x) / (b.z - b.x - c.z);
		}
		if (mVBar != null && b.w - b.y > c.w)
		{
			mVBar.barSize = c.w / (b.w - b.y);
			mVBar.value = (b.w - c.y - c.w * 0.5f) / (b.w - b.y - c.w);
		}
		mIgnoreBars = false;
	}

	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			mMomentum = Vector3.zero;
			mSpring = false;
			return;
		}
		mPressed = false;
		if (restrictWithinPanel) RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
		if (mDragStarted)
		{
			mDragStarted = false;
			onDragFinished?.Invoke();
		}
	}

	/// <summary>
	/// Takes the drag delta as an argument, unlike NGUI's Drag(), which takes none and projects the
	/// current UICamera touch onto the panel's plane.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (!mDragStarted)
		{
			mPressed = true;
			mDragStarted = true;
			mMomentum = Vector3.zero;
			mSpring = false;
			onDragStarted?.Invoke();
		}
		Vector3 off = new Vector3(delta.x, delta.y, 0f);
		if (movement == Movement.Horizontal) off.y = 0f;
		else if (movement == Movement.Vertical) off.x = 0f;
		else if (movement == Movement.Custom) off = new Vector3(off.x * customMovement.x, off.y * customMovement.y, 0f);
		if (dragEffect != DragEffect.None) mMomentum = Vector3.Lerp(mMomentum, mMomentum + off * (0.01f * momentumAmount), 0.67f);
		MoveRelative(off);
		if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
	}

	protected void LateUpdate()
	{
		// the panel was placed by someone else (a snap, a tween): forget the glide
		if (transform.localPosition != mLastPos) { mMomentum = Vector3.zero; mSpring = false; mLastPos = transform.localPosition; }
		if (mPressed) return;
		float dt = Time.unscaledDeltaTime;
		if (mSpring)
		{
			Vector3 pos = transform.localPosition;
			Vector3 next = Vector3.Lerp(pos, mSpringTarget, Mathf.Clamp01(13f * dt));
			if ((next - mSpringTarget).sqrMagnitude < 0.01f) { next = mSpringTarget; mSpring = false; }
			MoveRelative(next - pos);
			if (!mSpring) onStoppedMoving?.Invoke();
		}
		else if (mMomentum.sqrMagnitude > 0.01f)
		{
			Vector3 step = mMomentum * Mathf.Clamp01(9f * dt);
			mMomentum -= step;
			MoveRelative(step);
			onMomentumMove?.Invoke();
			if (restrictWithinPanel && ConstrainOffset(canMoveHorizontally, canMoveVertically).sqrMagnitude > 0.01f)
			{
				mMomentum = Vector3.zero;
				RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
			}
			else if (mMomentum.sqrMagnitude <= 0.01f)
			{
				mMomentum = Vector3.zero;
				onStoppedMoving?.Invoke();
			}
		}
	}

	// a drag aimed at the scroll view's own object (when no UIDragScrollView there forwards it)
	bool Direct => GetComponent<UIDragScrollView>() == null;
	protected void OnPress(bool pressed) { if (Direct) Press(pressed); }
	protected void OnDrag(Vector2 delta) { if (Direct) Drag(delta); }
	protected void OnDragEnd() { if (Direct) Press(false); }
}

public class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScroll;
	public UIScrollView scrollView
	{
		get { if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject); return mScroll; }
		set { mScroll = value; }
	}

	bool Live => enabled && gameObject.activeInHierarchy && scrollView != null;
	protected void OnPress(bool pressed) { if (Live) scrollView.Press(pressed); }
	protected void OnDrag(Vector2 delta) { if (Live) scrollView.Drag(delta); }
	protected void OnDragEnd() { if (Live) scrollView.Press(false); }
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex, maxIndex;
	public OnInitializeItem onInitializeItem;
	UIPanel mPanel;
	bool mHorizontal;
	readonly List<Transform> mChildren = new List<Transform>();

	protected void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
	}

	bool CacheScrollView()
	{
		if (mPanel == null)
		{
			mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			if (mPanel == null) return false;
			mPanel.onClipMove += OnMove;
		}
		var sv = mPanel.GetComponent<UIScrollView>();
		// With no UIScrollView on the panel this stub lays items out horizontally, and
		// Unrestricted or Custom movement counts as vertical, while NGUI's UIWrapContent gives up
		// in both cases (its CacheScrollView returns false).
		mHorizontal = sv == null || sv.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	void OnMove(UIPanel p) { WrapContent(); }

	protected void OnDestroy() { if (mPanel != null) mPanel.onClipMove -= OnMove; }

	void Gather()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) mChildren.Add(t);
		}
	}

	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		Gather();
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		Gather();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	// lays the items out from the origin: item i at i * itemSize (rightwards, or downwards when vertical)
	public void ResetChildPositions()
	{
		CacheScrollView();
		if (mChildren.Count == 0 || mChildren.Exists(t => t == null || t.parent != transform)) Gather();
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	// moves the items that left the panel's view by a whole turn to its other side
	public void WrapContent()
	{
		if (!CacheScrollView()) return;
		if (mChildren.Count == 0) Gather();
		float ext2 = itemSize * mChildren.Count, extents = ext2 * 0.5f;
		Vector4 clip = mPanel.finalClipRegion;
		Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float d = mHorizontal ? pos.x - center.x : pos.y - center.y;
			float shift = 0f;
			while (d + shift < -extents) shift += ext2;
			while (d + shift > extents) shift -= ext2;
			if (shift == 0f) continue;
			if (mHorizontal) pos.x += shift; else pos.y += shift;
			int real = Mathf.RoundToInt((mHorizontal ? pos.x : pos.y) / itemSize);
			if (minIndex != maxIndex && (real < minIndex || real > maxIndex)) continue;
			t.localPosition = pos;
			UpdateItem(t, i);
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int real = Mathf.RoundToInt((mHorizontal ? item.localPosition.x : item.localPosition.y) / itemSize);
		onInitializeItem(item.gameObject, index, real);
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;
	bool mReposition;

	public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	protected void Start() { Reposition(); }
	protected void Update() { if (mReposition) Reposition(); }

	public void Reposition()
	{
		mReposition = false;
		var list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = t.localPosition.z;
			Vector3 pos;
			if (arrangement == Arrangement.CellSnap)
			{
				Vector3 p = t.localPosition;
				pos = new Vector3(cellWidth > 0f ? Mathf.Round(p.x / cellWidth) * cellWidth : p.x, cellHeight > 0f ? Mathf.Round(p.y / cellHeight) * cellHeight : p.y, z);
			}
			else if (arrangement == Arrangement.Horizontal) pos = new Vector3(cellWidth * a, -cellHeight * b, z);
			else pos = new Vector3(cellWidth * b, -cellHeight * a, z);
			t.localPosition = pos;
		}
		onReposition?.Invoke();
	}
}
