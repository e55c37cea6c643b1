/*
 * Owns the pieces of one 3D field view (grid, flag lines, buffers, materials, sprites and scene
 * options) and builds them one stage at a time through a state machine. BuildSteps runs the step
 * for the current Field3DMapBuildState, advances the state and yields it, so a caller can show
 * progress; Build simply drains it. Once Completed, Update swaps in a new layer set and refreshes
 * materials, legends, geometry, buffers and the mesh in place, while PrepareToRebuild recreates
 * every component and returns to ReadyToBuild. Each incoming layer set is copied so its layers
 * match the current viewport background colour.
 */
using Blazor3D.Configuration;
using Blazor3D.Core;
using Blazor3D.Geometires;
using Blazor3D.Lights;
using Blazor3D.Maths;
using Blazor3D.Materials;
using Blazor3D.Objects;
using Blazor3D.Scenes;
using Blazor3D.Settings;
using CropRecordsPCL;
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.TD;
using SkiaSharp;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Core.Blazor.Managers;

public class Field3DMap : IAsyncDisposable
{
	public Guid ID { get; } = Guid.NewGuid();

	private ViewportSettings _viewportSettings;
	/// <summary>
	/// Parsed from the viewport settings on each read, so layers created afterwards pick up a
	/// changed background colour.
	/// </summary>
	private SKColor BackgroundSKColor => SKColor.Parse(_viewportSettings.BackgroundColor);
	public bool ReverseLegendOrder = false;
	public FieldViewer3DScene Scene { get; private set; }
	public LayerSet LayerSet { get; private set; }
	public Field3DGridGeometry GridGeometry { get; private set; }
	public Field3DLineGeometry LineGeometry { get; private set; }
	public Field3DMousePosition MousePosition { get; private set; }
	public Field3DBuffers Buffers { get; private set; }
	public Field3DMaterials Materials { get; private set; }
	public Field3DSprites Sprites { get; private set; }
	public SceneOptions SceneOrthogonal { get; private set; }
	public SceneOptions ScenePrimary { get; private set; }
	public ViewerOptions ViewerOptions { get; private set; }

	public ViewportSettings ViewportSettings
	{
		get => _viewportSettings;
		// The setter also pushes the colour to ScenePrimary, so ScenePrimary must already exist;
		// Construct therefore writes _viewportSettings directly, before ResetProperties creates
		// the scene.
		set
		{
			_viewportSettings = value;
			ScenePrimary.BackGroundColor = _viewportSettings.BackgroundColor;
		}
	}

	public OrbitControlOptions OrbitControls { get; private set; }

	public Guid MeshGuid { get; private set; }
	public Field3DMapBuildState State { get; private set; }

	// Can Build Checks
	public bool SceneIsValid => Scene?.ElevationGrid?.Map is not null;
	public bool HasLines => LineGeometry?.Lines?.Count > 0;
	public bool HasTopLayerMaterial => LayerSet is not null && LayerSet.TopLayer is not null && Materials is not null && Materials.SurfaceDataUrl != "";

	// Update Checks
	public bool CanUpdate => this is not null && SceneIsValid && State == Field3DMapBuildState.Completed && GridGeometry.Prepped;

	#region Constructors

	public Field3DMap(FieldViewer3DScene scene, IEnumerable<string> layerPaths, ViewportSettings? viewportSettings = null, ViewerOptions? viewerOptions = null)
	{
		Construct(scene, viewportSettings, viewerOptions);
		LayerSet = CreateLayerSet(layerPaths);
	}

	public Field3DMap(FieldViewer3DScene scene, LayerSet layerSet, ViewportSettings? viewportSettings = null, ViewerOptions? viewerOptions = null)
	{
		Construct(scene, viewportSettings, viewerOptions);
		LayerSet = CreateLayerSet(layerSet);
	}

	public Field3DMap(
		FieldViewer3DScene scene,
		IEnumerable<FieldFileSyncItem> items,
		ViewportSettings? viewportSettings = null,
		ViewerOptions? viewerOptions = null)
	{
		Construct(scene, viewportSettings, viewerOptions);
		LayerSet = CreateLayerSet(items);
	}

	private void Construct(FieldViewer3DScene scene, ViewportSettings? viewportSettings = null, ViewerOptions? viewerOptions = null)
	{
		_viewportSettings = viewportSettings ?? new ViewportSettings { SmoothingLevel = 3 };
		ViewerOptions = viewerOptions ?? new ViewerOptions { ContainerId = "rsid", CanClick = true, CanSelect = false };
		Scene = scene;
		ResetProperties();
		State = Field3DMapBuildState.ReadyToBuild;
	}

	private void ResetProperties()
	{
		// Construction order matters: the grid comes first because lines, mouse position and
		// buffers are built around it, and SceneOrthogonal must exist before Sprites takes it.
		GridGeometry = new Field3DGridGeometry(Scene, ViewportSettings);
		LineGeometry = new Field3DLineGeometry(Scene, GridGeometry);
		MousePosition = new Field3DMousePosition(Scene, GridGeometry);
		ScenePrimary = new SceneOptions { BackGroundColor = _viewportSettings.BackgroundColor };
		SceneOrthogonal = new SceneOptions();
		OrbitControls = new OrbitControlOptions();
		Buffers = new Field3DBuffers(GridGeometry, ViewportSettings);
		Materials = new Field3DMaterials();
		Sprites = new Field3DSprites(SceneOrthogonal);
	}

	private LayerSet CreateLayerSet(IEnumerable<string> layerPaths)
	{
		return new LayerSet(layerPaths.Select((path) => new Layer(path, 100, BackgroundSKColor, double.MinValue, double.MaxValue, double.MaxValue, double.MinValue)).ToList(), Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere, true);
	}

	private LayerSet CreateLayerSet(IEnumerable<FieldFileSyncItem> layerItems)
	{
		return new LayerSet(layerItems.Select((item) => new Layer(item, 100, BackgroundSKColor, double.MinValue, double.MaxValue, double.MaxValue, double.MinValue)).ToList(), Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere, true);
	}

	private LayerSet CreateLayerSet(LayerSet layerSet)
	{
		List<Layer> newLayers = new List<Layer>();
		foreach (Layer layerItem in layerSet.Layers)
		{
			// Layers that ignore the background, or already match the current colour, are reused
			// as they are; the rest are recreated from their path with the same opacity and the
			// current background colour.
			if (!layerItem.BackgroundColorUsed || layerItem.SceneBackgroundColor == BackgroundSKColor)
				newLayers.Add(layerItem);
			else
				newLayers.Add(new Layer(layerItem.LayerPath, layerItem.Opacity, BackgroundSKColor, double.MinValue, double.MaxValue, double.MaxValue, double.MinValue));
		}
		return new LayerSet(newLayers, Scene.FarmUtmZone, Scene.FarmIsNorthernHemisphere, true);
	}


	#endregion

	#region Build

	/// <summary>
	/// Each call performs only the work for the current state, and BuildSteps advances State
	/// afterwards, so the order of the cases must follow the enum order of Field3DMapBuildState.
	/// Completed and unknown states throw because the loop never calls in those states.
	/// </summary>
	private async Task NextBuildStep(float verticalScaling)
	{
		switch (State)
		{
			case Field3DMapBuildState.ReadyToBuild:
				GridGeometry.PrepareGrid();
				break;
			case Field3DMapBuildState.GridGeometryPrepared:
				await Materials.Build(LayerSet);
				break;
			case Field3DMapBuildState.MaterialsCreated:
				GridGeometry.Build(LayerSet, verticalScaling);
				break;
			case Field3DMapBuildState.GridGeometryBuilt:
				LineGeometry.Build(LayerSet);
				break;
			case Field3DMapBuildState.LineGeometryBuilt:
				Buffers.Build();
				break;
			case Field3DMapBuildState.IndexBuffersAdded:
				Build3DModel();
				break;
			case Field3DMapBuildState.ModelBuilt:
				BuildLighting();
				break;
			case Field3DMapBuildState.LightingAdded:
				Sprites.BuildAll(LayerSet, ReverseLegendOrder);
				break;
			case Field3DMapBuildState.SpritesAdded:
				ConfigureSceneOptions();
				break;
			case Field3DMapBuildState.SceneConfigured:
				// The last step sets Completed itself, and BuildSteps then skips its own
				// increment.
				State = Field3DMapBuildState.Completed;
				break;
			case Field3DMapBuildState.Completed:
				throw new ArgumentOutOfRangeException();
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	public async IAsyncEnumerable<Field3DMapBuildState> BuildSteps(float verticalScaling)
	{
		// Does no work when the scene has no elevation map; otherwise it yields once per step, and
		// the final yield is Completed.
		while (SceneIsValid && State < Field3DMapBuildState.Completed)
		{
			await NextBuildStep(verticalScaling);
			if (State < Field3DMapBuildState.Completed)
				State++;
			yield return State;
		}
	}

	public async Task Build(float verticalScaling)
	{
		await foreach (var _ in BuildSteps(verticalScaling)) { }
	}

	/// <summary>
	/// Only a completed map is reset: components are recreated, the layer set is copied against the
	/// possibly new background colour, and State returns to ReadyToBuild so BuildSteps can run
	/// again. In any other state only the settings change.
	/// </summary>
	public void PrepareToRebuild(ViewportSettings? viewportSettings = null)
	{
		ViewportSettings = viewportSettings ?? ViewportSettings;
		if (State == Field3DMapBuildState.Completed)
		{
			ResetProperties();
			LayerSet = CreateLayerSet(LayerSet);
			State = Field3DMapBuildState.ReadyToBuild;
		}
	}

	#endregion

	#region 3D Model

	private void Build3DModel()
	{
		MeshGuid = new Guid();
		ScenePrimary.Add(CreateMeshSet());
	}

	private void Update3DModel()
	{
		// The mesh is found by MeshGuid and replaced in place; when no child matches, the scene is
		// left unchanged.
		var idx = ScenePrimary.Children.FindIndex(x => x.Uuid == MeshGuid);
		if (idx > -1)
			ScenePrimary.Children[idx] = CreateMeshSet();
	}

	private MeshSet CreateMeshSet()
	{
		// Materials are built in an earlier step, so these checks catch the model being requested
		// out of order.
		if (Materials.Surface is null)
			throw new AccessOutOfOrderException($"You cannot build the field model before surface materials are created");
		if (Materials.Sides is null)
			throw new AccessOutOfOrderException($"You cannot build the field model before side materials are created");

		var result = new MeshSet
		{
			Uuid = MeshGuid,
			Geometry = new CustomGeometry()
			{
				VertexBuffer = Buffers.Vertex,
				IndexBuffersLit = Buffers.LitIndexBuffers.Keys.ToList(),
				IndexBuffersUnlit = Buffers.UnlitIndexBuffers.Keys.ToList()
			},
			Materials = [Materials.Surface],
			LightMap = Materials.Sides
		};
		return result;
	}

	#endregion

	#region Scene

	private void BuildLighting()
	{
		ScenePrimary.Add(new AmbientLight());
		ScenePrimary.Add(new DirectionalLight { Position = new Vector3 { X = 1000, Y = 1000, Z = 1000 } });
	}

	private void ConfigureSceneOptions()
	{
		OrbitControls.Target = GridGeometry.Target;
		OrbitControls.Floor = GridGeometry.FieldViewBox.Max.Y;
	}

	#endregion

	#region Update

	/// <summary>
	/// Calls to this change the height of elevation and elevation dependent layers.
	/// </summary>
	public void VerticallyScale(float verticalScale)
	{
		// No override is passed to the lines, so they follow the grid's VerticalScaling; the
		// vertex buffer is refreshed last from the rescaled grid.
		GridGeometry.VerticallyScale(verticalScale);
		LineGeometry.Update(LayerSet);
		Buffers.UpdateVertexBuffer();
	}

	public void SetLayers(LayerSet items)
	{
		// Only replaces the layer set and rebuilds nothing, so the change takes effect when a
		// later build or update step reads LayerSet.
		if (this?.SceneIsValid == false)
			return;
		LayerSet = CreateLayerSet(items);
	}

	public void SetLayers(IEnumerable<FieldFileSyncItem> items)
	{
		if (this?.SceneIsValid == false)
			return;
		LayerSet = CreateLayerSet(items);
	}

	public void SetLayers(IEnumerable<string> items)
	{
		if (this?.SceneIsValid == false)
			return;
		LayerSet = CreateLayerSet(items);
	}

	public async Task Update(IEnumerable<FieldFileSyncItem> items)
	{
		// Ignored unless the map has finished building, with a valid scene and a prepared grid.
		if (!CanUpdate) return;
		LayerSet = CreateLayerSet(items);
		await _Update();
	}

	public async Task Update(IEnumerable<string> layerPaths)
	{
		if (!CanUpdate) return;
		LayerSet = CreateLayerSet(layerPaths);
		await _Update();
	}

	public async Task Update(LayerSet layerSet)
	{
		if (!CanUpdate) return;
		LayerSet = CreateLayerSet(layerSet);
		await _Update();
	}

	private async Task _Update()
	{
		// Materials are refreshed before geometry and buffers, and the mesh is replaced last so it
		// picks up the new vertex buffer and materials.
		await Materials.Update(LayerSet, true, false);
		Sprites.BuildLegends(LayerSet, ReverseLegendOrder);
		GridGeometry.Update(LayerSet);
		LineGeometry.Update(LayerSet);
		Buffers.UpdateVertexBuffer();
		// The floor is re-read after the grid update so that it follows the field view box.
		OrbitControls.Floor = GridGeometry.FieldViewBox.Max.Y;
		Update3DModel();
	}

	#endregion

	public async ValueTask DisposeAsync()
	{
		// An async-disposable layer set is disposed asynchronously; otherwise its synchronous
		// Dispose is used.
		if (LayerSet is IAsyncDisposable layerSetAsync)
			await layerSetAsync.DisposeAsync();
		else
			LayerSet.Dispose();
	}
}
