// Working replacement for NGUI: TypewriterEffect (reveals its UILabel's text over time, then onFinished).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;
	public int charsPerSecond = 20;
	public float delayOnPeriod;
	public float delayOnNewLine;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset;
	float mWait;
	bool mReset = true;
	bool mActive;

	public bool isActive => mActive;

	UILabel Label { get { if (mLabel == null) mLabel = GetComponent<UILabel>(); return mLabel; } }

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
	}

	public void Play()
	{
		ResetToBeginning();
		enabled = true;
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset)
		{
			mCurrentOffset = mFullText.Length;
			Label.text = mFullText;
			Done();
		}
	}

	protected void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	protected void OnDisable() { Finish(); }

	protected void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mReset = false;
			mCurrentOffset = 0;
			mWait = 0f;
			mFullText = Label.text ?? "";
			Label.text = "";
		}
		mWait -= Time.unscaledDeltaTime;
		while (mCurrentOffset < mFullText.Length && mWait <= 0f)
		{
			char c = mFullText[mCurrentOffset];
			int close = c == '[' ? mFullText.IndexOf(']', mCurrentOffset) : -1;
			if (close > mCurrentOffset && close - mCurrentOffset <= 9) { mCurrentOffset = close + 1; continue; }
			mCurrentOffset++;
			float delay = 1f / Mathf.Max(1, charsPerSecond);
			if (c == '.' || c == '!' || c == '?' || c == '。' || c == '！' || c == '？') delay += delayOnPeriod;
			else if (c == '\n') delay += delayOnNewLine;
			mWait += delay;
		}
		Label.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset >= mFullText.Length)
		{
			mActive = false;
			Done();
		}
	}

	void Done()
	{
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = null; }
	}
}
