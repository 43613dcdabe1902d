// Stand-in for the Unity engine (UnityEngine): what a coroutine can yield (waits, async operations,
// custom yield instructions) and the Coroutine handle.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object wait;
		internal int fromFrame;
		internal float until;
		internal bool done, fromEnd;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < until) return true;
				until = -1f;
				return false;
			}
		}
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	// An operation that finishes later; derived operations override isDone/progress or call Finish().
	public class AsyncOperation : YieldInstruction
	{
		bool finished;
		float _progress;
		public virtual bool isDone { get { return finished; } }
		public virtual float progress { get { return finished ? 1f : _progress; } protected internal set { _progress = value; } }
		public virtual bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// Stored but never read here; Unity uses it to order queued async operations.
		/// </summary>
		public int priority { get; set; }
		Action<AsyncOperation> onDone;
		// a handler added after the end runs at once, as in Unity
		public event Action<AsyncOperation> completed { add { if (isDone) value(this); else onDone += value; } remove { onDone -= value; } }
		protected internal void Finish()
		{
			if (finished) return;
			finished = true;
			onDone?.Invoke(this);
		}
	}
}
