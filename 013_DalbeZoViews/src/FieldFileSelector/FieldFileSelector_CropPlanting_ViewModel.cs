/*
 * A view model that wraps one CropPlanting record and copies its year-and-crop description into
 * its own property when it is constructed.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.Windows;

namespace DalbeZo.Views.FieldFileSelector
{
    public class FieldFileSelector_CropPlanting_ViewModel : ViewModelBase
    {
        public CropPlanting CropPlanting { get; set; }

        public string YearAndCropDescription { get; set; } = "";

        public FieldFileSelector_CropPlanting_ViewModel(CropPlanting cropPlanting)
        {
            CropPlanting = cropPlanting;

            YearAndCropDescription = cropPlanting.YearAndCropDescription;
        }

        public override void Dispose()
        {
            // Dispose drops the reference to the record and then suppresses finalization before
            // the base cleanup runs.
            CropPlanting = null;

            GC.SuppressFinalize(this);
            base.Dispose();
        }

    }
}
