/*
 * Drives a 3D field view. A Field3DMap is built from the scene, layer set and viewport settings,
 * and its geometry, textures, legends and lines are sent to a Blazor3D Viewer. Subscriptions in
 * the constructor build the map when a scene is set, apply layer changes and rebuild on new
 * viewport settings. State moves from Uninitialized through Building to Completed, and layer and
 * settings changes reach the viewer only once it is Completed and a viewer is attached. Viewer
 * events change the vertical scale under a one-slot semaphore and publish mouse positions as
 * observables.
 */
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using Blazor3D.Events;
using Blazor3D.Geometires.Lines;
using Blazor3D.Maths;
using Blazor3D.Settings;
using Blazor3D.Viewers;
using CropRecordsPCL.TD;
using ReactiveUI;
using SkiaSharp;
using JalmeDor.Core.Blazor.Managers;
using JalmeDor.Core.Blazor.Services;
using JalmeDor.Core.Blazor.ValueObjects;
namespace JalmeDor.Core.Blazor.ViewModels;

public class FieldViewer3DViewModel : ReactiveObject, IAsyncDisposable
{
    private readonly ITempFileService _fileService;
    private readonly CompositeDisposable _disposables;
    /// <summary>
    /// It has one slot, so vertical scale updates from buttons and scrolling run one after another.
    /// </summary>
    private readonly SemaphoreSlim _semaphoreSlimLimitVerticalScaleToOneThread; // note: implements IDisposable
    private Field3DMap _field3DMap;
    private Viewer _viewer;
    
    private LayerSet _layerSet;
    private FieldViewer3DState _state;
    /// <summary>
    /// The vertical scale the displayed vertex buffer currently has. It is taken from the grid
    /// after Build, reused by Rebuild, and passed as the old scale when the buffer is rescaled.
    /// </summary>
    private float _calculatedVerticalScaling;
    private ViewportSettings _viewportSettings;
    private Subject<(Vector3 viewCoordinates, Vector3 modelCoordinates, Vector3 modelCoordinatesUtm)> MouseMovedSubject { get; } = new();
    private Subject<Vector3> MouseClickedSubject { get; } = new();

    /// <summary>
    /// Copied into Field3DMap only when a scene is assigned; changing it later leaves the current
    /// map unchanged.
    /// </summary>
    public bool ReverseLegendOrder;
    
    public FieldViewer3DViewModel()
    {
        _fileService = new WebSafeTempFileService();
        _disposables = new CompositeDisposable();
        _layerSet = new LayerSet(true);
        
        _semaphoreSlimLimitVerticalScaleToOneThread = new(1, 1);

        // WhenAnyValue also emits the current value on subscribe, so Build runs at construction
        // and returns because no map exists yet. The subscription starts the tasks that Select
        // yields but does not await them.
        this.WhenAnyValue(x => x.FieldViewer3DScene)
            .Select(async _ => await Build())
            .Subscribe()
            .DisposeWith(_disposables);

        this.WhenAnyValue(x => x.LayerSet)
            .Select(async set => await UpdateLayers(set))
            .Subscribe()
            .DisposeWith(_disposables);

        this.WhenAnyValue(x => x.ViewportSettings)
            .Select(async _ => await Rebuild())
            .Subscribe()
            .DisposeWith(_disposables);
    }

    public IObservable<(Vector3 viewCoordinates, Vector3 modelCoordinates, Vector3 modelCoordinatesUtm)> MouseMovedObservable => MouseMovedSubject.AsObservable();

    public IObservable<Vector3> MouseClickedObservable => MouseClickedSubject.AsObservable();

    public Viewer Viewer
    {
        get => _viewer;
        set
        {
            // Handlers on the previous viewer are removed first, so each event is handled once.
            UnsubscribeEvents();
            _viewer = value;
            SetUpEvents();
        }
    }

    public FieldViewer3DState State
    {
        get => _state;
        private set => this.RaiseAndSetIfChanged(ref _state, value);
    }

    public Field3DMap Field3DMap => _field3DMap;

    public FieldViewer3DScene FieldViewer3DScene
    {
        get => _field3DMap?.Scene;
        set
        {
            // Resetting the state first makes Rebuild and the viewer part of UpdateLayers wait for
            // the new Build. Assigning null raises no change, so no Build follows.
            State = FieldViewer3DState.Uninitialized;
            if (value == null)
            {
                _field3DMap = null;
                return;
            }

            // The new map takes the current LayerSet and ViewportSettings. The PropertyChanged
            // raised after it triggers Build through the constructor subscription.
            this.RaisePropertyChanging(nameof(FieldViewer3DScene));
            _field3DMap = new Field3DMap(value, LayerSet, ViewportSettings, null)
            {
                ReverseLegendOrder = ReverseLegendOrder,
                ViewerOptions =
                {
                    Platform = RuntimeInformation.RuntimeIdentifier
                }
            };

            this.RaisePropertyChanged(nameof(FieldViewer3DScene));
        }
    }

    public LayerSet LayerSet
    {
        get => _layerSet;
        set => this.RaiseAndSetIfChanged(ref _layerSet, value);
    }

    public ViewportSettings ViewportSettings
    {
        get => _viewportSettings;
        set
        {
            // The field is stored even without a map, so settings given before the scene reach the
            // map when it is constructed. Notifications, and therefore Rebuild, happen only while
            // a map exists.
            _viewportSettings = value;
            if (Field3DMap != null)
            {
                this.RaisePropertyChanging(nameof(ViewportSettings));
                Field3DMap.ViewportSettings = value;
                this.RaisePropertyChanged(nameof(ViewportSettings));
            }
        }
    }

    public async Task LoadDataAsync()
    {
        await Task.CompletedTask;
    }

    private async Task Build()
    {
        // Skips when there is no map or its scene is invalid, which leaves State at Uninitialized.
        if (Field3DMap is not { SceneIsValid: true })
        {
            return;
        }

        State = FieldViewer3DState.Building;
        // Build starts from 0 and then keeps the grid's resulting VerticalScaling, which Rebuild
        // passes back instead of 0.
        _calculatedVerticalScaling = 0;
        await Field3DMap.Build(_calculatedVerticalScaling);
        _calculatedVerticalScaling = Field3DMap.GridGeometry.VerticalScaling;
        State = FieldViewer3DState.Completed;
    }
    
    private async Task Rebuild()
    {
        // The map is rebuilt before anything is sent, and only then do the scene, legends, orbit
        // floor and lines go to the viewer.
        if (Viewer == null || Field3DMap == null || State != FieldViewer3DState.Completed) return;
        
        State = FieldViewer3DState.Rebuilding;
        Field3DMap.PrepareToRebuild(ViewportSettings); // trees and contours will not change
        await Field3DMap.Build(_calculatedVerticalScaling);
        State = FieldViewer3DState.Completed;
        await Viewer.UpdateScene();
        await Viewer.SetLegendsAsync(Field3DMap.Sprites.Legends);
        await Viewer.SetOrbitControlFloor(Field3DMap.GridGeometry.FieldViewBox.Max.Y);
        await TryUpdateLineGeometry();
    }
    
    private async Task UpdateLayers(LayerSet layers)
    {
        if (Field3DMap == null) return;
        
        // The map takes the new layers even with no viewer or an unfinished build; only the viewer
        // updates below wait for Completed.
        await Field3DMap.Update(layers);
        if (Viewer == null || State != FieldViewer3DState.Completed) return;
        // The surface texture and the vertex buffer found by its id are sent again, and the orbit
        // floor is set to the top Y of the field view box.
        var vertexBufferId = Field3DMap.Buffers.Vertex;
        var vertexBufferData = Field3DMap.Buffers.VertexBuffers[vertexBufferId];
        var viewBox = Field3DMap.GridGeometry.FieldViewBox;
        await Viewer.SetLegendsAsync(Field3DMap.Sprites.Legends);
        await Viewer.UpdateMeshTexture(Field3DMap.MeshGuid, Field3DMap.Materials.Surface.Map);
        await Viewer.UpdateVertexBuffer(vertexBufferId, vertexBufferData);
        await Viewer.SetOrbitControlFloor(viewBox.Max.Y);
        await TryUpdateLineGeometry();
    }

    private async Task TryUpdateLineGeometry()
    {
        // Sends the map's current lines without recomputing them, unlike UpdateLineGeometryAsync,
        // which refreshes them from LayerSet first.
        if (Viewer == null || Field3DMap is not { HasLines: true }) return;
        
        List<LineGeometry> lineGeometries = Field3DMap.LineGeometry.Lines;
        int textSize = Field3DMap.ViewportSettings.TextSize;
        string fontName = $"{Field3DMap.ViewportSettings.TextStyle}";
        await Viewer.ReplaceLineGeometryAsync(lineGeometries, fontName, textSize);
    }
    
    /// <summary>
    /// Captures the viewer showing the given layers and returns the image as a bitmap.
    /// </summary>
    public async Task<SKBitmap> GetScreenCaptureAsync(LayerSet screenCaptureLayerSet, bool screenCaptureShowLegends, bool screenCaptureShowNorth)
    {
        // Returns an empty bitmap when there is nothing to capture. Otherwise the capture layers
        // are applied, the image is taken, and the view model's own LayerSet is restored before
        // decoding.
        if (Field3DMap == null || Viewer == null) return new SKBitmap();
        await UpdateLayers(screenCaptureLayerSet);
        var base64Image = await Viewer.GetScreenCaptureAsync(screenCaptureShowLegends, screenCaptureShowNorth);
        await UpdateLayers(LayerSet);
        return _fileService.Base64ToSKBitmap(base64Image);
    }

    private async Task UpdateLineGeometryAsync()
    {
        if (Field3DMap == null || Viewer == null) return;
        // The lines are recomputed from the current LayerSet before they replace the viewer's
        // lines, and the font name comes from TextStyle.
        Field3DMap.LineGeometry.Update(LayerSet);
        List<LineGeometry> lineGeometries = Field3DMap.LineGeometry.Lines;
        ViewportSettings viewportSettings = Field3DMap.ViewportSettings;
        await Viewer.ReplaceLineGeometryAsync(lineGeometries, viewportSettings.TextStyle.ToString(), viewportSettings.TextSize);
    }

    private async void UpdateSceneVerticalScaleAsync(float newVerticalScale)
    {
        // Async void because event handlers start it without waiting. For example, at scale 3 the
        // up button requests 4: the grid is rescaled, the buffer goes from 3 to the grid's
        // resulting scale, that value is stored, and the lines are rebuilt.
        if (Field3DMap == null || Viewer == null) return;
        await _semaphoreSlimLimitVerticalScaleToOneThread.WaitAsync();
        try // be careful to release
        {
            // update grid
            Field3DMap.GridGeometry.VerticallyScale(newVerticalScale);
            var viewBox = Field3DMap.GridGeometry.FieldViewBox;

            // update vertex buffer
            Guid bufferId = Field3DMap.Buffers.Vertex;
            // The stored scale must still hold the old value here, because the viewer rescales the
            // buffer from it to the grid's new value.
            await Viewer.ScaleVertexBuffer(bufferId, _calculatedVerticalScaling, Field3DMap.GridGeometry.VerticalScaling);

            // Sides and floor will stay the same
            await Viewer.SetOrbitControlFloor(viewBox.Max.Y);

            // update scene of scaling change
            _calculatedVerticalScaling = Field3DMap.GridGeometry.VerticalScaling;

            // text and lines must be reconstructed
            await UpdateLineGeometryAsync();
        }
        finally
        {
            _semaphoreSlimLimitVerticalScaleToOneThread.Release(); // unlocks this method to run again
        }
    }

    #region Event Wiring

    private void OnModelClicked(object sender, EventArgs e)
    {
        System.Console.WriteLine("Model clicked");
    }

    private void OnUpButtonClicked(object sender, EventArgs e)
    {
        // Each up or down click requests the last applied scale plus or minus 1.
        UpdateSceneVerticalScaleAsync(_calculatedVerticalScaling + 1f);
    }

    private void OnDownButtonClicked(object sender, EventArgs e)
    {
        UpdateSceneVerticalScaleAsync(_calculatedVerticalScaling - 1f);
    }

    private void ViewerOnMouseScrolled(object sender, EventArgs e)
    {
        // Only MouseScrolledOnSceneArgs is acted on, and its ScrollDirection is added to the last
        // applied scale.
        if (e is MouseScrolledOnSceneArgs args)
        {
            UpdateSceneVerticalScaleAsync(_calculatedVerticalScaling + args.ScrollDirection);
        }
    }

    private void ViewerOnOnMouseMove(object sender, EventArgs e)
    {
        if (Field3DMap != null)
        {
            if (e is MouseMovedOnSceneArgs args)
            {
                // The map's mouse position is updated from the viewer vector and the current
                // vertical scale. MousePosition.All then supplies the view, model and UTM tuple
                // that is published.
                Field3DMap.MousePosition.Update(
                    args.Vector,
                    _calculatedVerticalScaling
                );
                MouseMovedSubject.OnNext(Field3DMap.MousePosition.All);
            }
        }
    }

    private void ViewerOnOnMouseClicked(object sender, EventArgs e)
    {
        if (Field3DMap != null)
        {
            // Clicks also arrive as MouseMovedOnSceneArgs, and only the UTM world position is
            // published.
            if (e is MouseMovedOnSceneArgs args)
            {
                Field3DMap.MousePosition.Update(
                    args.Vector,
                    _calculatedVerticalScaling
                );
                MouseClickedSubject.OnNext(Field3DMap.MousePosition.WorldUtm);
            }
        }
    }

    /// <summary>
    /// This must attach the same handlers that UnsubscribeEvents removes, or a replaced viewer
    /// keeps calling into this view model.
    /// </summary>
    private void SetUpEvents()
    {
        if (Viewer != null)
        {
            Viewer.ModelClicked += OnModelClicked;
            // this is more or less a test.
            Viewer.UpButtonClicked += OnUpButtonClicked;
            Viewer.DownButtonClicked += OnDownButtonClicked;
            Viewer.OnMouseMove += ViewerOnOnMouseMove;
            Viewer.OnMouseClicked += ViewerOnOnMouseClicked;
            Viewer.OnMouseScrolled += ViewerOnMouseScrolled;
        }
    }

    /// <summary>
    /// This could be used when a viewer is unbind from this view model. No longer needing events.
    /// </summary>
    private void UnsubscribeEvents()
    {
        if (Viewer != null)
        {
            Viewer.ModelClicked -= OnModelClicked;
            Viewer.UpButtonClicked -= OnUpButtonClicked;
            Viewer.DownButtonClicked -= OnDownButtonClicked;
            Viewer.OnMouseMove -= ViewerOnOnMouseMove;
            Viewer.OnMouseClicked -= ViewerOnOnMouseClicked;
            Viewer.OnMouseScrolled -= ViewerOnMouseScrolled;
        }
    }

    #endregion
    
    public async ValueTask DisposeAsync()
    {
        // Subscriptions are disposed first, so no build or layer update starts during teardown.
        // The map is disposed on the thread pool, and then clearing the scene drops it and resets
        // State.
        _disposables.Dispose();
        if (Field3DMap != null) await Task.Run(async () =>
        {
            await Field3DMap.DisposeAsync();
        });
        FieldViewer3DScene = null;
        if (Viewer != null) UnsubscribeEvents();
        _semaphoreSlimLimitVerticalScaleToOneThread.Dispose();
    }
}
