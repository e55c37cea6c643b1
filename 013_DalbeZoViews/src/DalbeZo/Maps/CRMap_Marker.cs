using System.ComponentModel;

namespace DalbeZo.Maps;

/// <summary>
/// A marker handed to the map control (CropRecordsMapControl2_ViewModel.Markers): a captioned
/// position that the user may drag when Moveable; a drag is reported through MovedByUser.
/// </summary>
public class CRMap_Marker : INotifyPropertyChanged
{
    public string MarkerID { get; } = Guid.NewGuid().ToString();
    public double Latitude { get; private set; }
    public double Longitude { get; private set; }
    public string Caption { get; set; }
    public bool Moveable { get; set; }
    public short DefaultZoom { get; set; } = 15;

    public event Action<CRMap_Marker>? MovedByUser;
    public event PropertyChangedEventHandler? PropertyChanged;

    public CRMap_Marker(double latitude, double longitude, string caption)
    {
        Latitude = latitude;
        Longitude = longitude;
        Caption = caption;
    }

    /// <summary>
    /// Moves the marker from code.
    /// </summary>
    public void SetLatLng(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Latitude)));
    }

    /// <summary>
    /// The user dragged the marker to a new position.
    /// </summary>
    public void UserSetLatLng(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
        MovedByUser?.Invoke(this);
    }
}
