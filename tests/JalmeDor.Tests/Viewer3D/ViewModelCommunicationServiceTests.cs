/*
 * Tests ViewModelCommunicationService as a static handoff: each registered view model goes to
 * exactly one GetViewModelAsync caller, whether it is registered first or a caller is already
 * waiting, and a later caller waits for the next registration.
 */
using JalmeDor.Core.Blazor;
using JalmeDor.Core.Blazor.ViewModels;

namespace JalmeDor.Tests.Viewer3D;

public class ViewModelCommunicationServiceTests
{
    [Fact]
    public async Task AViewModelGoesToOneCaller()
    {
        var viewModel = new FieldViewer3DViewModel();

        ViewModelCommunicationService.RegisterViewModel(viewModel);

        Assert.Same(viewModel, await ViewModelCommunicationService.GetViewModelAsync());
    }

    [Fact]
    public async Task AWaitingCallerTakesTheNextViewModel_AndNoOtherCallerGetsIt()
    {
        var first = ViewModelCommunicationService.GetViewModelAsync();
        var viewModel = new FieldViewer3DViewModel();

        ViewModelCommunicationService.RegisterViewModel(viewModel);
        var second = ViewModelCommunicationService.GetViewModelAsync();

        Assert.Same(viewModel, await first);
        // The second request stays pending because the view model registered above went to the
        // first caller.
        Assert.False(second.IsCompleted);
        var other = new FieldViewer3DViewModel();
        ViewModelCommunicationService.RegisterViewModel(other);
        Assert.Same(other, await second);
    }
}
