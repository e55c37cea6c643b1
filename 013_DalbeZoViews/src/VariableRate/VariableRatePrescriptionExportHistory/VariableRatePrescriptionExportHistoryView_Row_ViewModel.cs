/*
 * Shows one past prescription export as a row: who exported it, when, the file name, and an
 * editable prescription type. SetVRPrescriptionExport fills the display properties from the export
 * and keeps that export, so it must run before the type can be changed or the row deleted. The
 * type can be picked from a fixed combo list through ChoosePrescriptionTypeCommand, and each real
 * change is written straight back to the export and saved. Deleting calls the export's own Delete.
 * The row leaves the parent's list only when the parent handles a matching Destroy event.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportHistory
{
    public class VariableRatePrescriptionExportHistoryView_Row_ViewModel: ViewModelBase
    {
        /// <summary>
        /// Returns the export's ID, so the parent's RemoveMatchingItems can find this row from the
        /// export ID carried by a Destroy event.
        /// </summary>
        public override Guid ID
        {
            get
            {
                return VariableRatePrescriptionExportID;
            }
        }

        public Guid VariableRatePrescriptionExportID= Guid.Empty;
       
        /// <summary>
        /// The export this row shows, set by SetVRPrescriptionExport. The PrescriptionType setter
        /// and the delete action use it without a null check.
        /// </summary>
        private VariableRatePrescriptionExport variableRatePrescriptionExport;

        DBInfo dbinfo;

        private String exportedBy = "";
        public String ExportedBy
        {
            get { return exportedBy; }
            set
            {
                exportedBy = value;
                RaisePropertyChanged("ExportedBy");
            }
        }

        private String exportedDate = "";
        public String ExportedDate
        {
            get { return exportedDate; }
            set
            {
                exportedDate = value;
                RaisePropertyChanged("ExportedDate");
            }
        }

        private String prescriptionType = "";
        public String PrescriptionType
        {
            get { return prescriptionType; }
            set
            {
                prescriptionType = value;

                // Saves only when the value really differs from what the export holds. Picking the
                // type already stored causes no write, but the UI is still notified.
                if (this.variableRatePrescriptionExport.PrescriptionType != prescriptionType)
                {
                    this.variableRatePrescriptionExport.PrescriptionType = prescriptionType;
                    this.variableRatePrescriptionExport.Save();
                }

                RaisePropertyChanged("PrescriptionType");
            }
        }

        /// <summary>
        /// The fixed choices a user can pick from. Choosing one goes through
        /// ChoosePrescriptionTypeAction and then the PrescriptionType setter.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> PrescriptionTypes { get; set; }

        private String prescriptionFileName = "";
        public String PrescriptionFileName
        {
            get { return prescriptionFileName; }
            set
            {
                prescriptionFileName = value;
                RaisePropertyChanged("PrescriptionFileName");
            }
        }

        public VariableRatePrescriptionExportHistoryView_Row_ViewModel()
        {
            PrescriptionTypes = new BindingList<UnLinkedComboBoxTextViewModel>();

            // Four fixed entries, in display order. The saved PrescriptionType is whichever
            // entry's Text was picked.
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("Anhydrous"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("Drill"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("Floater"));
            PrescriptionTypes.Add(new UnLinkedComboBoxTextViewModel("Other"));
        }

        /// <summary>
        /// Copies the export's fields into the display properties and keeps the export for later
        /// saves and the delete action.
        /// </summary>
        public void SetVRPrescriptionExport(CropRecordsApp app, VariableRatePrescriptionExport variableRatePrescriptionExport)
        {
            App = app;
            this.variableRatePrescriptionExport = variableRatePrescriptionExport;

            this.VariableRatePrescriptionExportID = variableRatePrescriptionExport.VariableRatePrescriptionExportID;

            dbinfo = app.NavigationState.dbinfo;

            // Cleared first, so the row shows an empty name if the export has no FarmContact or
            // that contact has no Contact.
            ExportedBy = "";
 
            FarmContact fc = variableRatePrescriptionExport.FarmContact;
            if (fc != null)
            {
                Contact c = fc.Contact;
                if (c != null)
                {
                    ExportedBy = c.FullName;
                }

            }

            // The stored ticks are read as UTC and then shown in this machine's local time zone,
            // as an abbreviated month, the day without padding, and a four-digit year.
            DateTime localTime = new DateTime(variableRatePrescriptionExport.ExportTimeStampTicks, DateTimeKind.Utc);
            ExportedDate = localTime.ToLocalTime().ToString("MMM d, yyyy");

            this.PrescriptionFileName = variableRatePrescriptionExport.PrescriptionFileName;

            // Writes the backing field, not the property, so loading never goes through the
            // setter's compare-and-save path. The property change is then raised by hand so
            // bindings refresh.
            prescriptionType = variableRatePrescriptionExport.PrescriptionType;
            RaisePropertyChanged("PrescriptionType");
        }

        private ICommand deletePrescriptionExportHistoryCommand = null;
        public ICommand DeletePrescriptionExportHistoryCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                return deletePrescriptionExportHistoryCommand ?? (deletePrescriptionExportHistoryCommand = new DelegateCommand(DeletePrescriptionExportHistoryAction));
            }
        }

        /// <summary>
        /// Only the stored export is deleted. Removing the row from the visible list is left to the
        /// parent's Destroy event handler.
        /// </summary>
        public void DeletePrescriptionExportHistoryAction()
        {
            variableRatePrescriptionExport.Delete();
        }

        RelayCommand<ViewModelBaseWPF> choosePrescriptionTypeCommand;
        public RelayCommand<ViewModelBaseWPF> ChoosePrescriptionTypeCommand
        {
            get
            {
                return choosePrescriptionTypeCommand ?? (choosePrescriptionTypeCommand = new RelayCommand<ViewModelBaseWPF>(ChoosePrescriptionTypeAction));
            }
        }

        private async Task ChoosePrescriptionTypeAction(ViewModelBaseWPF vm)
        {
            // Any argument that is null or is not a combo text entry is ignored, and the type
            // stays as it is.
            if ((vm != null) && (vm is UnLinkedComboBoxTextViewModel))
            {
                UnLinkedComboBoxTextViewModel row = (UnLinkedComboBoxTextViewModel)vm;

                // Goes through the property setter, so the choice is saved to the export when it
                // differs.
                PrescriptionType = row.Text;
            }
        }

        public override void Dispose()
        {
            // Clears the fixed choice list before the base class disposes.
            ViewModelBase_Manager.ClearBindingList(PrescriptionTypes);

            base.Dispose();
        }
    }
}
