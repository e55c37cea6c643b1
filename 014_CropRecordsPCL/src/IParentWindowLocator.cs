/*
 * Returns the current parent window, typed only as object.
 */
namespace CropRecordsPCL;

public interface IParentWindowLocator
{
    object GetCurrentParentWindow();
}
