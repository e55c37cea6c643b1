using System.Windows.Input;

namespace CropRecordsWPFCore.Values;

/// <summary>
/// The image viewers' zoom commands (zoom out, zoom in, reset), bound in XAML to the view's handlers.
/// </summary>
public static class Cropview2
{
    public static readonly RoutedCommand LessComm = new RoutedCommand("LessComm", typeof(Cropview2));
    public static readonly RoutedCommand MoreComm = new RoutedCommand("MoreComm", typeof(Cropview2));
    public static readonly RoutedCommand ResetComm = new RoutedCommand("ResetComm", typeof(Cropview2));
}
