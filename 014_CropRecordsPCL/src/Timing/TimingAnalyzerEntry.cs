/*
 * Holds the running total for one timing key. Start registers a new timer in timers under its
 * TimerID. When that timer stops, it calls TimingComplete, which adds the timer's milliseconds to
 * the total under _lock and removes the timer. As a result, timers holds only the timers still
 * running.
 */
using System.Collections.Concurrent;
using System;

namespace CropRecordsPCL.Timing
{


    public class TimingAnalyzerEntry
    {

        private readonly ConcurrentDictionary<Guid, TimingAnalyzerTimer> timers = new();
        private readonly object _lock = new();

        private double _totalMilliseconds;

        public double TotalMilliseconds
        {
            get
            {
                lock (_lock)
                {
                    return _totalMilliseconds;
                }
            }
        }

        internal void AddTotalMilliseconds(double milliseconds)
        {
            lock (_lock)
            {
                _totalMilliseconds += milliseconds;
            }
        }





        public TimingAnalyzerTimer Start()
        {
            TimingAnalyzerTimer timer;
            timer = new TimingAnalyzerTimer(this);
            lock (_lock)
            {
                timers.TryAdd(timer.TimerID, timer);
            }

            return timer;
        }



        internal void TimingComplete(TimingAnalyzerTimer timingAnalyzerTimer)
        {
            // Every call adds to the total, including a second Stop of the same timer; in that
            // case the TryRemove below finds nothing and changes nothing.
            AddTotalMilliseconds(timingAnalyzerTimer.TotalMilliseconds);

            TimingAnalyzerTimer t = null;
            timers.TryRemove(timingAnalyzerTimer.TimerID, out t);
        }


    }



}
