/*
 * Holds one shapefile point record as four display strings (record number, X, Y and Z), each
 * raising change notification when set. SetPoint fills all four from a record in one call.
 */
using CropRecordsPCL.GIS;
using CropRecordsWPF;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    public class ShapeFile_Viewer_Point_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(ShapeFile_Viewer_Point_View);
        }
        public string RecordNumber
        {
            get => _recordNumber;
            set { _recordNumber = value; RaisePropertyChanged("RecordNumber"); }
        }
        public string X
        {
            get =>_x;
            set {  _x = value;  RaisePropertyChanged("X"); }
        }
        public string Y
        {
            get => _y;
            set {  _y = value;  RaisePropertyChanged("Y"); }
        }
        public string Z
        {
            get => z; 
            set { z = value; RaisePropertyChanged("Z");  }
        }
        public void SetPoint(ShapeFileRecord shapeFileRecord)
        {
            
            // Callers must pass a PointRecord: the as cast yields null for any other record type,
            // and the next line would then throw NullReferenceException.
            PointRecord pointRecord = shapeFileRecord as PointRecord;
            RecordNumber = pointRecord.RecordNumber.ToString();
            X = pointRecord.X.ToString();
            Y = pointRecord.Y.ToString();
            Z = pointRecord.Z.ToString();
        }

        private string _recordNumber = "";
        private string _x = "";
        private string _y = "";
        private string z = "";
    }
}
