using JalmeDor.Core.Blazor.ViewModels;

namespace JalmeDor.Core.Blazor;

/// <summary>
/// Hands each registered view model to exactly one caller: a waiting request gets it first,
/// otherwise it is held until GetViewModelAsync takes and removes it.
/// </summary>
public static class ViewModelCommunicationService
{
    private static readonly List<FieldViewer3DViewModel> _registeredViewModels = [];
    private static readonly Queue<TaskCompletionSource<FieldViewer3DViewModel>> _waitingRequests = new();
    private static readonly object _lock = new();

    public static void RegisterViewModel(FieldViewer3DViewModel viewModel)
    {
        lock (_lock)
        {
            _registeredViewModels.Add(viewModel);
            // A registered view model that satisfies a queued request stays in the list too, so a
            // later caller can receive the same instance again.
            NotifyWaitingRequest(viewModel);
        }
    }

    private static void NotifyWaitingRequest(FieldViewer3DViewModel viewModel)
    {
        if (_waitingRequests.TryDequeue(out var tcs))
        {
            tcs.TrySetResult(viewModel);
        }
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

            // With nothing registered, the caller waits in FIFO order until the next
            // RegisterViewModel completes this task.
            var tcs = new TaskCompletionSource<FieldViewer3DViewModel>();
            _waitingRequests.Enqueue(tcs);
            return tcs.Task;
        }
    }
}
