using System;
using System.Windows.Threading;

namespace CropRecordsWPF
{
    public static class WPFAnimation
    {
        /// <summary>
        /// Sets the flag true and starts a DispatcherTimer of 3000 ms (3 s) whose tick sets it
        /// false.
        /// </summary>
        public static Boolean TextAnimations(Boolean TextAnimationVisible)
        {
            DispatcherTimer _animationTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(3000)
            };

            TextAnimationVisible = true;

            _animationTimer.Tick += (object sender, EventArgs args) => {

                TextAnimationVisible = false;

            };

            _animationTimer.Start();

            return TextAnimationVisible;
        }
    }
}
