using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace DalbeZo.Views;

/// <summary>
/// Runs an action whenever one named property of a view model changes, optionally only after the
/// changes pause for the throttle duration and on the given scheduler. Dispose the result to stop.
/// </summary>
public static class ReactiveExtensions_Helper
{
    public static IDisposable SubscribeToPropertyChange(this INotifyPropertyChanged source, string propertyName,
        Action handleChangeLogic, TimeSpan? throttleDuration = null, IScheduler observeOnContext = null)
    {
        var changes = Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                h => source.PropertyChanged += h, h => source.PropertyChanged -= h)
            .Where(e => e.EventArgs.PropertyName == propertyName);

        if (throttleDuration.HasValue)
            changes = changes.Throttle(throttleDuration.Value);
        if (observeOnContext != null)
            changes = changes.ObserveOn(observeOnContext);

        return changes.Subscribe(_ => handleChangeLogic());
    }
}
