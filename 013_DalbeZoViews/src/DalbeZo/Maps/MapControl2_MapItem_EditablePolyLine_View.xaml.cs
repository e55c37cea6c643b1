using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a user control that displays an editable polyline on a map, supporting interactive adjustment of
/// individual polyline points.
/// </summary>
/// <remarks>This control allows users to drag polyline points to new locations using the mouse. Point
/// movements are reflected in the underlying data source if available. The component is suitable for use in mapping
/// scenarios where editing routes or paths is required. Mouse events are handled to enable dragging functionality, and
/// changes are automatically synchronized with the control's data context when supported.</remarks>
public partial class MapControl2_MapItem_EditablePolyLine_View : UserControl
{

    /// <summary>
    /// Set on mouse down and cleared on mouse up; while it is false, mouse moves over a point are
    /// ignored.
    /// </summary>
    private bool _drag = false;

    public MapControl2_MapItem_EditablePolyLine_View()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Capturing the mouse on the pressed polygon keeps move and up events arriving even when the
    /// cursor leaves it during a fast drag.
    /// </summary>
    private void imagePolygon2_MouseDown(object sender, MouseButtonEventArgs e)
    {
        _drag = true;
        Cursor = Cursors.Hand;
        Mouse.Capture((IInputElement)sender);
        e.Handled = true;
    }

    private void imagePolygon2_MouseUp(object sender, MouseButtonEventArgs e)
    {
        _drag = false;
        Cursor = Cursors.Arrow;
        Mouse.Capture(null);
        e.Handled = true;
    }

    private void imagePolygon2_MouseMove(object sender, MouseEventArgs e)
    {
        if (_drag)
        {
            // Positions are taken relative to Grid1, so the point's X and Y are stored in that
            // grid's coordinate space, not the polygon's.
            var x = e.GetPosition(Grid1).X;
            var y = e.GetPosition(Grid1).Y;

            if (sender is Polygon polygon)
            {
                // Each draggable handle is bound to its own MapPoint. Handles bound to anything
                // else are left unmoved, but the event is still marked handled.
                if (polygon.DataContext is MapPoint mapPoint)
                {
                    mapPoint.X = x;
                    mapPoint.Y = y;
                    // The screen position is written first, so the view model can derive latitude
                    // and longitude from the updated X and Y.
                    if (DataContext is MapControl2_MapItem_EditablePolyLine vm)
                    {
                        vm.UpdateLatLonForPoint(mapPoint);
                    }
                }
            }

            e.Handled = true;
        }
    }
}
