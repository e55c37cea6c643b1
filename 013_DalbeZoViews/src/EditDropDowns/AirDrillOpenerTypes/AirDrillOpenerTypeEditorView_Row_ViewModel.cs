/*
 * Wraps one AirDrillOpenerType record as an editable row. SetAirDrillOpenerType binds the record
 * and App and copies OpenerType into the backing field, so loading triggers no save. Later edits
 * through OpenerType save the record only when the text actually changed. The delete command asks
 * for confirmation, then marks the record obsolete and saves it, leaving the row itself in place.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerTypes
{
    public class AirDrillOpenerTypeEditorView_Row_ViewModel : ViewModelBase
    {
        private AirDrillOpenerType airdrillopenertype;
        public Guid AirDrillOpenerTypeID
        {
            get
            {
                if (airdrillopenertype != null)
                {
                    return airdrillopenertype.AirDrillOpenerTypeID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        private string openerType;
        public string OpenerType
        {
            get { return openerType; }
            set
            {
                openerType = value;
                // The record must already be bound here; an unchanged value is not saved again.
                if (airdrillopenertype.OpenerType != openerType)
                {
                    airdrillopenertype.OpenerType = openerType;
                    airdrillopenertype.Save();
                }
            }
        }
        private ICommand deletecommand;

        public AirDrillOpenerTypeEditorView_Row_ViewModel() { }

        public void SetAirDrillOpenerType(AirDrillOpenerType airdrillopenertype, CropRecordsApp app)
        {
            App = app;
            this.airdrillopenertype = airdrillopenertype;
            openerType = airdrillopenertype.OpenerType;
            OnPropertyChanged("OpenerType");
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
            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // Because the record is only marked obsolete, the row disappears once the editor's
                // Update handler reloads the record and sees it as obsolete.
                airdrillopenertype.Obsolete = true;
                airdrillopenertype.Save();
            }
        }
    }
}
