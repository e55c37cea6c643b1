/*
 * Wraps one stored farm Rx operation record for editing. SetOperation fills the fields from the
 * record and must run before the Operation setter, which works on that record. Edits are written
 * back, and Refresh reloads the record and re-runs SetOperation.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.RxandReportsLogistics
{
    public class RxandReportsLogisticsView_Operation_ViewModel : ViewModelBase
    {
        public CompanyFarmRxOperation CompanyFarmRxOperation;


        private Guid companyFarmRxOperationID = Guid.Empty;
        public override System.Guid ID => companyFarmRxOperationID;

        string operation = "";
        public string Operation
        {
            get { return operation; }
            // Reloading first compares against the stored value; setting text that is already
            // stored raises the notification but skips the save.
            set { operation = value; RaisePropertyChanged(nameof(Operation)); 
                CompanyFarmRxOperation.Reload();

                if (CompanyFarmRxOperation.Operation != operation)
                {
                    CompanyFarmRxOperation.Operation = operation;
                    CompanyFarmRxOperation.Save();
                }
            }
        }

        System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteAction));
            }
        }
        private void DeleteAction()
        {
            // Only OK in the Windows Forms box deletes; a null record is skipped.
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this operation?", "Confirm Delete!", global::System.Windows.Forms.MessageBoxButtons.OKCancel) == global::System.Windows.Forms.DialogResult.OK)
            {
                CompanyFarmRxOperation?.Delete(SourceScreen);
            }
        }



        public RxandReportsLogisticsView_Operation_ViewModel()
        {

        }

        public void SetOperation(CropRecordsApp app, CompanyFarmRxOperation companyFarmRxOperation)
        {
            App = app;
            companyFarmRxOperationID = companyFarmRxOperation.CompanyFarmRxOperationID;
            CompanyFarmRxOperation = companyFarmRxOperation;

            // Sets the backing field directly so loading does not reload and save through the
            // setter; the notification is raised by hand.
            operation = companyFarmRxOperation.Operation;
            RaisePropertyChanged(nameof(Operation));
        }


        public override void Refresh()
        {
            CompanyFarmRxOperation?.Reload();

            SetOperation(App, CompanyFarmRxOperation);
        }



        public override void Dispose()
        {





            base.Dispose();
        }


    }
}
