/*
 * Holds one farm field's row on a grower maps and sampling invoice, in display-ready form.
 * SetField must be called before the row is shown: it keeps the app, user, contact and source
 * field record, then copies the field name, GPS acres and eleven service acre values into string
 * properties, each service with a matching bool. Seven services are in the new-acres group and
 * four are in the annual group. Every property setter raises a change notification so a bound view
 * refreshes. CompareTo lets a list of rows be sorted by field name.
 */
using CropRecordsClientDB;

using NLog;

using ReactiveUI;

using System;


namespace DalbeZo.Views.Invoicing
{
    public class GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel : ViewModelBase, IComparable<GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel>
    {
        /// <summary>
        /// Only SetField assigns these three, and contact is taken from the user's Contact rather
        /// than passed in separately.
        /// </summary>
        Contact contact;
        ClientDeviceUser clientDeviceUser;
        CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm_Field field;

        /// <summary>
        /// Starts as an empty string so sorting works before SetField runs, but SetField can
        /// replace it with whatever name the source record holds.
        /// </summary>
        private string fieldName = "";
        /// <summary>
        /// Each setter raises the notification on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                RaisePropertyChanged(nameof(FieldName));
            }
        }

        private string acresGPS = "";
        public string AcresGPS
        {
            get { return acresGPS; }
            set
            {
                acresGPS = value;
                RaisePropertyChanged(nameof(AcresGPS));
            }
        }


        /// <summary>
        /// This text pairs with NewAcres_FDC_Bool below; SetField leaves the text empty when the
        /// source value is zero, so a blank cell means no acres for that service.
        /// </summary>
        private string newAcres_FDC = "";
        public string NewAcres_FDC
        {
            get { return newAcres_FDC; }
            set
            {
                newAcres_FDC = value;
                RaisePropertyChanged(nameof(NewAcres_FDC));
            }
        }

        /// <summary>
        /// SetField sets this to true when the source value is nonzero; it is stored on its own, so
        /// changing it later does not alter the text property.
        /// </summary>
        private bool newAcres_FDC_Bool;
        public bool NewAcres_FDC_Bool
        {
            get { return newAcres_FDC_Bool; }
            set
            {
                newAcres_FDC_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_FDC_Bool));
            }
        }


        private string newAcres_ZoneCreate = "";
        public string NewAcres_ZoneCreate
        {
            get { return newAcres_ZoneCreate; }
            set
            {
                newAcres_ZoneCreate = value;
                RaisePropertyChanged(nameof(NewAcres_ZoneCreate));
            }
        }

        private bool newAcres_ZoneCreate_Bool;
        public bool NewAcres_ZoneCreate_Bool
        {
            get { return newAcres_ZoneCreate_Bool; }
            set
            {
                newAcres_ZoneCreate_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_ZoneCreate_Bool));
            }
        }

        private string newAcres_GT = "";
        public string NewAcres_GT
        {
            get { return newAcres_GT; }
            set
            {
                newAcres_GT = value;
                RaisePropertyChanged(nameof(NewAcres_GT));
            }
        }

        private bool newAcres_GT_Bool;
        public bool NewAcres_GT_Bool
        {
            get { return newAcres_GT_Bool; }
            set
            {
                newAcres_GT_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_GT_Bool));
            }
        }


        private string newAcres_TechFee = "";
        public string NewAcres_TechFee
        {
            get { return newAcres_TechFee; }
            set
            {
                newAcres_TechFee = value;
                RaisePropertyChanged(nameof(NewAcres_TechFee));
            }
        }

        private bool newAcres_TechFee_Bool;
        public bool NewAcres_TechFee_Bool
        {
            get { return newAcres_TechFee_Bool; }
            set
            {
                newAcres_TechFee_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_TechFee_Bool));
            }
        }

        private string newAcres_Sampling = "";
        public string NewAcres_Sampling
        {
            get { return newAcres_Sampling; }
            set
            {
                newAcres_Sampling = value;
                RaisePropertyChanged(nameof(NewAcres_Sampling));
            }
        }

        private bool newAcres_Sampling_Bool;
        public bool NewAcres_Sampling_Bool
        {
            get { return newAcres_Sampling_Bool; }
            set
            {
                newAcres_Sampling_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_Sampling_Bool));
            }
        }

        private string newAcres_SoilTest = "";
        public string NewAcres_SoilTest
        {
            get { return newAcres_SoilTest; }
            set
            {
                newAcres_SoilTest = value;
                RaisePropertyChanged(nameof(NewAcres_SoilTest));
            }
        }

        private bool newAcres_SoilTest_Bool;
        public bool NewAcres_SoilTest_Bool
        {
            get { return newAcres_SoilTest_Bool; }
            set
            {
                newAcres_SoilTest_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_SoilTest_Bool));
            }
        }

        private string newAcres_FertilityPlan = "";
        public string NewAcres_FertilityPlan
        {
            get { return newAcres_FertilityPlan; }
            set
            {
                newAcres_FertilityPlan = value;
                RaisePropertyChanged(nameof(NewAcres_FertilityPlan));
            }
        }

        private bool newAcres_FertilityPlan_Bool;
        public bool NewAcres_FertilityPlan_Bool
        {
            get { return newAcres_FertilityPlan_Bool; }
            set
            {
                newAcres_FertilityPlan_Bool = value;
                RaisePropertyChanged(nameof(NewAcres_FertilityPlan_Bool));
            }
        }

        /// <summary>
        /// The annual group follows the same text-plus-flag pattern as the new-acres group above,
        /// with the same zero-means-blank rule.
        /// </summary>
        private string annualAcres_Sampling = "";
        public string AnnualAcres_Sampling
        {
            get { return annualAcres_Sampling; }
            set
            {
                annualAcres_Sampling = value;
                RaisePropertyChanged(nameof(AnnualAcres_Sampling));
            }
        }

        private bool annualAcres_Sampling_Bool;
        public bool AnnualAcres_Sampling_Bool
        {
            get { return annualAcres_Sampling_Bool; }
            set
            {
                annualAcres_Sampling_Bool = value;
                RaisePropertyChanged(nameof(AnnualAcres_Sampling_Bool));
            }
        }

        private string annualAcres_SoilTest = "";
        public string AnnualAcres_SoilTest
        {
            get { return annualAcres_SoilTest; }
            set
            {
                annualAcres_SoilTest = value;
                RaisePropertyChanged(nameof(AnnualAcres_SoilTest));
            }
        }

        private bool annualAcres_SoilTest_Bool;
        public bool AnnualAcres_SoilTest_Bool
        {
            get { return annualAcres_SoilTest_Bool; }
            set
            {
                annualAcres_SoilTest_Bool = value;
                RaisePropertyChanged(nameof(AnnualAcres_SoilTest_Bool));
            }
        }

        private string annualAcres_FertPlan = "";
        public string AnnualAcres_FertPlan
        {
            get { return annualAcres_FertPlan; }
            set
            {
                annualAcres_FertPlan = value;
                RaisePropertyChanged(nameof(AnnualAcres_FertPlan));
            }
        }

        private bool annualAcres_FertPlan_Bool;
        public bool AnnualAcres_FertPlan_Bool
        {
            get { return annualAcres_FertPlan_Bool; }
            set
            {
                annualAcres_FertPlan_Bool = value;
                RaisePropertyChanged(nameof(AnnualAcres_FertPlan_Bool));
            }
        }

        private string annualAcres_TechFee = "";
        public string AnnualAcres_TechFee
        {
            get { return annualAcres_TechFee; }
            set
            {
                annualAcres_TechFee = value;
                RaisePropertyChanged(nameof(AnnualAcres_TechFee));
            }
        }

        private bool annualAcres_TechFee_Bool;
        public bool AnnualAcres_TechFee_Bool
        {
            get { return annualAcres_TechFee_Bool; }
            set
            {
                annualAcres_TechFee_Bool = value;
                RaisePropertyChanged(nameof(AnnualAcres_TechFee_Bool));
            }
        }

        /// <summary>
        /// Leaves every text property empty and every flag false until SetField fills them.
        /// </summary>
        public GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel() : base() { }

        /// <summary>
        /// Returns GrowerMapsAndSamplingInvoice_Farm_Field_View as the view type for this row.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(GrowerMapsAndSamplingInvoice_Farm_Field_View);
        }

        /// <summary>
        /// Overwrites every display property from the given record, so calling it again fully
        /// refreshes the row. App is assigned first, so a null clientDeviceUser throws at the
        /// Contact read after App has already changed, and a null field throws after all four
        /// references are stored.
        /// </summary>
        public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm_Field field )
        {
            this.App = app;
            this.contact = clientDeviceUser.Contact;
            this.clientDeviceUser = clientDeviceUser;
            this.field = field;

            FieldName = field.FieldName;
            // GPS acres is always formatted, so zero shows as "0", unlike the service columns.
            // With "0.##", 40.5 gives "40.5" and 40 gives "40", using the current culture's
            // decimal separator.
            AcresGPS = field.AcresGPS.ToString("0.##");
            // The flags are all set before any text, so a bound view gets the flag notifications
            // first. A value such as 0.004 is nonzero, so its flag is true, yet its text formats
            // as "0".
            NewAcres_FDC_Bool = field.NewAcres_FDC != 0;
            NewAcres_ZoneCreate_Bool = field.NewAcres_ZoneCreate != 0;
            NewAcres_GT_Bool = field.NewAcres_GT != 0;
            NewAcres_TechFee_Bool = field.NewAcres_TechFee != 0;
            NewAcres_Sampling_Bool = field.NewAcres_Sampling != 0;
            NewAcres_SoilTest_Bool = field.NewAcres_SoilTest != 0;
            NewAcres_FertilityPlan_Bool = field.NewAcres_FertilityPlan != 0;
            AnnualAcres_Sampling_Bool = field.AnnualAcres_Sampling != 0;
            AnnualAcres_SoilTest_Bool = field.AnnualAcres_SoilTest != 0;
            AnnualAcres_FertPlan_Bool = field.AnnualAcres_FertPlan != 0;
            AnnualAcres_TechFee_Bool = field.AnnualAcres_TechFee != 0;
            // A zero source value becomes an empty string rather than "0", so the view shows a
            // blank instead of a zero for a service not billed on this field.
            NewAcres_FDC = field.NewAcres_FDC != 0 ? field.NewAcres_FDC.ToString("0.##") : "";
            NewAcres_ZoneCreate = field.NewAcres_ZoneCreate != 0 ? field.NewAcres_ZoneCreate.ToString("0.##") : "";
            NewAcres_GT = field.NewAcres_GT != 0 ? field.NewAcres_GT.ToString("0.##") : "";
            NewAcres_TechFee = field.NewAcres_TechFee != 0 ? field.NewAcres_TechFee.ToString("0.##") : "";
            NewAcres_Sampling = field.NewAcres_Sampling != 0 ? field.NewAcres_Sampling.ToString("0.##") : "";
            NewAcres_SoilTest = field.NewAcres_SoilTest != 0 ? field.NewAcres_SoilTest.ToString("0.##") : "";
            NewAcres_FertilityPlan = field.NewAcres_FertilityPlan != 0 ? field.NewAcres_FertilityPlan.ToString("0.##") : "";
            AnnualAcres_Sampling = field.AnnualAcres_Sampling != 0 ? field.AnnualAcres_Sampling.ToString("0.##") : "";
            AnnualAcres_SoilTest = field.AnnualAcres_SoilTest != 0 ? field.AnnualAcres_SoilTest.ToString("0.##") : "";
            AnnualAcres_FertPlan = field.AnnualAcres_FertPlan != 0 ? field.AnnualAcres_FertPlan.ToString("0.##") : "";
            AnnualAcres_TechFee = field.AnnualAcres_TechFee != 0 ? field.AnnualAcres_TechFee.ToString("0.##") : "";
        }

        /// <summary>
        /// Adds nothing beyond the base class; extra subscriptions for this row would go here and
        /// be undone in UnsubscribeEvents.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public void On_Company_Event(object Source, Company_EventArgs args)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive and compares character by character,
        /// so "Field 10" sorts before "Field 2". A null other throws. A null name on this row also
        /// throws, while a null name on other makes this row sort after it.
        /// </summary>
        public int CompareTo(GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel other)
        {
            return this.FieldName.CompareTo(other.FieldName);
        }
    }
}
