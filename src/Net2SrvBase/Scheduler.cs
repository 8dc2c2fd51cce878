using System.Collections.Generic;
using System.Threading;

namespace Net2SrvBase
{
    /// <summary>
    /// Runs each callback once after its delay on a timer thread.
    /// </summary>
    public class Scheduler
    {
        public delegate void SchedulerCallback(object state);

        private readonly List<Timer> m_timers = new List<Timer>();

        /// <summary>
        /// Runs the callback once after delayMs milliseconds.
        /// </summary>
        public void Schedule(int delayMs, SchedulerCallback callback, object state)
        {
            Timer timer = null;
            timer = new Timer(s =>
            {
                // A cancelled run is no longer listed and does not call back.
                lock (m_timers) { if (!m_timers.Remove(timer)) { return; } }
                timer.Dispose();
                callback(s);
            }, state, Timeout.Infinite, Timeout.Infinite);
            lock (m_timers) { m_timers.Add(timer); }
            timer.Change(delayMs, Timeout.Infinite);
        }

        /// <summary>
        /// Cancels every pending run.
        /// </summary>
        public void CancelAll()
        {
            lock (m_timers)
            {
                foreach (Timer timer in m_timers) { timer.Dispose(); }
                m_timers.Clear();
            }
        }
    }
}
