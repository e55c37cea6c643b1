namespace DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;

/// <summary>
/// The worker states are listed in the same order as their underlying values, 0 to 3; reordering
/// changes any stored or compared numbers.
/// </summary>
public enum ElnoRexWorkerStatus
{
    /// <summary>
    /// ElnoRex client is actively processing images for upload
    /// </summary>
    Processing,
    
    /// <summary>
    /// ElnoRex client is busy processing images, but is receiving images from the camera faster than
    /// it can process them, and there are more than 10 images in the Unprocessed folder.
    /// </summary>
    Overloaded,
    
    /// <summary>
    /// ElnoRex client has images in the Unprocessed folder, but has not processed any
    /// in a long time. This may indicate the application thinks it is currently processing
    /// images, while in reality it has stalled for some reason.
    /// </summary>
    Stalled,
    
    /// <summary>
    /// ElnoRex client is loading images from the Unprocessed folder
    /// </summary>
    Loading
}
