/*
 * Schedules delayed and repeating callbacks driven by Unity frame ticks. TTime is a static entry
 * point that lazily creates one persistent runtime component and forwards Do and KillAll to it.
 * TimeTween is one scheduled callback: fluent setters configure its delay, loop count, time scale
 * and fixed-step mode. The runtime calls the tween's Update or FixedUpdate every frame, and the
 * callback fires once the accumulated time reaches the delay. Append and Join add further tweens
 * to the same group, to run after it or alongside it.
 */
using System;
using UnityEngine;

namespace V3.Tween
{
    public class TTime
    {
        private static _TimeTweenRuntime _runtime;

        public static _TimeTweenRuntime Runtime
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed runtime as null, so a new
                // "TimeTween" object is created if the old one was destroyed.
                if (_runtime == null)
                {
                    // AddComponent runs the component's Awake at once on this new active object,
                    // so its tables exist before Do uses them.
                    _runtime = new GameObject("TimeTween").AddComponent<_TimeTweenRuntime>();
                }
                return _runtime;
            }
        }

        public static void Initial()
        {

        }

        /// <summary>
        /// Starts a new group holding one tween that calls call; chain Wait, Loop or the other
        /// setters on the returned tween.
        /// </summary>
        public static ITimeAction Do(TTimeCallBack call)
        {
            return Runtime.Do(call);
        }

        public static void KillAll()
        {
            Runtime.KillAll();
        }
    }

    public class TimeTween : ITimeAction
    {
        /// <summary>
        /// Time accumulated since the last firing; it is compared with delay before the current
        /// frame's delta is added.
        /// </summary>
        private float _tick;

        private TTimeCallBack call1;
        private float delay;
        private bool ignoreTimeScale;
        private bool isFixed;
        private bool isStart;
        private bool isUpdate;
        /// <summary>
        /// Decremented once per firing; see Loop for how it maps to a number of firings.
        /// </summary>
        private int loopCount;

        public TimeTween()
        {
            Reset();
        }

        public bool CanAppend
        {
            get { return !isUpdate; }
        }

        public bool IsDead
        {
            get { return !isStart; }
        }

        public bool IsJoin { get; set; }
        public int GroupId { get; set; }

        /// <summary>
        /// Loop(3) fires three times, while Loop(0) and Loop(1) both fire once, because the count
        /// is decremented after each firing and the tween stops once the count is no longer above
        /// 0.
        /// </summary>
        public ITimeAction Loop(int count)
        {
            loopCount = count;
            return this;
        }

        public ITimeAction Wait(float time)
        {
            delay = time;
            return this;
        }

        public ITimeAction Ignore(bool ignore = true)
        {
            ignoreTimeScale = ignore;
            return this;
        }

        /// <summary>
        /// The new tween enters this tween's group without IsJoin, so the runtime starts it only
        /// after every tween ahead of it in the group's list has died.
        /// </summary>
        public ITimeAction Append(TTimeCallBack call)
        {
            return TTime.Runtime.Add(GroupId, call);
        }

        /// <summary>
        /// IsJoin lets the runtime update this tween in the same frame as the group's head, as long
        /// as only joined tweens sit between them.
        /// </summary>
        public ITimeAction Join(TTimeCallBack call)
        {
            TimeTween rTween = TTime.Runtime.Add(GroupId, call) as TimeTween;
            rTween.IsJoin = true;
            return rTween;
        }

        public ITimeAction IsFixed()
        {
            isFixed = true;
            return this;
        }

        /// <summary>
        /// Sets a repeat interval: with isUpdate set, the tween fires every delay seconds, ignores
        /// loopCount and never ends by itself until killed.
        /// </summary>
        ITimeAction ITimeAction.Update(float delay)
        {
            this.delay = delay;
            isUpdate = true;
            return this;
        }

        /// <summary>
        /// Kill This TimeTween
        /// </summary>
        public void Kill()
        {
            // Only marks the tween dead; the runtime drops it from its group list when it next
            // reaches it, and the pool may then reuse it.
            isStart = false;
        }

        public void Update()
        {
            // Fixed-step tweens advance only in FixedUpdate, so each tween is driven by just one
            // of the two loops.
            if (isFixed) return;
            // 活着的
            if (isStart)
            {
                // 累计运行时间

                float deltaTime = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

                // 判断大于期待
                if (_tick >= delay)
                {
                    // Trace with delay 0.5 and 0.2-second frames: _tick reads 0, 0.2, 0.4 and then
                    // 0.6, so the callback fires on the fourth call; a zero delay fires on the
                    // first call.
                    DoCallBack();
                    loopCount--;
                    if (isUpdate)
                    {
                        _tick = 0;
                    }
                    else
                    {
                        // 如果次数还大于0
                        if (loopCount > 0)
                        {
                            _tick = 0;
                        }
                        else
                        {
                            isStart = false;
                        }
                    }
                }

                // Also added on the frame the tween dies; a dead tween never reads it again before
                // Reset.
                _tick += deltaTime;
            }
        }

        public void FixedUpdate()
        {
            // Same logic as Update, but stepped by Time.fixedDeltaTime, with no unscaled-time
            // option.
            if (!isFixed) return;
            // 活着的
            if (isStart)
            {
                // 累计运行时间

                float deltaTime = Time.fixedDeltaTime;

                // 判断大于期待
                if (_tick >= delay)
                {
                    DoCallBack();
                    loopCount--;
                    if (isUpdate)
                    {
                        _tick = 0;
                    }
                    else
                    {
                        // 如果次数还大于0
                        if (loopCount > 0)
                        {
                            _tick = 0;
                        }
                        else
                        {
                            isStart = false;
                        }
                    }
                }

                _tick += deltaTime;
            }
        }

        /// <summary>
        /// Restores defaults and marks the tween alive; GroupId -1 means it belongs to no group
        /// until the runtime assigns one.
        /// </summary>
        public void Reset()
        {
            delay = 0;
            loopCount = 0;
            isUpdate = false;
            ignoreTimeScale = false;
            _tick = 0;
            isStart = true;
            GroupId = -1;
            isFixed = false;
            IsJoin = false;
            call1 = null;
        }

        public void SetCallBack(TTimeCallBack c)
        {
            call1 = c;
        }

        private void DoCallBack()
        {
            // Exceptions are logged, not rethrown, so a failing callback still counts as a firing
            // and the runtime goes on updating the other tweens.
            try
            {
                if (call1 != null)
                {
                    call1();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
