/*
 * A display-only view model for one owner row in the field overview's owner list. SetFieldOwner
 * must run before anything else. It keeps the app, user, farm, field and owner records, copies the
 * owner's name and percentage into the bound strings, and raises change notifications for both.
 * Refresh reloads the owner record and replays SetFieldOwner with the stored objects, so it
 * depends on an earlier SetFieldOwner call.
 */
using System;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    public class FieldOverview_FieldOwner_View_ViewModel : ViewModelBase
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
            return typeof(FieldOverview_FieldOwner_View);
        }

	    /// <summary>
	    /// Returns the owner's GUID, which stays Guid.Empty until SetFieldOwner runs.
	    /// </summary>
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
            }
        }

        public FieldOverview_FieldOwner_View_ViewModel()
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
            // The header uses the field name, so every owner row of one field carries the same
            // header.
            this.HeaderText = "Field " + this._field.FieldName;
            this.ownerName = fieldOwner.OwnerName;
            this.RaisePropertyChanged("OwnerName");
            // Shows up to two decimals plus a percent sign: 50 gives "50%", 12.5 gives "12.5%",
            // and 33.333 gives "33.33%".
            this.ownerPercent = fieldOwner.Percentage.ToString("0.##") + "%";
            this.RaisePropertyChanged("OwnerPercent");
        }

        public override void Refresh()
        {
            // Reload pulls the current stored owner values before they are copied again.
            this.fieldOwner.Reload();
            this.SetFieldOwner(this.App, this.clientDeviceUser, this.farm, this._field, this.fieldOwner);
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
