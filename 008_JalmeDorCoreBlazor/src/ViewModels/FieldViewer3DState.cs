/*
 * Lists the states of the 3D field viewer, telling a first build apart from a rebuild.
 */
namespace JalmeDor.Core.Blazor.ViewModels;

public enum FieldViewer3DState
{
    Uninitialized,
    Building,
    Rebuilding,
    Completed
}
