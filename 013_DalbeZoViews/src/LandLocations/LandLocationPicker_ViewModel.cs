/*
 * View model for one field's land-location picker. SetField stores the Field and builds one row
 * view model for each entry that FieldManager.FieldLandLocations returns; each row is resolved
 * from the service provider and then loaded. The top-level LandLocation setter writes to that
 * Field and saves it through IFieldRepository when the value changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.LandLocations
{
    [SRDITransient]
    public class LandLocationPicker_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private IFieldRepository _fieldRepository;
        private readonly IServiceProvider _serviceProvider;
        private Field _field;

        public override System.Type WPFViewType()
        {
            return typeof(LandLocationPicker_View);
        }

        public string LandLocation
        {
            get
            {
                return this._landLocation;
            }
            set
            {
                this._landLocation = value;
                // SetField must have run before this setter is used, because _field is
                // dereferenced here; an unchanged value skips the save.
                if (_field.LandLocation != _landLocation)
                {
                    _field.LandLocation = _landLocation;
                    _fieldRepository.Save(_field);
                }
                RaisePropertyChanged(nameof(this.LandLocation));
            }
        }

        private string _landLocation = "";

        public BindingList<LandLocationPicker_Row_ViewModel> LandLocationPickerRows { get; set; } = new BindingList<LandLocationPicker_Row_ViewModel>();

        public LandLocationPicker_ViewModel(CropRecordsApp app, ClientDeviceUser cdu, IFieldRepository fieldRepository, IServiceProvider serviceProvider)
        {
            this.SourceScreen = Guid.NewGuid();

            this.App = app;
            _clientDeviceUser = cdu;
            _fieldRepository = fieldRepository;
            _serviceProvider = serviceProvider;
        }

        public void SetField(Field field, Farm_Desktop farm)
        {
            _field = field;

            // Rows are appended without clearing the list first, so each call adds to the rows
            // already present.
            foreach (FieldLandLocation fieldLandLocation in FieldManager.FieldLandLocations(field))
            {
                // GetRequiredService throws when the row type is not registered instead of
                // returning null.
                var vm = _serviceProvider.GetRequiredService<LandLocationPicker_Row_ViewModel>();
                vm.Load(fieldLandLocation);
                LandLocationPickerRows.Add(vm);
            }
        }

        public override void Dispose()
        {
            // The rows are cleared through ViewModelBase_Manager.ClearBindingList before the base
            // cleanup runs.
            ViewModelBase_Manager.ClearBindingList(this.LandLocationPickerRows);
            base.Dispose();
        }
    }
}
