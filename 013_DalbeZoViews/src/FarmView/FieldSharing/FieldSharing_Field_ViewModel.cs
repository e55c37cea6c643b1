/*
 * Represents one field as a row in the field sharing list. The parameterless constructor sets
 * nothing, so SetField fills the row: it stores the app, the owning FieldSharing_ViewModel and the
 * server permission record, copies the name and land location for display, and builds SharedWith
 * from the farms sharing the field. IsSelected is a bindable selection flag, and CompareTo lets a
 * list of rows be sorted by field name through StringLogicalComparer.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FieldSharing
{
    public class FieldSharing_Field_ViewModel : ViewModelBase, IComparable<FieldSharing_Field_ViewModel>
    {
        public CropRecordsPCL.Sync.ServerSync_GetFarmFieldSharingPermissions_Field_V1 FieldPermission { get { return this.fieldPermission; } set { this.fieldPermission = value; } }
        private FieldSharing_ViewModel parentViewModel;
        private ServerSync_GetFarmFieldSharingPermissions_Field_V1 fieldPermission;
        public FieldSharing_Field_ViewModel()
        {
            
        }
        private bool isSelected;
        public bool IsSelected { get { return this.isSelected; } set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); } }
        private string _FieldName = "";
        public string FieldName { get { return this._FieldName; } set { this._FieldName = value; this.OnPropertyChanged("FieldName"); } }
        private string _LandLocation = "";
        public string LandLocation { get { return this._LandLocation; } set { this._LandLocation = value; this.OnPropertyChanged("LandLocation"); } }
        private string sharedWith;
        public string SharedWith { get { return this.sharedWith; } set { this.sharedWith = value; this.RaisePropertyChanged("SharedWith"); } }
        
        public void SetField(CropRecordsApp app, FieldSharing_ViewModel parentViewModel, ServerSync_GetFarmFieldSharingPermissions_Field_V1 fieldv1)
        {
            this.App = app;
            this.parentViewModel = parentViewModel;
            this.FieldName = fieldv1.FieldName;
            this.LandLocation = fieldv1.LandLocation;
            this.FieldPermission = fieldv1;
            // figure out what they are 'Shared With'
            List<string> sharedWithList = new List<string>();
            foreach(ServerSync_GetFarmFieldSharingPermissions_Farm_V1 farm in fieldv1.FarmsSharingField)
            {
                sharedWithList.Add(farm.FarmName);
            }
            // Names are joined with a bare comma, so farms A and B give "A,B"; with no sharing
            // farms the join is empty and "Not Shared" is shown instead.
            string result = String.Join(",", sharedWithList);
            if(result == "")
            {
                result = "Not Shared";
            }
            this.SharedWith = result;
        }

        /// <summary>
        /// Orders rows by FieldName alone; no other property breaks ties.
        /// </summary>
        public int CompareTo(FieldSharing_Field_ViewModel item2)
        {
            return StringLogicalComparer.Compare(FieldName, item2.FieldName);
        }
    }
}
