/*
 * Static helpers for random numbers and for one-shot or repeating System.Threading timers.
 * One-shot timers are kept in a shared dictionary under a hash key, guarded by timersLock, so
 * scheduling with cancelBefore disposes the pending timer for that key first. DisposeAllTimer
 * disposes every tracked timer and sets the dictionary to null, after which new timers still fire
 * but are no longer tracked. AnimateOnControlThread keeps its timers in a separate dictionary and
 * calls its callbacks through the control's InvokeEx.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

namespace Helper
{
    public class utils
    {
        /// <summary>
        /// 根据范围，随机数,返回结果大于等于from,小于to
        /// </summary>
        /// <param name="to"></param>
        /// <returns></returns>
        public static int randNum(int from = int.MaxValue, int to = int.MaxValue)
        {
            int r = 0;
            // Each call takes a new seed, so calls within the same millisecond differ too.
            Random r1 = new Random(Guid.NewGuid().GetHashCode());
            if (from == Int32.MaxValue && to == Int32.MaxValue)
            {
                r = r1.Next();
            }
            else
            {
                r = r1.Next(from, to);
            }
            return r;
        }

        /// <summary>
        /// Pending one-shot timers by key. DisposeAllTimer sets this to null.
        /// </summary>
        private static Dictionary<int, Timer> timers = new Dictionary<int, Timer>();
        private static readonly object timersLock = new object();
        public static void RunOnceAfter(int millisecond, Action action, bool cancelBefore = false)
        {
            // The key is the hash of the compiled method, so calls whose lambdas compile to the
            // same method share one key whatever they capture. Without cancelBefore, a later call
            // only overwrites the entry and the earlier timer still fires.
            var key = action.Method.GetHashCode();
            //删除定时器
            if (cancelBefore)
                DisposeTimer(key);
            Timer timer = null;
            timer = new Timer(o =>
            {
                // The action runs before its entry is removed; only this timer's own entry goes, so a
                // re-registration made inside the action or meanwhile still runs.
                var hash = (int)o;
                action?.Invoke();
                DisposeTimer(hash, timer);
            }, key, millisecond, Timeout.Infinite);

            lock (timersLock)
            {
                if (timers != null)
                    timers[key] = timer;
            }

        }
        /// <summary>
        /// Per-animation state: the tick counter n, the timer, the target control and the
        /// callbacks. Dispose releases only the timer.
        /// </summary>
        class TimerContext : IDisposable
        {
            public int n = 0;
            public Timer timer;
            public Control ctrl;
            public float fromValue;
            public float toValue;
            public int Times = 100;
            public Action<Single> onNext;
            public Action onCompletion;
            public TimerContext(Timer timer, Control ctrl, float fromValue, float toValue, int Times = 100, Action<Single> onNext = null, Action onCompletion = null)
            {
                this.ctrl = ctrl;
                this.timer = timer;
                this.fromValue = fromValue;
                this.toValue = toValue;
                this.Times = Times;
                this.onNext = onNext;
                this.onCompletion = onCompletion;

            }

            public void Dispose()
            {
                timer?.Dispose();
                timer = null;
            }
        }
        /// <summary>
        /// When own is given, the entry is removed only if it is that same timer instance. This
        /// keeps a fired timer from removing a newer one registered under its key.
        /// </summary>
        static void DisposeTimer(int id, Timer own = null)
        {
            try
            {
                lock (timersLock)
                {
                    if (timers != null && timers.TryGetValue(id, out var tt) && (own == null || tt == own))
                    {
                        timers.Remove(id);
                        tt?.Dispose();
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        public static void DisposeAllTimer()
        {
            try
            {
                lock (timersLock)
                {
                    if (timers == null) return;
                    foreach (var vv in timers)
                    {
                        vv.Value.Dispose();
                    }
                    timers.Clear();
                    timers = null;
                }
            }
            catch (Exception ex)
            { }
        }

        static Dictionary<long, TimerContext> animateTimers = new Dictionary<long, TimerContext>();
        public static void RunOnceAfter(int millisecond, Action<object> action, object state, bool cancelBefore = false)
        {
            // Unlike the other overload, the key is the delegate's own hash, and the entry is
            // removed before the action runs.
            var key = action.GetHashCode();
            //删除定时器
            if (cancelBefore)
                DisposeTimer(key);
            Timer timer = null;
            timer = new Timer(o =>
            {
                var hash = (int)o;
                DisposeTimer(hash, timer);
                action?.Invoke(state);
            }, key, millisecond, Timeout.Infinite);

            lock (timersLock)
            {
                if (timers != null)
                    timers[key] = timer;
            }
        }

        public static void AnimateOnControlThread(Control ctrl, float fromValue, float toValue, int Times = 100, Action<Single> onNext = null, Action onCompletion = null)
        {
            var context = new TimerContext(null, ctrl, fromValue, toValue, Times, onNext, onCompletion);
            // Both due time and period are (toValue - fromValue) / Times truncated to
            // milliseconds. E.g. 0 to 255 over 100 steps gives 2 ms.
            var interval = (int)((toValue - fromValue) / Times);
            var dueTime = interval;
            int hash = context.GetHashCode();
            Timer timer = new Timer(st =>
            {
                var ctext = (TimerContext)st;
                ctext.n++;
                if (ctext.ctrl.IsDisposed == false)
                {

                    ctext.ctrl.InvokeEx(() =>
                    {
                        // Progress is n / Times, e.g. 0.01 after the first of 100 ticks and 1.0 on
                        // the last.
                        onNext?.Invoke((float)(1.0 * ctext.n / ctext.Times));
                    });

                    // After Times ticks the context is removed from animateTimers and its timer is
                    // disposed, then onCompletion is invoked.
                    if (ctext.n >= ctext.Times)
                    {
                        var key = ctext.GetHashCode();
                        lock (animateTimers) animateTimers.Remove(key);
                        ctext.Dispose();
                        ctext.ctrl.InvokeEx(() =>
                        {
                            onCompletion?.Invoke();
                        });
                    }
                }
            }, context, interval, dueTime);
            context.timer = timer;
            lock (animateTimers) animateTimers[hash] = context;
        }


        public static bool IsDesignMode()
        {
            return false;
        }
    }
}
