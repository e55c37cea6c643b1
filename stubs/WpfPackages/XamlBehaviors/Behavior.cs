// Stand-in for Microsoft.Xaml.Behaviors.Wpf (Microsoft.Xaml.Behaviors.Behavior<T>): a behaviour attached to one
// element; Attach sets AssociatedObject and calls OnAttached, Detach calls OnDetaching and lets the element go.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
