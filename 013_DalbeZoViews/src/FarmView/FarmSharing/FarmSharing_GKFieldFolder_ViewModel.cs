/*
 * Wraps one server field record as a selectable row. It exposes the field's ID and name, a
 * one-line summary of its links, and a RowSelected flag. The link dialogs read RowSelected and
 * GKField.Links to decide which fields they act on. SetGKField fills everything from the record,
 * and CompareTo lets rows be ordered by FieldName.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public class FarmSharing_GKFieldFolder_ViewModel : ViewModelBase, IComparable<FarmSharing_GKFieldFolder_ViewModel>
    {
        /// <summary>
        /// Null until SetGKField runs.
        /// </summary>
        private ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1 gkfield;


        public ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1 GKField
        {
            get
            {
                return gkfield;
            }
        }

        private Guid _FieldID = Guid.Empty;
        public Guid FieldID
        {
            get
            {
                return _FieldID;
            }
            set
            {
                _FieldID = value;
                OnPropertyChanged("FieldID");
            }
        }


        private string _FieldName = "";
        public string FieldName
        {
            get
            {
                return _FieldName;
            }
            set
            {
                _FieldName = value;
                OnPropertyChanged("FieldName");
            }
        }


        private string _LinksText = "";
        public string LinksText
        {
            get
            {
                return _LinksText;
            }
            set
            {
                _LinksText = value;
                OnPropertyChanged("LinksText");
            }
        }


        /// <summary>
        /// Bound to the row's selection. The decline, delete and link dialogs process only rows
        /// where this is true.
        /// </summary>
        private bool _RowSelected = false;
        public bool RowSelected
        {
            get
            {
                return _RowSelected;
            }
            set
            {
                _RowSelected = value;
                OnPropertyChanged("RowSelected");
            }
        }



        public FarmSharing_GKFieldFolder_ViewModel()
        {
        }


        /// <summary>
        /// LinksText is not cleared first, so calling this twice appends to the earlier text. Each
        /// link adds "OtherCompanyName (status)", joined by ", ". For example, an active link to A
        /// plus a link to B where this company's status is "Requested" gives "A (Linked), B (Needs
        /// Approved By " followed by ThisCompanyName and ")".
        /// </summary>
        public void SetGKField(CropRecordsApp app, ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1 gkfield)
        {
            this.App = app;

            FieldName = gkfield.FieldName;
            FieldID = gkfield.FieldID;
            this.gkfield = gkfield;

            foreach (var link in gkfield.Links)
            {
                // The separator goes before every entry except the first.
                if (LinksText != "")
                {
                    LinksText = LinksText + ", ";
                }

                string status = "";
                // ActiveLink wins over any status strings.
                if (link.ActiveLink)
                {
                    status = "Linked";
                }
                else
                {
                    if (link.ThisCompanyStatus == "Denied")
                    {
                        status = "Denied By " + link.ThisCompanyName;
                    }
                    else if (link.ThisCompanyStatus == "Requested")
                    {
                        status = "Needs Approved By " + link.ThisCompanyName;
                    }
                    else if (link.ThisCompanyStatus == "Approved")
                    {
                        if (link.OtherCompanyStatus == "Denied")
                        {
                            status = "Denied By " + link.OtherCompanyName;
                        }
                        else if (link.OtherCompanyStatus == "Approved")
                        {
                            status = "Approved By " + link.OtherCompanyName;
                        }
                        else if (link.OtherCompanyStatus == "Requested")
                        {
                            status = "Needs Approved By " + link.OtherCompanyName;
                        }
                    }
                }

                // If no branch matched, the status stays empty and the entry reads "Name ()".
                string linkText = string.Format("{0} ({1})", link.OtherCompanyName, status);

                LinksText = LinksText + linkText;
            }
        }


        public int CompareTo(FarmSharing_GKFieldFolder_ViewModel item2)
        {
            // Compares the two FieldName values only, using the StringLogicalComparer helper.
            int result = CropRecordsPCL.Helper.StringLogicalComparer.Compare(FieldName, item2.FieldName);

            return result;
        }
    }
}
