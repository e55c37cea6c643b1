/*
 * Shows one polygon record: its record number, its part count, and a bindable list holding one
 * part view model per ring. SetPolygon builds those children. Dispose passes the list to
 * ViewModelBase_Manager.ClearBindingList before running the base disposal.
 */
using CropRecordsPCL.GIS;
using CropRecordsWPF;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    public class ShapeFile_Viewer_Polygon_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(ShapeFile_Viewer_Polygon_View);
        }
        public string RecordNumber
        {
            get => _recordNumber;
            set { _recordNumber = value; RaisePropertyChanged("RecordNumber"); }
        }
        public string NumberOfPolygonParts
        {
            get => _numberOfPolygonParts;
            set { _numberOfPolygonParts = value; RaisePropertyChanged("NumberOfPolygonParts"); }
        }
        public BindingList<ShapeFile_Viewer_PolygonPart_ViewModel> PolygonParts { get; set; } = new BindingList<ShapeFile_Viewer_PolygonPart_ViewModel>();
        public void SetPolygon(ShapeFileRecord shapeFileRecord)
        {
            // Callers must pass a PolygonRecord, since the as cast gives null for any other record
            // type.
            PolygonRecord polygonRecord = shapeFileRecord as PolygonRecord;
            RecordNumber = polygonRecord.RecordNumber.ToString();
            NumberOfPolygonParts = polygonRecord.Parts.Count().ToString();
            // Parts are appended to whatever the list already holds; nothing clears it here.
            foreach (var polygonPart in polygonRecord.Parts)
            {
                ShapeFile_Viewer_PolygonPart_ViewModel polygonPartViewModel = new ShapeFile_Viewer_PolygonPart_ViewModel();
                polygonPartViewModel.SetPolygon(polygonPart);
                PolygonParts.Add(polygonPartViewModel);
            }
        }
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<ShapeFile_Viewer_PolygonPart_ViewModel>(PolygonParts);
            base.Dispose();
        }

        private string _recordNumber = "";
        private string _numberOfPolygonParts = "";
    }
}
