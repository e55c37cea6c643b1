/*
 * Holds fixed text values that name why a 3D map build did not complete.
 */
namespace JalmeDor.Core.Blazor.Managers;

public static class Field3DMapIncompleteBuildReasons
{
    public const string NoElevationFile = "No elevation file";
    public const string Unknown = "Unknown reason";
}
