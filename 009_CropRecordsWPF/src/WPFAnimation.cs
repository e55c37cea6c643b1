using System;
using System.Windows.Threading;

namespace CropRecordsWPF
{
    public static class WPFAnimation
    {
        /// <summary>
        /// Returns true for the caller's flag and starts a DispatcherTimer of 3000 ms (3 s) whose
        /// tick stops it and sets the flag false through the given setter.
        /// </summary>
        public static Boolean TextAnimations(Action<Boolean> setTextAnimationVisible)
        {
            DispatcherTimer _animationTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(3000)
            };

            Boolean TextAnimationVisible = true;

            _animationTimer.Tick += (object sender, EventArgs args) => {

                _animationTimer.Stop();
                setTextAnimationVisible(false);

            };

            _animationTimer.Start();

            return TextAnimationVisible;
        }
    }
}
