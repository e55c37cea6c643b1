/*
 * Tests FieldViewer3DViewModel on the SmallField scene. Setting the scene starts a build that
 * BuiltViewModel polls until it is Completed; a Viewer is then attached, and simulated mouse moves
 * and clicks are checked against UTM positions. Other tests check that LoadDataAsync leaves the
 * state Uninitialized, that assigning the same viewer again does not double events, and the screen
 * capture size.
 */
using Blazor3D.Maths;
using Blazor3D.Viewers;
using JalmeDor.Core.Blazor.ViewModels;

namespace JalmeDor.Tests.Viewer3D;

public class FieldViewer3DViewModelTests
{
    private static async Task<FieldViewer3DViewModel> BuiltViewModel()
    {
        var viewModel = new FieldViewer3DViewModel { ViewportSettings = SmallField.Settings() };
        viewModel.FieldViewer3DScene = SmallField.Scene();
        // The build is not awaited here, so the state is polled every 50 ms for at most 100 tries,
        // about 5 s, before the assertion below fails.
        for (int i = 0; i < 100 && viewModel.State != FieldViewer3DState.Completed; i++)
            await Task.Delay(50);
        Assert.Equal(FieldViewer3DState.Completed, viewModel.State);
        viewModel.Viewer = new Viewer();
        return viewModel;
    }

    [Fact]
    public async Task LoadDataAsync_LeavesTheViewerUnbuilt()
    {
        var viewModel = new FieldViewer3DViewModel();

        await viewModel.LoadDataAsync();

        Assert.Equal(FieldViewer3DState.Uninitialized, viewModel.State);
    }

    [Fact]
    public async Task MouseMove_GivesTheUtmPositionAndElevationInFeet()
    {
        var viewModel = await BuiltViewModel();
        var moves = new List<(Vector3 viewCoordinates, Vector3 modelCoordinates, Vector3 modelCoordinatesUtm)>();
        using var _ = viewModel.MouseMovedObservable.Subscribe(moves.Add);

        // Over the 110 ft cell: 15 m east and 20 m north of the field model's corner.
        viewModel.Viewer.ReportMouseMove(new Vector3(1.5, 9.174, -2));

        var utm = Assert.Single(moves).modelCoordinatesUtm;
        // View x 1.5 and z -2 map to 15 m east and 20 m north at 10 m a unit, measured from one
        // cell west and south of SmallField's Xlo and Ylo.
        Assert.Equal(SmallField.Xlo - 10 + 15, utm.X, 3);
        Assert.Equal(SmallField.Ylo - 10 + 20, utm.Z, 3);
        Assert.Equal(110, utm.Y, 0);
    }

    [Fact]
    public async Task SettingTheViewerAgain_PassesEachMoveOnce()
    {
        var viewModel = await BuiltViewModel();
        var moves = new List<(Vector3, Vector3, Vector3)>();
        using var _ = viewModel.MouseMovedObservable.Subscribe(m => moves.Add(m));

        // Assigning the same viewer again must not add a second subscription, so one move gives
        // one event.
        viewModel.Viewer = viewModel.Viewer;
        viewModel.Viewer.ReportMouseMove(new Vector3(1.5, 0, -2));

        Assert.Single(moves);
    }

    [Fact]
    public async Task MouseClick_GivesTheUtmPosition()
    {
        var viewModel = await BuiltViewModel();
        var clicks = new List<Vector3>();
        using var _ = viewModel.MouseClickedObservable.Subscribe(clicks.Add);

        viewModel.Viewer.ReportMouseClick(new Vector3(1.5, 0, -2));

        Assert.Equal(SmallField.Xlo - 10 + 15, Assert.Single(clicks).X, 3);
    }

    [Fact]
    public async Task GetScreenCaptureAsync_ReturnsTheViewersImage()
    {
        var viewModel = await BuiltViewModel();

        using var capture = await viewModel.GetScreenCaptureAsync(new CropRecordsPCL.TD.LayerSet(true), true, true);

        Assert.Equal((1, 1), (capture.Width, capture.Height));
    }
}
