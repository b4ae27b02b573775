/*
 * Adds up elapsed wall-clock time over one or more Start/Stop intervals. Start marks the current
 * time, Stop adds the time since that mark to the running total, and Reset zeroes the total while
 * keeping the running state.
 */
using System;

namespace Easy.Utilities
{
    /// <summary>
    /// A StopWatch to time elapsed time.
    /// </summary>
    [Serializable]
    public class StopWatch
    { 
        #region Members
        /// <summary>
        /// Holds only completed intervals; a running interval is added when Stop is called.
        /// </summary>
        private TimeSpan _ts;
        private DateTime _dtStart;
        private Boolean _bPlaying = false;
        #endregion
        #region Consturctors
        public StopWatch()
        {
            _ts = new TimeSpan();
        }
        #endregion
        #region Properties

        public TimeSpan TimeSpan
        {
            get { return _ts; }
            set { _ts = value; }
        }
 
        #endregion
        #region Methods
 
        /// <summary>
        /// Starts the counting.
        /// </summary>
        public void Start()
        {
            _dtStart = DateTime.Now;
            _bPlaying = true;
        }
        /// <summary>
        /// Stops the counting.
        /// </summary>
        public void Stop()
        {
            // Without a prior Start, _dtStart would not mark a real start time.
            if (!_bPlaying) return;
            // For example, a 10,000,000-tick start and 35,000,000-tick stop add 2.5 seconds.
            TimeSpan tsTemp = new TimeSpan(DateTime.Now.Ticks - _dtStart.Ticks);
            _ts = _ts.Add(tsTemp);
            _bPlaying = false;
        }
        /// <summary>
        /// Resets the TimeSpan count.
        /// </summary>
        public void Reset()
        {
            _ts = new TimeSpan();
            // If running, the next Stop counts only from this reset.
            _dtStart = DateTime.Now;
        }
        #endregion

 
    }
}
