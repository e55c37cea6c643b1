/*
 * Measures one interval from construction to Stop using UTC wall-clock time and reports it to its
 * parent entry. With a null parent, Stop does nothing and TotalMilliseconds stays 0.
 */
using System;

namespace CropRecordsPCL.Timing
{
    public class TimingAnalyzerTimer
    {



        public TimingAnalyzerTimer(TimingAnalyzerEntry Parent)
        {
            StartTime = DateTime.UtcNow;
            this.Parent = Parent;
            TotalMilliseconds = 0;
            TimerID = Guid.NewGuid();
        }

        private DateTime StartTime { get; }
        private TimingAnalyzerEntry Parent { get; }

        public double TotalMilliseconds { get; set; }
        public Guid TimerID { get; set; }






        public void Stop()
        {
            if (Parent != null)
            {
                var t = DateTime.UtcNow;
                // Measured from StartTime each time, so after more than one Stop this holds the
                // value from the last call.
                TotalMilliseconds = (t - StartTime).TotalMilliseconds;
                Parent.TimingComplete(this);
            }
        }


    }







}
