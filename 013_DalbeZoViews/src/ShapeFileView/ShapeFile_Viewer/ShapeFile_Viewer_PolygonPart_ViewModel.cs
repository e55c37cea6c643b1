/*
 * Describes one ring of a polygon for display: its point count as text, and whether its winding
 * makes it an outer ring or a hole.
 */
using CropRecordsPCL.GIS;
using CropRecordsWPF;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    public class ShapeFile_Viewer_PolygonPart_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(ShapeFile_Viewer_PolygonPart_View);
        }
        public string NumPoints
        {
            get => _numPoints;
            set { _numPoints = value; RaisePropertyChanged("NumPoints"); }
        }
        public string RingType
        {
            get => _ringType;
            set { _ringType = value; RaisePropertyChanged("RingType"); }
        }
        public void SetPolygon(PolygonPart polygonPart)
        {
            // A part with 5 points shows as "5 Points".
            NumPoints = polygonPart.NumPoints.ToString() + " Points";
            // Follows the shapefile winding rule: clockwise rings enclose area, and
            // counter-clockwise rings cut holes.
            RingType = polygonPart.IsClockwise() ? "Clockwise - Include" : "Counter-Clockwise - Hole";
        }

        private string _numPoints = "";
        private string _ringType = "";
    }
}
