/*
 * An editable view model for one owner row on the field owners screen. SetFieldOwner loads the
 * owner's name and percentage into the backing fields without touching the database. After that,
 * each property setter stores the new text, raises its notification, reloads the owner record and
 * saves only when the stored value differs, so every committed edit is written straight through.
 * DeleteFieldOwnerCommand deletes the record; FieldOwners_View_ViewModel removes the row when a
 * Destroy notification for that owner arrives.
 */
using System;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    public class FieldOwners_FieldOwner_View_ViewModel : ViewModelBase
    {
        private CropRecordsClientDB.DBInfo dbinfo;

        private CropRecordsClientDB.Farm_Desktop farm;

        private CropRecordsClientDB.Field _field;

        private CropRecordsClientDB.FieldOwner fieldOwner;

        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        private Guid fieldOwnerID = Guid.Empty;

        private string ownerName = "";

        private string ownerPercent = "";

        public override Type WPFViewType()
        {
            return typeof(FieldOwners_FieldOwner_View);
        }

	    public override System.Guid ID =>
			this.fieldOwnerID;

        public string OwnerName
        {
            get
            {
                return this.ownerName;
            }
            set
            {
                this.ownerName = value;
                this.RaisePropertyChanged("OwnerName");
                // Reloading first means the comparison is made against the stored name rather than
                // a stale copy, and the save is skipped when nothing changed.
                this.fieldOwner.Reload();
                if (this.fieldOwner.OwnerName != this.ownerName)
                {
                    this.fieldOwner.OwnerName = this.ownerName;
                    this.fieldOwner.Save();
                }
            }
        }

        public string OwnerPercent
        {
            get
            {
                return this.ownerPercent;
            }
            set
            {
                this.ownerPercent = value;
                this.RaisePropertyChanged("OwnerPercent");
                this.fieldOwner.Reload();
                double tmpDouble = 0.0;
                // Unparsable text, such as "abc" or an empty string, stays on screen but is not
                // saved. "12.5" parses to 12.5 and is saved if the stored percentage differs.
                // Parsing follows the current culture.
                if (double.TryParse(this.ownerPercent, out tmpDouble))
                {
                    if (this.fieldOwner.Percentage != tmpDouble)
                    {
                        this.fieldOwner.Percentage = tmpDouble;
                        this.fieldOwner.Save();
                    }
                }
            }
        }

        public FieldOwners_FieldOwner_View_ViewModel()
        {
        }

        public void SetFieldOwner(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, CropRecordsClientDB.FieldOwner fieldOwner)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this._field = field;
            this.fieldOwner = fieldOwner;
            this.fieldOwnerID = fieldOwner.FieldOwnerID;
            this.dbinfo = this.farm.DBInfo;
            this.HeaderText = "Field " + this._field.FieldName;
            this.ownerName = fieldOwner.OwnerName;
            this.RaisePropertyChanged("OwnerName");
            // No percent sign here, unlike the overview row, so the text can go back through
            // double.TryParse. For example, 33.333 shows as "33.33".
            this.ownerPercent = fieldOwner.Percentage.ToString("0.##");
            if (this.ownerPercent == null)
            {
                this.ownerPercent = "";
            }
            this.RaisePropertyChanged("OwnerPercent");
        }

        /// <summary>
        /// Deletes the stored record only; this row stays in the list until the parent removes it.
        /// </summary>
        public ICommand DeleteFieldOwnerCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    fieldOwner.Delete();
                });
            }
        }

        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
