/*
 * Passes FieldViewer3DViewModel instances from the code that registers them to the code that asks
 * for them, through static state guarded by one lock. A registration goes to the oldest waiting
 * request if there is one; otherwise it joins a pool. A request takes the first pooled instance,
 * or it gets a pending task that a later registration completes. No handed-out instance stays in
 * the pool.
 */
using JalmeDor.Core.Blazor.ViewModels;

namespace JalmeDor.Core.Blazor;

public static class ViewModelCommunicationService
{
    private static readonly List<FieldViewer3DViewModel> _registeredViewModels = [];
    private static readonly Queue<TaskCompletionSource<FieldViewer3DViewModel>> _waitingRequests = new();
    private static readonly object _lock = new();

    public static void RegisterViewModel(FieldViewer3DViewModel viewModel)
    {
        lock (_lock)
        {
            // A view model that satisfies a queued request is not held as well, so no later caller
            // receives the same instance again.
            if (!NotifyWaitingRequest(viewModel))
                _registeredViewModels.Add(viewModel);
        }
    }

    private static bool NotifyWaitingRequest(FieldViewer3DViewModel viewModel)
    {
        // Requests are served first in, first out. If the dequeued task cannot take the result,
        // the caller pools the view model instead.
        if (_waitingRequests.TryDequeue(out var tcs))
        {
            return tcs.TrySetResult(viewModel);
        }
        return false;
    }

    public static Task<FieldViewer3DViewModel> GetViewModelAsync()
    {
        lock (_lock)
        {
            var availableViewModel = _registeredViewModels.FirstOrDefault();
            if (availableViewModel != null)
            {
                _registeredViewModels.Remove(availableViewModel);
                return Task.FromResult(availableViewModel);
            }

            var tcs = new TaskCompletionSource<FieldViewer3DViewModel>();
            _waitingRequests.Enqueue(tcs);
            return tcs.Task;
        }
    }
}
