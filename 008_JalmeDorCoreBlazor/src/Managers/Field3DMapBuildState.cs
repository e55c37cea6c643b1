/*
 * Lists the stages of building a 3D field map, from loading files through scene setup to
 * completion.
 */
namespace JalmeDor.Core.Blazor.Managers;

public enum Field3DMapBuildState
{
    Unset,
    LoadingFiles,
    ReadyToBuild,
    GridGeometryPrepared,
    MaterialsCreated,
    GridGeometryBuilt,
    LineGeometryBuilt,
    IndexBuffersAdded,
    ModelBuilt,
    LightingAdded,
    SpritesAdded,
    SceneConfigured,
    Completed
}
