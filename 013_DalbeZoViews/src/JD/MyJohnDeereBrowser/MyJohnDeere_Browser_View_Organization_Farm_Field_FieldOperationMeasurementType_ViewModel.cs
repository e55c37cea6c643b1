/*
 * Wraps one measurement type of a field operation as a bindable row. SetApp copies the measurement
 * type's name and category into properties that raise change notifications, and keeps the app,
 * user, company and source object. Nothing here loads data; the parent field operation view model
 * creates and fills one of these for each measurement type it has fetched.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperationMeasurementType_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private MJD_FieldOperationMeasurementType _mjd_fieldoperationmeasurementtype = null;
        private Company _company = null;
        private string _measurementName = "";
        public string MeasurementName
        {
            get { return _measurementName; }
            set
            {
                _measurementName = value;
                RaisePropertyChanged("MeasurementName");
            }
        }

        private string _measurementCategory = "";
        public string MeasurementCategory
        {
            get { return _measurementCategory; }
            set
            {
                _measurementCategory = value;
                RaisePropertyChanged("MeasurementCategory");
            }
        }

        /// <summary>
        /// Only records the expander state for binding. Unlike the parent rows, setting it to true
        /// starts no fetch, because this row holds no child list.
        /// </summary>
        private bool _expanded = false;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
            }
        }

        /// <summary>
        /// Must run before binding reads the name and category; until then both stay empty strings.
        /// </summary>
        public void SetApp
            (
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Company company,
            MJD_FieldOperationMeasurementType mjd_fieldoperationmeasurementtype
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjd_fieldoperationmeasurementtype = mjd_fieldoperationmeasurementtype;
            _company = company;
            MeasurementName = mjd_fieldoperationmeasurementtype.MeasurementName;
            MeasurementCategory = mjd_fieldoperationmeasurementtype.MeasurementCategory;
        }
    }
}
