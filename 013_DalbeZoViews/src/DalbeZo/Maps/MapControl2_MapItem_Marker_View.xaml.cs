using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a user control that displays a draggable map marker with interactive behavior for use within a map
/// container.
/// </summary>
/// <remarks>MapControl2_MapItem_Marker_View enables users to visually position or move a marker on a map by
/// dragging it with the mouse. This control is typically used in mapping scenarios where user-driven marker placement
/// is required. The marker responds to mouse input, and updates its position within the map's
/// coordinate system. Marker movement is coordinated with the bound map data context, allowing for
/// integration with map logic and data binding. This component is suitable for applications that require direct
/// marker manipulation, such as geographic information systems, mapping, or spatial editing tools.</remarks>
public partial class MapControl2_MapItem_Marker_View : UserControl
{
    public MapControl2_MapItem_Marker_View()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Both the Button_ and the btn1_Preview handler pairs write these fields, so the two pairs
    /// share one drag state.
    /// </summary>
    private Point _mouseDownPoint;
    private bool _dragInProgress;

    #region *** /button drag
    /// <summary>
    /// Event reporting a mouse down; starts dragging and captures the mouse.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    private void Button_MouseDown(object sender, MouseButtonEventArgs e)
    {
        _dragInProgress = true;
        Cursor = Cursors.Hand;
        _mouseDownPoint = e.GetPosition(btn1);
        Mouse.Capture((IInputElement)sender);

        e.Handled = true;
    }

    /// <summary>
    /// Event reporting mouse button up; ends dragging and releases the mouse.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    private void Button_MouseUp(object sender, MouseButtonEventArgs e)
    {
        _dragInProgress = false;

        Cursor = Cursors.Arrow;
        Mouse.Capture(null);

        e.Handled = true;
    }

    /// <summary>
    /// Event reporting mouse movement.
    /// While dragging, moves the marker with the mouse.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    private void Button_MouseMove(object sender, MouseEventArgs e)
    {
        if (!_dragInProgress)
        {
            return;
        }

        var mousePos = e.GetPosition(btn1);
        // The delta is measured against the button, which itself moves with the marker. Each move
        // therefore adds only the offset from the grab point, not the total distance.
        var deltaX = mousePos.X - _mouseDownPoint.X;
        var deltaY = mousePos.Y - _mouseDownPoint.Y;
        var marker = GetMapMarkerFromSender(sender);
        // A non-moveable marker still captures the mouse and shows the hand cursor, but its
        // position stays unchanged.
        if (marker != null && marker.Moveable)
        {
            marker.X += deltaX;
            marker.Y += deltaY;
        }

        e.Handled = true;
    }
    #endregion

    /// <summary>
    /// The preview stage sees the press before the button handles the click itself.
    /// </summary>
    private void btn1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        _dragInProgress = true;
        Cursor = Cursors.Hand;
        _mouseDownPoint = e.GetPosition(btn1);
        Mouse.Capture((IInputElement)sender);
    }

    /// <summary>
    /// This is the only place that reports the drop. It runs even if the marker never moved or is
    /// not moveable, so the coordinates are recomputed from the current X and Y.
    /// </summary>
    private void btn1_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        _dragInProgress = false;
        Cursor = Cursors.Arrow;
        Mouse.Capture(null);

        GetMapMarkerFromSender(sender)?.MarkerMoved(); ;
    }

    private void btn1_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (!_dragInProgress)
        {
            return;
        }

        var deltaX = e.GetPosition(btn1).X - _mouseDownPoint.X;
        var deltaY = e.GetPosition(btn1).Y - _mouseDownPoint.Y;
        var marker = GetMapMarkerFromSender(sender);
        if (marker != null && marker.Moveable)
        {
            marker.X += deltaX;
            marker.Y += deltaY;
        }

        e.Handled = true;
    }


    /// <summary>
    /// Retrieves the MapControl2_MapItem_Marker associated with the specified sender object.
    /// </summary>
    /// <param name="sender">The object from which to attempt retrieval of the MapControl2_MapItem_Marker. This should typically be a
    /// Button whose DataContext is a MapControl2_MapItem_Marker.</param>
    /// <returns>The MapControl2_MapItem_Marker instance if found; otherwise, null.</returns>
    private static MapControl2_MapItem_Marker? GetMapMarkerFromSender(object sender)
    {
        // This returns null for any sender that is not a Button bound to a marker, so callers must
        // check for null.
        if (sender is not Button)
        {
            return null;
        }
        var button = (Button)sender;

        if (button.DataContext is not MapControl2_MapItem_Marker)
        {
            return null;
        }

        return button.DataContext as MapControl2_MapItem_Marker;
    }
}
