/*
 * Runs every scheduled TimeTween from a single persistent component. Tweens are kept in numbered
 * groups, each a list whose first entry is the active one. Joined entries right behind the first
 * one run alongside it, and the rest wait their turn. Do opens a group and Add extends one, while
 * Update and FixedUpdate advance the heads every frame and drop dead ones. Tween objects come from
 * a pool that reuses dead tweens, and groups whose lists have become empty are handed out again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace V3.Tween
{
    public class _TimeTweenRuntime : MonoBehaviour
    {
        /// <summary>
        /// Highest group id issued so far; it is static, so ids keep rising across runtime
        /// instances.
        /// </summary>
        private static int s_id;

        // 缓存池
        private List<TimeTween> _pool;

        //  运行周期表
        private Dictionary<int, List<TimeTween>> _runtime;

        /// <summary>
        /// The group is assigned only after PoolTween, because PoolTween removes a reused tween
        /// from its old group by the GroupId it still carries.
        /// </summary>
        public ITimeAction Do(TTimeCallBack call)
        {
            TimeTween tween = PoolTween();
            tween.SetCallBack(call);
            tween.GroupId = GetNewGroup();
            _runtime[tween.GroupId].Add(tween);
            return tween;
        }

        /// <summary>
        /// groupId must already be a key in the table, otherwise the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public ITimeAction Add(int groupId, TTimeCallBack call)
        {
            TimeTween tween = PoolTween();
            tween.SetCallBack(call);
            tween.GroupId = groupId;
            _runtime[tween.GroupId].Add(tween);
            return tween;
        }

        /// <summary>
        /// Only flags tweens dead; their lists are emptied later by the update loops and by
        /// PoolTween.
        /// </summary>
        public void KillAll()
        {
            foreach (int key in new List<int>(_runtime.Keys))
            {
                if (_runtime.ContainsKey(key))
                {
                    List<TimeTween> list = _runtime[key];
                    for (int i = 0, max = list.Count; i < max; i++)
                    {
                        list[i].Kill();
                    }
                }
            }
        }

        private void Awake()
        {
            // Keeps the runtime alive across scene loads.
            DontDestroyOnLoad(this);
            _runtime = new Dictionary<int, List<TimeTween>>();
            _pool = new List<TimeTween>();
            // 初始化 20 个缓存对象
            for (int i = 0; i < 20; i++)
            {
                _pool.Add(new TimeTween());
            }
        }

        public void Update()
        {
            // 遍历所有不为空的周期表
            if (_runtime.Count > 0)
            {
                // Iterates a copy of the keys because a callback can call Do, which may add a
                // group to the dictionary during the loop.
                foreach (int key in new List<int>(_runtime.Keys))
                {
                    if (_runtime.ContainsKey(key))
                    {
                        List<TimeTween> list = _runtime[key];
                        if (list.Count > 0)
                        {
                            // 把第一个拿出来
                            TimeTween t = list[0];
                            t.Update();
                            // The head is taken out so the join scan below starts at index 0. It
                            // is put back only if still alive, so a dead head is dropped and the
                            // next entry leads from the next frame.
                            list.RemoveAt(0);

                            // Example list [A, B(join), C, D(join)]: A and B update, C stops the
                            // scan, so D waits until C is gone.
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (!list[i].IsJoin)
                                {
                                    break;
                                }
                                list[i].Update();
                                if (list[i].IsDead)
                                {
                                    // Stepping back after the removal keeps the entry that shifted
                                    // into slot i from being skipped.
                                    list.RemoveAt(i);
                                    i--;
                                }
                            }

                            if (!t.IsDead)
                            {
                                // 如果还活着,就放回最前面
                                list.Insert(0, t);
                            }
                        }
                    }
                }
            }
        }

        public void FixedUpdate()
        {
            // 遍历所有不为空的周期表
            if (_runtime.Count > 0)
            {
                // Same scheme as Update, calling FixedUpdate instead; tweens not flagged fixed
                // return at once.
                foreach (int key in new List<int>(_runtime.Keys))
                {
                    if (_runtime.ContainsKey(key))
                    {
                        List<TimeTween> list = _runtime[key];
                        if (list.Count > 0)
                        {
                            // 把第一个拿出来
                            TimeTween t = list[0];
                            t.FixedUpdate();
                            list.RemoveAt(0);

                            for (int i = 0; i < list.Count; i++)
                            {
                                if (!list[i].IsJoin)
                                {
                                    break;
                                }
                                list[i].FixedUpdate();
                                if (list[i].IsDead)
                                {
                                    list.RemoveAt(i);
                                    i--;
                                }
                            }

                            if (!t.IsDead)
                            {
                                // 如果还活着,就放回最前面
                                list.Insert(0, t);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Takes the first pooled tween marked dead and detaches it from whatever group list still
        /// holds it, or creates and registers a new one; every tween created here stays in the
        /// pool.
        /// </summary>
        private TimeTween PoolTween()
        {
            // 在缓存池寻找
            TimeTween c = _pool.Find(v => v.IsDead);
            if (c != null)
            {
                List<TimeTween> old;
                if (_runtime.TryGetValue(c.GroupId, out old))
                {
                    old.Remove(c);
                }
                c.Reset();
                return c;
            }
            // 没有就创建
            c = new TimeTween();
            c.Reset();
            _pool.Add(c);
            return c;
        }

        // 从运行周期表中寻找
        public int GetNewGroup()
        {
            // Example: if group 1's list is empty while group 2 is busy, Do reuses id 1; a new id
            // is issued only when no list is empty.
            foreach (KeyValuePair<int, List<TimeTween>> pre in _runtime)
            {
                if (pre.Value.Count == 0)
                {
                    return pre.Key;
                }
            }
            s_id++;
            _runtime.Add(s_id, new List<TimeTween>());
            return s_id;
        }
    }
}
