/*
 * View model for one mapped-by group in a row, exposing its name, lorbebex name and elevation
 * source for binding. SetFieldOperation loads the values from the group's mapping data into the
 * backing fields without saving, then raises change notifications. Later edits to LorbeBexName or
 * ElevationSource write through to the mapping data. They save it only when the new value differs
 * from what the data holds.
 */
using DalbeZo.Views;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.Mapping
{
    /// <summary>
    /// One mapped-by group within a row; edits to the lorbebex or elevation source are saved
    /// straight to the mapping data.
    /// </summary>
    public class MappingLogistics_View_Row_MappedBy_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetFieldOperation runs; the two saving setters dereference it.
        /// </summary>
        private IFieldOperationMappingData fieldOperationMappingData;

        private string mappedBy = "";
        private string lorbeBexName = "";
        private string elevationSource = "";


        /// <summary>
        /// Changes here are kept only in this view model and are never written to the mapping data.
        /// </summary>
        public string MappedBy
        {
            get { return mappedBy; }
            set
            {
                mappedBy = value;
                RaisePropertyChanged("MappedBy");
            }
        }

        public string LorbeBexName
        {
            get { return lorbeBexName; }
            set
            {
                lorbeBexName = value;
                RaisePropertyChanged("LorbeBexName");
                // The comparison skips a save when a binding writes back the value already stored,
                // such as the one loaded by SetFieldOperation.
                if (fieldOperationMappingData.LorbeBexName != lorbeBexName)
                {
                    fieldOperationMappingData.LorbeBexName = lorbeBexName;
                    fieldOperationMappingData.Save();
                }
            }
        }

        public string ElevationSource
        {
            get { return elevationSource; }
            set
            {
                elevationSource = value;
                RaisePropertyChanged("ElevationSource");
                // As with LorbeBexName, a save happens only when the value actually changes.
                if (fieldOperationMappingData.ElevationSource != elevationSource)
                {
                    fieldOperationMappingData.ElevationSource = elevationSource;
                    fieldOperationMappingData.Save();
                }
            }
        }

        /// <summary>
        /// SetFieldOperation must be called before LorbeBexName or ElevationSource is set, since
        /// both setters use the mapping data.
        /// </summary>
        public MappingLogistics_View_Row_MappedBy_ViewModel() { }

        public void SetFieldOperation(CropRecordsApp app, FieldWorkOrder_MappingAdapter_MappedByGroup mappedByGroup)
        {
            this.App = app;
            // Assigns the backing fields directly, so loading the group triggers no saves; the
            // notifications afterwards update the bound controls.
            this.mappedBy = mappedByGroup.MappedBy;
            this.fieldOperationMappingData = mappedByGroup.FieldOperationMappingData;
            this.lorbeBexName = fieldOperationMappingData.LorbeBexName;
            this.elevationSource = fieldOperationMappingData.ElevationSource;
            
            RaisePropertyChanged("MappedBy");
            RaisePropertyChanged("LorbeBexName");
            RaisePropertyChanged("ElevationSource");
        }



        /// <summary>
        /// Nothing to reload; values change only through SetFieldOperation or the setters.
        /// </summary>
        public override void Refresh()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
