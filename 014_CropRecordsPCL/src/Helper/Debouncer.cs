/*
 * Runs only the last action passed to Debounce, and only after the delay has passed with no newer
 * call. Each call replaces the stored action and restarts a one-shot timer. When the timer
 * elapses, the action runs on a thread-pool thread. Dispose clears the action and detaches the
 * handler.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace CropRecordsPCL.Helper
{
    public class Debouncer : IDisposable
    {
        private Timer timer;

        private Action action = null;

        private readonly double interval;

        //constructor
        public Debouncer(TimeSpan delay)
        {
            interval = delay.TotalMilliseconds;

            timer = new Timer(interval)
            {
                AutoReset = false
            };

            timer.Elapsed += HandleElapsed;
        }

        public void HandleElapsed(object sender, ElapsedEventArgs e)
        {
            action?.Invoke();
        }

        public void Debounce(Action actionToDebounce)
        {
            action = actionToDebounce;
            timer.Stop();
            timer.Start();
        }

        public void Dispose()
        {
            action = null;
            timer.Elapsed -= HandleElapsed;
            timer?.Dispose();
        }
    }
}
