/*
 * Wraps one AirDrillPackerType record as an editable row with packer type and description text.
 * SetAirDrillPackerType must be called before any edit: it stores the record and App, copies both
 * values into backing fields without saving and raises change notifications. Each setter then
 * saves the record only when the new text differs from the stored one. The delete command marks
 * the record obsolete after a Yes confirmation.
 */
using System;
using System.Windows.Input;

using CropRecordsWPF;
using System.Windows;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.AirDrillPackerTypes
{
    public class AirDrillPackerTypeEditor_Row_ViewModel : ViewModelBase
    {
        private AirDrillPackerType airdrillpackertype;
        private string packerType;
        public string PackerType
        {
            get { return packerType; }
            set
            {
                packerType = value;
                // Both setters use the record with no null check, so the row must be bound before
                // the view pushes an edit; unchanged text skips the save.
                if (airdrillpackertype.PackerType != packerType)
                {
                    airdrillpackertype.PackerType = packerType;
                    airdrillpackertype.Save();
                }
            }
        }
        public Guid AirDrillPackerTypeID
        {
            get
            {
                // Guid.Empty is returned for an unbound row, so it matches no record ID in the
                // editor's removal loop.
                if (airdrillpackertype != null)
                {
                    return airdrillpackertype.AirDrillPackerTypeID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                if (airdrillpackertype.Description != description)
                {
                    airdrillpackertype.Description = description;
                    airdrillpackertype.Save();
                }
            }
        }
        private ICommand deletecommand;

        public AirDrillPackerTypeEditor_Row_ViewModel() { }

        public void SetAirDrillPackerType(AirDrillPackerType airdrillpackertype, CropRecordsApp app)
        {
            App = app;
            this.airdrillpackertype = airdrillpackertype;
            packerType = airdrillpackertype.PackerType;
            description = airdrillpackertype.Description;
            OnPropertyChanged("PackerType");
            OnPropertyChanged("Description");
        }
        public ICommand DeleteButtonPressed
        {
            get
            {
                if (deletecommand == null)
                    deletecommand = new DelegateCommand(new Action(DeleteButtonCommand));

                return deletecommand;
            }
        }
        private void DeleteButtonCommand()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // The row stays listed until the editor's Update handler reloads the record and
                // finds it obsolete.
                airdrillpackertype.Obsolete = true;
                airdrillpackertype.Save();
            }
        }
    }
}
