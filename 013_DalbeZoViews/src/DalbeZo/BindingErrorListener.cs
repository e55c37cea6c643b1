using System;
using System.Diagnostics;

namespace DalbeZo
{
    /// <summary>
    /// Listens to WPF's data binding trace and hands each binding error's text to ErrorCatched.
    /// </summary>
    public class BindingErrorListener : TraceListener
    {
        public event Action<string> ErrorCatched;

        public BindingErrorListener()
        {
            PresentationTraceSources.Refresh();
            PresentationTraceSources.DataBindingSource.Listeners.Add(this);
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            ErrorCatched?.Invoke(message);
        }
    }
}
