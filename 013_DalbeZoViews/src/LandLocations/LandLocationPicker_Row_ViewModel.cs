/*
 * View model for one land-location row. Load copies LandLocation, Country, City and State from a
 * FieldLandLocation into backing fields, raises a change for each, and keeps the location's Field.
 * Only LandLocation is written back: setting it to a value that differs from the Field's value
 * stores it on that Field and saves the Field through IFieldRepository. The Country, State and
 * City setters only update the view.
 */
using System;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.LandLocations
{
    [SRDITransient]
    public class LandLocationPicker_Row_ViewModel : ViewModelBase
    {
        private IFieldRepository _fieldRepository;

        private ClientDeviceUser clientDeviceUser;
        private Field _field;
        private FieldLandLocation fieldLandLocation;

        public override System.Type WPFViewType()
        {
            return typeof(LandLocationPicker_Row_View);
        }

        /// <summary>
        /// Load must have run before this setter is used, because the setter dereferences _field.
        /// The repository save happens only when the new value differs from the Field's
        /// LandLocation, so setting the same value again writes nothing.
        /// </summary>
        public string LandLocation
        {
            get
            {
                return this.landLocation;
            }
            set
            {
                this.landLocation = value;
                // _field is the location's field, set by Load; Load fills the backing field
                // directly and skips this path.
                if (_field.LandLocation != landLocation)
                {
                    _field.LandLocation = landLocation;
                    _fieldRepository.Save(_field);
                }
                RaisePropertyChanged(nameof(this.LandLocation));
            }
        }

        private string landLocation = "";


        public string Country
        {
            get
            {
                return this.country;
            }
            set
            {
                this.country = value;
                RaisePropertyChanged(nameof(Country));
            }
        }
        private string country = "";

        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
                RaisePropertyChanged(nameof(State));
            }
        }
        private string state = "";

        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
                RaisePropertyChanged(nameof(City));
            }
        }
        private string city = "";


        /// <summary>
        /// Dependencies arrive through the constructor, and SourceScreen gets a new Guid for each
        /// instance.
        /// </summary>
        public LandLocationPicker_Row_ViewModel(CropRecordsApp app, ClientDeviceUser cdu, IFieldRepository fieldRepository)
        {
            this.SourceScreen = Guid.NewGuid();

            this.App = app;
            this.clientDeviceUser = cdu;
            _fieldRepository = fieldRepository;
        }

        /// <summary>
        /// Calling this again rebinds the row: _field and all four displayed values are replaced by
        /// those of the new location.
        /// </summary>
        public void Load(FieldLandLocation fieldLandLocation)
        {
            this.fieldLandLocation = fieldLandLocation;
            _field = fieldLandLocation.Field;
            this.landLocation = fieldLandLocation.LandLocation;
            RaisePropertyChanged(nameof(this.LandLocation));

            this.country = fieldLandLocation.Country;
            RaisePropertyChanged(nameof(this.Country));

            this.city = fieldLandLocation.City;
            RaisePropertyChanged(nameof(this.City));

            this.state = fieldLandLocation.State;
            RaisePropertyChanged(nameof(this.State));
        }


        public override void Dispose()
        {
            base.Dispose();

        }
    }
}
