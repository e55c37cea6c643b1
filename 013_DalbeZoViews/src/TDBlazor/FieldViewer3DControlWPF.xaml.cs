/*
 * WPF user control that hosts a WinForms 3D field viewer and links it to a view model. On the
 * first Loaded event it puts the WinForms control into winFormsHost, fetches the view model from
 * ViewModelCommunicationService, and pushes the scene, layers and viewport settings that were
 * explicitly set. After that, change callbacks forward new values of those properties, but only
 * once a view model exists. Assigning the view model subscribes to its mouse-move stream, which
 * fills the coordinate properties and a throttled position text box. When EnableImageSelection is
 * true at that moment, it also subscribes to mouse clicks, which run MouseClickOnSceneCommand.
 * DisposeAsync releases both subscriptions.
 */
using Blazor3D.Maths;
using CropRecordsPCL.TD;
using JalmeDor.Core.Blazor;
using JalmeDor.Core.Blazor.ValueObjects;
using JalmeDor.Core.Blazor.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.TDBlazor;

public partial class FieldViewer3DControlWPF : UserControl, IAsyncDisposable
{
    /// <summary>
    /// Loaded can fire again when the control is re-added to the visual tree, and this flag keeps
    /// the host child and the view model from being created a second time.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Kept so the view model setter can dispose the old subscriptions before it subscribes to a
    /// new view model.
    /// </summary>
    private IDisposable? mouseMovedSubscription;
    private IDisposable? mouseClickedSubscription;

    public FieldViewer3DControlWPF()
    {
        InitializeComponent();
        // Setup waits for Loaded because it replaces winFormsHost.Child, which comes from the
        // XAML.
        Loaded += OnLoaded;
        ApplicationThemeManager.Apply(this);
    }

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (_isInitialized) return;

        await InitializeViewModelAsync(sender, e);
        _isInitialized = true;
    }

    private async Task InitializeViewModelAsync(object sender, RoutedEventArgs e)
    {
        // A new WinForms viewer is created here, so each initialization replaces any child the
        // host already had.
        this.winFormsHost.Child = new FieldViewer3DControlWinForms();

        // This assignment goes through the CLR setter below, which is what wires up the pointer
        // subscriptions. Scene, Layers and ViewportSettings values set before this point are not
        // forwarded by their change callbacks, so values that were set are pushed here.
        FieldViewer3DViewModel = await ViewModelCommunicationService.GetViewModelAsync();

        // If the service returns null, nothing is pushed and the change callbacks keep skipping
        // until a view model is assigned.
        if (FieldViewer3DViewModel != null)
        {
            // BaseValueSource.Default means the property was never set locally, by binding or by
            // style, so in that case the view model keeps its own value and the control's metadata
            // default is not pushed.
            if (DependencyPropertyHelper.GetValueSource(this, FieldViewer3DSceneProperty).BaseValueSource != BaseValueSource.Default)
                FieldViewer3DViewModel.FieldViewer3DScene = FieldViewer3DScene;
            if (DependencyPropertyHelper.GetValueSource(this, LayersProperty).BaseValueSource != BaseValueSource.Default)
                FieldViewer3DViewModel.LayerSet = Layers;
            if (DependencyPropertyHelper.GetValueSource(this, ViewportSettingsProperty).BaseValueSource != BaseValueSource.Default)
                FieldViewer3DViewModel.ViewportSettings = ViewportSettings;
        }
    }

    public FieldViewer3DScene FieldViewer3DScene
    {
        get { return (FieldViewer3DScene)GetValue(FieldViewer3DSceneProperty); }
        set { SetValue(FieldViewer3DSceneProperty, value); }
    }

    // Using a DependencyProperty as the backing store for FieldViewer3DScene.
    public static readonly DependencyProperty FieldViewer3DSceneProperty =
        DependencyProperty.Register(nameof(FieldViewer3DScene), typeof(FieldViewer3DScene), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnFieldViewer3DSceneChanged));

    /// <summary>
    /// Forwards the new scene only once a view model exists. A scene set earlier is pushed by
    /// InitializeViewModelAsync when the view model arrives.
    /// </summary>
    private static void OnFieldViewer3DSceneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        FieldViewer3DControlWPF control = d as FieldViewer3DControlWPF;

        if (control.FieldViewer3DViewModel != null)
        {
            control.FieldViewer3DViewModel.FieldViewer3DScene = (FieldViewer3DScene)e.NewValue;
        }
    }

    public LayerSet Layers
    {
        get { return (LayerSet)GetValue(LayersProperty); }
        set { SetValue(LayersProperty, value); }
    }

    // Using a DependencyProperty as the backing store for Layers.
    public static readonly DependencyProperty LayersProperty =
        DependencyProperty.Register(nameof(Layers), typeof(LayerSet), typeof(FieldViewer3DControlWPF),
            new PropertyMetadata(new LayerSet(true), OnLayersChanged));

    /// <summary>
    /// Same forwarding rule as the scene callback, with the value going to the view model's
    /// LayerSet.
    /// </summary>
    private static void OnLayersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        FieldViewer3DControlWPF control = d as FieldViewer3DControlWPF;

        if (control.FieldViewer3DViewModel != null)
        {
            control.FieldViewer3DViewModel.LayerSet = (LayerSet)e.NewValue;
        }
    }

    public ViewportSettings ViewportSettings
    {
        get { return (ViewportSettings)GetValue(ViewportSettingsProperty); }
        set { SetValue(ViewportSettingsProperty, value); }
    }

    // Using a DependencyProperty as the backing store for ViewportSettings.
    public static readonly DependencyProperty ViewportSettingsProperty =
        DependencyProperty.Register(nameof(ViewportSettings), typeof(ViewportSettings), typeof(FieldViewer3DControlWPF),
            new PropertyMetadata(new ViewportSettings(), OnViewportSettingsChanged));

    /// <summary>
    /// Same forwarding rule again, for the viewport settings.
    /// </summary>
    private static void OnViewportSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        FieldViewer3DControlWPF control = d as FieldViewer3DControlWPF;

        if (control.FieldViewer3DViewModel != null)
        {
            control.FieldViewer3DViewModel.ViewportSettings = (ViewportSettings)e.NewValue;
        }
    }

    /// <summary>
    /// Subscription logic lives in this CLR setter, so it runs only when code assigns the property;
    /// a XAML binding sets the dependency property directly and would skip the subscriptions.
    /// </summary>
    public FieldViewer3DViewModel FieldViewer3DViewModel
    {
        get { return (FieldViewer3DViewModel)GetValue(FieldViewer3DViewModelProperty); }
        set
        {

            // Disposed first so that events from a replaced view model stop updating this control.
            mouseMovedSubscription?.Dispose();
            mouseClickedSubscription?.Dispose();

            SetValue(FieldViewer3DViewModelProperty, value);

            if (value != null)
            {
                // Each move copies three coordinate sets and builds the text with Z printed as
                // latitude and X as longitude (0.0####, so 45.1234567 becomes "45.12346"), and Y
                // as elevation with one decimal (1203.46 becomes "1203.5").
                mouseMovedSubscription = value.MouseMovedObservable.Subscribe(mouseCoordinates =>
                    {
                        this.MouseCoordinates = mouseCoordinates.viewCoordinates;
                        this.MouseCoordinatesWorld = mouseCoordinates.modelCoordinates;
                        this.MouseCoordinatesWorldUtm = mouseCoordinates.modelCoordinatesUtm;

                        string mousePositionDescription = String.Empty;
                        mousePositionDescription += "Lat/Lon: " + String.Format("{0:0.0####}", MouseCoordinatesWorld.Z) + ", " + String.Format("{0:0.0####}", MouseCoordinatesWorld.X);
                        mousePositionDescription += " | Elevation: " + String.Format("{0:0.0}", MouseCoordinatesWorld.Y);
                        // Reads FieldViewer3DScene on every move; the zone is left blank while no
                        // scene is set. UTM values use 1 to 2 decimals, for example
                        // 512345.678 becomes "512345.68".
                        mousePositionDescription += " Feet | UTM: Zone " + this.FieldViewer3DScene?.FarmUtmZone.ToString() + ", " + String.Format("{0:0.0#}", MouseCoordinatesWorldUtm.Z) + ", " + String.Format("{0:0.0#}", MouseCoordinatesWorldUtm.X);
                        SetMousePositionDescription(mousePositionDescription);
                    });

                // Read only when a view model is assigned, so changing EnableImageSelection later
                // has no effect until the view model is set again.
                if (EnableImageSelection)
                {
                    
                    mouseClickedSubscription = value.MouseClickedObservable.Subscribe(mouseCoordinates =>
                    {
                        // The raw coordinate object from the observable is passed as the command
                        // parameter.
                        MouseClickOnSceneCommand.Execute(mouseCoordinates);
                    });
                }
            }
        }
    }

    // Using a DependencyProperty as the backing store for FieldViewer3DViewModel.
    public static readonly DependencyProperty FieldViewer3DViewModelProperty =
        DependencyProperty.Register(nameof(FieldViewer3DViewModel), typeof(FieldViewer3DViewModel), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public Vector3 MouseCoordinates
    {
        get { return (Vector3)GetValue(MouseCoordinatesProperty); }
        set { SetValue(MouseCoordinatesProperty, value); }
    }

    // Using a DependencyProperty as the backing store for MouseCoordinates.
    public static readonly DependencyProperty MouseCoordinatesProperty =
        DependencyProperty.Register(nameof(MouseCoordinates), typeof(Vector3), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));



    public ICommand MouseClickOnSceneCommand
    {
        get => (ICommand)GetValue(MouseClickOnSceneCommandProperty);
        set => SetValue(MouseClickOnSceneCommandProperty, value);
    }

    public static readonly DependencyProperty MouseClickOnSceneCommandProperty =
        DependencyProperty.Register(nameof(MouseClickOnSceneCommand), typeof(ICommand), typeof(FieldViewer3DControlWPF));


    /// <summary>
    /// Throttle state for the position text box; the time starts at construction, so moves in the
    /// first 100 ms are dropped.
    /// </summary>
    private string lastMousePositionDescription = string.Empty;
    private DateTime lastMousePositionDescriptionUpdateTime = DateTime.UtcNow;

    private void SetMousePositionDescription(string newMousePositionDescription)
    {
        // Drops any text that arrives within 100 ms of the last accepted one. With moves at 0, 40
        // and 90 ms, only the 0 ms text is considered, and the 40 and 90 ms texts are never shown
        // later.
        if ((DateTime.UtcNow - lastMousePositionDescriptionUpdateTime).TotalMilliseconds < 100)
            return;

        // An unchanged text skips the write to the box, but the timestamp below is still
        // refreshed, which restarts the 100 ms window.
        if (lastMousePositionDescription != newMousePositionDescription)
        {
            this.MousePositionDescriptionTextBox.Text = newMousePositionDescription;
        }

        lastMousePositionDescription = newMousePositionDescription;
        lastMousePositionDescriptionUpdateTime = DateTime.UtcNow;
    }

    public Vector3 MouseCoordinatesWorld
    {
        get { return (Vector3)GetValue(MouseCoordinatesWorldProperty); }
        set { SetValue(MouseCoordinatesWorldProperty, value); }
    }

    // Using a DependencyProperty as the backing store for MouseCoordinatesWorld.
    public static readonly DependencyProperty MouseCoordinatesWorldProperty =
        DependencyProperty.Register(nameof(MouseCoordinatesWorld), typeof(Vector3), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public Vector3 MouseCoordinatesWorldUtm
    {
        get { return (Vector3)GetValue(MouseCoordinatesWorldUtmProperty); }
        set { SetValue(MouseCoordinatesWorldUtmProperty, value); }
    }

    // Using a DependencyProperty as the backing store for MouseCoordinatesWorldUtm.
    public static readonly DependencyProperty MouseCoordinatesWorldUtmProperty =
        DependencyProperty.Register(nameof(MouseCoordinatesWorldUtm), typeof(Vector3), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

    /// <summary>
    /// Defaults to false, so clicks are not subscribed unless this is set before the view model is
    /// assigned.
    /// </summary>
    public bool EnableImageSelection
    {
        get { return (bool)GetValue(EnableImageSelectionProperty); }
        set { SetValue(EnableImageSelectionProperty, value); }
    }

    // Using a DependencyProperty as the backing store for EnableImageSelection.
    public static readonly DependencyProperty EnableImageSelectionProperty =
        DependencyProperty.Register(nameof(EnableImageSelection), typeof(bool), typeof(FieldViewer3DControlWPF),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public ICommand CaptureScreenCommand
    {
        get => (ICommand)GetValue(CaptureScreenCommandProperty);
        set => SetValue(CaptureScreenCommandProperty, value);
    }

    public object CaptureScreenCommandParameter
    {
        get => GetValue(CaptureScreenCommandParameterProperty);
        set => SetValue(CaptureScreenCommandParameterProperty, value);
    }

    public static DependencyProperty CaptureScreenCommandProperty =
        DependencyProperty.Register(nameof(CaptureScreenCommand), typeof(ICommand), typeof(FieldViewer3DControlWPF));

    public static DependencyProperty CaptureScreenCommandParameterProperty =
        DependencyProperty.Register(nameof(CaptureScreenCommandParameter), typeof(object), typeof(FieldViewer3DControlWPF));

    public async ValueTask DisposeAsync()
    {
        await DisposeResourceAsync(this.mouseMovedSubscription);
        await DisposeResourceAsync(this.mouseClickedSubscription);
    }

    /// <summary>
    /// Uses asynchronous disposal when the resource supports it and synchronous disposal otherwise;
    /// a null resource does nothing.
    /// </summary>
    internal static async ValueTask DisposeResourceAsync(IDisposable? resource)
    {
        if (resource is IAsyncDisposable asyncDisposable)
        {
            await asyncDisposable.DisposeAsync();
        }
        else
        {
            resource?.Dispose();
        }
    }
}
