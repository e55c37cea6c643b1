using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.FieldView.FieldMaps
{
    /// <summary>
    /// The field map viewer tab of the company settings menu: the field maps screen for the farm and
    /// field the program has open (its navigation state).
    /// </summary>
    [SRDITransient]
    public class FieldMapViewer_ViewModel : FieldMaps_View_ViewModel
    {
        public FieldMapViewer_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            FieldMapReportXMLLoader fieldMapReportXMLLoader,
            ReportsLauncher reportsLauncher,
            CRGIS_ToJpgConverters crgisToJpgConverters,
            ITempDirectoryPaths tempDirectoryPaths)
            : base(app, clientDeviceUser, fieldMapReportXMLLoader, reportsLauncher, crgisToJpgConverters, tempDirectoryPaths)
        {
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            if (app.NavigationState.Farm != null && app.NavigationState.Field != null)
                Load(app.NavigationState.Farm, app.NavigationState.Field);
        }
    }
}
