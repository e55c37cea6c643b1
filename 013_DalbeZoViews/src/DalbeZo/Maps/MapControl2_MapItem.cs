using CropRecordsPCL.GIS;
using System.ComponentModel;

namespace DalbeZo.Maps;

/// <summary>
/// Base of the items drawn on the map control's canvas: a screen position (X, Y, in pixels from the
/// view port's top-left tile) that follows the view port whenever it pans or zooms.
/// </summary>
public abstract class MapControl2_MapItem : INotifyPropertyChanged
{
    protected readonly MapControl2_ViewPort _viewPort;

    private double _x;
    private double _y;
    private CRTilePosition? _tilePosition;

    public double X { get => _x; set { _x = value; RaisePropertyChanged(nameof(X)); } }
    public double Y { get => _y; set { _y = value; RaisePropertyChanged(nameof(Y)); } }
    public object? Tag { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected MapControl2_MapItem(MapControl2_ViewPort viewPort)
    {
        _viewPort = viewPort;
        // The view port raises "ViewPortChanged" after each pan, zoom or resize.
        _viewPort.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == "ViewPortChanged")
            {
                Reposition();
            }
        };
    }

    protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Places the item's top-left corner at a tile position (tile units at the view port's zoom).
    /// </summary>
    public void SetTilePosition(double tileX, double tileY)
    {
        _tilePosition = new CRTilePosition(tileX, tileY, _viewPort.Zoom);
        X = (tileX - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
        Y = (tileY - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
    }

    public virtual void SetLatLon(double latitude, double longitude)
    {
    }

    public virtual void Reposition()
    {
        if (_tilePosition != null && _tilePosition.Z == _viewPort.Zoom)
        {
            SetTilePosition(_tilePosition.X, _tilePosition.Y);
        }
    }

    public virtual CRLatLonBounds GetExtents() => new();
}
