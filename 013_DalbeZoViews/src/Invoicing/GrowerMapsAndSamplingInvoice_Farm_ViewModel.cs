/*
 * Turns one farm's numeric invoice figures into display strings for a WPF view and builds a child
 * view model for each of the farm's fields. SetFarm is the single entry point. It stores the app,
 * user and farm references, formats each price, acreage, cost and discount value from the
 * CompanyInvoiceData_Farm, and then rebuilds Fields from farm.Fields, handing the same app and
 * user to each field view model. Each string property raises a change notification under its own
 * name when set, so a bound view refreshes while SetFarm fills it. Instances order themselves by
 * farm name through CompareTo.
 */
using NLog;
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL.Models.Invoicing.CompanyInvoice;
using CropRecordsWPF;
using CropRecordsClientDB.Models;
using CropRecordsPCL.Models;
using DalbeZo.Views.Invoices;

namespace DalbeZo.Views.Invoicing
{
    /// <summary>
    /// Implements IComparable so a collection of farm view models can be sorted by FarmName without
    /// a separate comparer.
    /// </summary>
    public class GrowerMapsAndSamplingInvoice_Farm_ViewModel : ViewModelBase, IComparable<GrowerMapsAndSamplingInvoice_Farm_ViewModel>
    {
        /// <summary>
        /// Set only in SetFarm from clientDeviceUser.Contact, so it stays null until SetFarm has
        /// run.
        /// </summary>
        private Contact contact;
        private ClientDeviceUser clientDeviceUser;
        private CompanyInvoiceData_Farm farm;

        /// <summary>
        /// The view type returned here is the farm's own view, GrowerMapsAndSamplingInvoice_Farm_View.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(GrowerMapsAndSamplingInvoice_Farm_View);
        }
        /// <summary>
        /// Each setter passes its property name to RaisePropertyChanged as a string literal, so
        /// renaming a property without changing its literal leaves the view listening for a name
        /// that is never raised. FarmName is copied unformatted from the farm and is the sort key
        /// used by CompareTo.
        /// </summary>
        public string FarmName { get => farmName; set { farmName = value; RaisePropertyChanged("FarmName"); } }
        /// <summary>
        /// The NewAcres_* group holds the farm's NewAcres_*_Price values as "$0.00" text; for
        /// example, a price of 4.5 is stored as "$4.50".
        /// </summary>
        public string NewAcres_FDC { get => newAcres_FDC; set { newAcres_FDC = value; RaisePropertyChanged("NewAcres_FDC"); } }
        public string NewAcres_ZoneCreate { get => newAcres_ZoneCreate; set { newAcres_ZoneCreate = value; RaisePropertyChanged("NewAcres_ZoneCreate"); } }
        public string NewAcres_GT { get => newAcres_GT; set { newAcres_GT = value; RaisePropertyChanged("NewAcres_GT"); } }
        public string NewAcres_TechFee { get => newAcres_TechFee; set { newAcres_TechFee = value; RaisePropertyChanged("NewAcres_TechFee"); } }
        public string NewAcres_Sampling { get => newAcres_Sampling; set { newAcres_Sampling = value; RaisePropertyChanged("NewAcres_Sampling"); } }
        public string NewAcres_SoilTest { get => newAcres_SoilTest; set { newAcres_SoilTest = value; RaisePropertyChanged("NewAcres_SoilTest"); } }
        public string NewAcres_FertilityPlan { get => newAcres_FertilityPlan; set { newAcres_FertilityPlan = value; RaisePropertyChanged("NewAcres_FertilityPlan"); } }
        /// <summary>
        /// The AnnualAcres_* group has only four entries (Sampling, SoilTest, FertPlan and
        /// TechFee), with no FDC, ZoneCreate or GT counterpart; its values come from the farm's
        /// AnnualAcres_*_Price members.
        /// </summary>
        public string AnnualAcres_Sampling { get => annualAcres_Sampling; set { annualAcres_Sampling = value; RaisePropertyChanged("AnnualAcres_Sampling"); } }
        public string AnnualAcres_SoilTest { get => annualAcres_SoilTest; set { annualAcres_SoilTest = value; RaisePropertyChanged("AnnualAcres_SoilTest"); } }
        public string AnnualAcres_FertPlan { get => annualAcres_FertPlan; set { annualAcres_FertPlan = value; RaisePropertyChanged("AnnualAcres_FertPlan"); } }
        public string AnnualAcres_TechFee { get => annualAcres_TechFee; set { annualAcres_TechFee = value; RaisePropertyChanged("AnnualAcres_TechFee"); } }
        /// <summary>
        /// Holds the farm's VolumeDiscount as a plain number with "%" appended, not as money.
        /// </summary>
        public string VolumeDiscount { get => volumeDiscount; set { volumeDiscount = value; RaisePropertyChanged("VolumeDiscount"); } }
        /// <summary>
        /// TotalSwatMapAcres and the Total*Acres_* properties below hold acreages in "0.##" form,
        /// so they carry no currency sign and drop trailing zeros.
        /// </summary>
        public string TotalSwatMapAcres { get => totalSwatMapAcres; set { totalSwatMapAcres = value; RaisePropertyChanged("TotalSwatMapAcres"); } }
        public string TotalNewAcres_FDC { get => totalNewAcres_FDC; set { totalNewAcres_FDC = value; RaisePropertyChanged("TotalNewAcres_FDC"); } }
        public string TotalNewAcres_ZoneCreate { get => totalNewAcres_ZoneCreate; set { totalNewAcres_ZoneCreate = value; RaisePropertyChanged("TotalNewAcres_ZoneCreate"); } }
        public string TotalNewAcres_GT { get => totalNewAcres_GT; set { totalNewAcres_GT = value; RaisePropertyChanged("TotalNewAcres_GT"); } }
        public string TotalNewAcres_TechFee { get => totalNewAcres_TechFee; set { totalNewAcres_TechFee = value; RaisePropertyChanged("TotalNewAcres_TechFee"); } }
        public string TotalNewAcres_Sampling { get => totalNewAcres_Sampling; set { totalNewAcres_Sampling = value; RaisePropertyChanged("TotalNewAcres_Sampling"); } }
        public string TotalNewAcres_SoilTest { get => totalNewAcres_SoilTest; set { totalNewAcres_SoilTest = value; RaisePropertyChanged("TotalNewAcres_SoilTest"); } }
        public string TotalNewAcres_FertilityPlan { get => totalNewAcres_FertilityPlan; set { totalNewAcres_FertilityPlan = value; RaisePropertyChanged("TotalNewAcres_FertilityPlan"); } }
        public string TotalAnnualAcres_Sampling { get => totalAnnualAcres_Sampling; set { totalAnnualAcres_Sampling = value; RaisePropertyChanged("TotalAnnualAcres_Sampling"); } }
        public string TotalAnnualAcres_SoilTest { get => totalAnnualAcres_SoilTest; set { totalAnnualAcres_SoilTest = value; RaisePropertyChanged("TotalAnnualAcres_SoilTest"); } }
        public string TotalAnnualAcres_FertPlan { get => totalAnnualAcres_FertPlan; set { totalAnnualAcres_FertPlan = value; RaisePropertyChanged("TotalAnnualAcres_FertPlan"); } }
        public string TotalAnnualAcres_TechFee { get => totalAnnualAcres_TechFee; set { totalAnnualAcres_TechFee = value; RaisePropertyChanged("TotalAnnualAcres_TechFee"); } }
        /// <summary>
        /// The Cost, Discount and DiscountedCost groups that follow all use "$0.00", one string for
        /// each service line in the new-acres and annual-acres sets.
        /// </summary>
        public string TotalNewAcresCost_FDC { get => totalNewAcresCost_FDC; set { totalNewAcresCost_FDC = value; RaisePropertyChanged("TotalNewAcresCost_FDC"); } }
        public string TotalNewAcresCost_ZoneCreate { get => totalNewAcresCost_ZoneCreate; set { totalNewAcresCost_ZoneCreate = value; RaisePropertyChanged("TotalNewAcresCost_ZoneCreate"); } }
        public string TotalNewAcresCost_GT { get => totalNewAcresCost_GT; set { totalNewAcresCost_GT = value; RaisePropertyChanged("TotalNewAcresCost_GT"); } }
        public string TotalNewAcresCost_TechFee { get => totalNewAcresCost_TechFee; set { totalNewAcresCost_TechFee = value; RaisePropertyChanged("TotalNewAcresCost_TechFee"); } }
        public string TotalNewAcresCost_Sampling { get => totalNewAcresCost_Sampling; set { totalNewAcresCost_Sampling = value; RaisePropertyChanged("TotalNewAcresCost_Sampling"); } }
        public string TotalNewAcresCost_SoilTest { get => totalNewAcresCost_SoilTest; set { totalNewAcresCost_SoilTest = value; RaisePropertyChanged("TotalNewAcresCost_SoilTest"); } }
        public string TotalNewAcresCost_FertilityPlan { get => totalNewAcresCost_FertilityPlan; set { totalNewAcresCost_FertilityPlan = value; RaisePropertyChanged("TotalNewAcresCost_FertilityPlan"); } }
        public string TotalAnnualAcresCost_Sampling { get => totalAnnualAcresCost_Sampling; set { totalAnnualAcresCost_Sampling = value; RaisePropertyChanged("TotalAnnualAcresCost_Sampling"); } }
        public string TotalAnnualAcresCost_SoilTest { get => totalAnnualAcresCost_SoilTest; set { totalAnnualAcresCost_SoilTest = value; RaisePropertyChanged("TotalAnnualAcresCost_SoilTest"); } }
        public string TotalAnnualAcresCost_FertPlan { get => totalAnnualAcresCost_FertPlan; set { totalAnnualAcresCost_FertPlan = value; RaisePropertyChanged("TotalAnnualAcresCost_FertPlan"); } }
        public string TotalAnnualAcresCost_TechFee { get => totalAnnualAcresCost_TechFee; set { totalAnnualAcresCost_TechFee = value; RaisePropertyChanged("TotalAnnualAcresCost_TechFee"); } }
        public string TotalNewAcresDiscount_FDC { get => totalNewAcresDiscount_FDC; set { totalNewAcresDiscount_FDC = value; RaisePropertyChanged("TotalNewAcresDiscount_FDC"); } }
        public string TotalNewAcresDiscount_ZoneCreate { get => totalNewAcresDiscount_ZoneCreate; set { totalNewAcresDiscount_ZoneCreate = value; RaisePropertyChanged("TotalNewAcresDiscount_ZoneCreate"); } }
        public string TotalNewAcresDiscount_GT { get => totalNewAcresDiscount_GT; set { totalNewAcresDiscount_GT = value; RaisePropertyChanged("TotalNewAcresDiscount_GT"); } }
        public string TotalNewAcresDiscount_TechFee { get => totalNewAcresDiscount_TechFee; set { totalNewAcresDiscount_TechFee = value; RaisePropertyChanged("TotalNewAcresDiscount_TechFee"); } }
        public string TotalNewAcresDiscount_Sampling { get => totalNewAcresDiscount_Sampling; set { totalNewAcresDiscount_Sampling = value; RaisePropertyChanged("TotalNewAcresDiscount_Sampling"); } }
        public string TotalNewAcresDiscount_SoilTest { get => totalNewAcresDiscount_SoilTest; set { totalNewAcresDiscount_SoilTest = value; RaisePropertyChanged("TotalNewAcresDiscount_SoilTest"); } }
        public string TotalNewAcresDiscount_FertilityPlan { get => totalNewAcresDiscount_FertilityPlan; set { totalNewAcresDiscount_FertilityPlan = value; RaisePropertyChanged("TotalNewAcresDiscount_FertilityPlan"); } }
        public string TotalAnnualAcresDiscount_Sampling { get => totalAnnualAcresDiscount_Sampling; set { totalAnnualAcresDiscount_Sampling = value; RaisePropertyChanged("TotalAnnualAcresDiscount_Sampling"); } }
        public string TotalAnnualAcresDiscount_SoilTest { get => totalAnnualAcresDiscount_SoilTest; set { totalAnnualAcresDiscount_SoilTest = value; RaisePropertyChanged("TotalAnnualAcresDiscount_SoilTest"); } }
        public string TotalAnnualAcresDiscount_FertPlan { get => totalAnnualAcresDiscount_FertPlan; set { totalAnnualAcresDiscount_FertPlan = value; RaisePropertyChanged("TotalAnnualAcresDiscount_FertPlan"); } }
        public string TotalAnnualAcresDiscount_TechFee { get => totalAnnualAcresDiscount_TechFee; set { totalAnnualAcresDiscount_TechFee = value; RaisePropertyChanged("TotalAnnualAcresDiscount_TechFee"); } }
        public string TotalNewAcresDiscountedCost_FDC { get => totalNewAcresDiscountedCost_FDC; set { totalNewAcresDiscountedCost_FDC = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_FDC"); } }
        public string TotalNewAcresDiscountedCost_ZoneCreate { get => totalNewAcresDiscountedCost_ZoneCreate; set { totalNewAcresDiscountedCost_ZoneCreate = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_ZoneCreate"); } }
        public string TotalNewAcresDiscountedCost_GT { get => totalNewAcresDiscountedCost_GT; set { totalNewAcresDiscountedCost_GT = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_GT"); } }
        public string TotalNewAcresDiscountedCost_TechFee { get => totalNewAcresDiscountedCost_TechFee; set { totalNewAcresDiscountedCost_TechFee = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_TechFee"); } }
        public string TotalNewAcresDiscountedCost_Sampling { get => totalNewAcresDiscountedCost_Sampling; set { totalNewAcresDiscountedCost_Sampling = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_Sampling"); } }
        public string TotalNewAcresDiscountedCost_SoilTest { get => totalNewAcresDiscountedCost_SoilTest; set { totalNewAcresDiscountedCost_SoilTest = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_SoilTest"); } }
        public string TotalNewAcresDiscountedCost_FertilityPlan { get => totalNewAcresDiscountedCost_FertilityPlan; set { totalNewAcresDiscountedCost_FertilityPlan = value; RaisePropertyChanged("TotalNewAcresDiscountedCost_FertilityPlan"); } }
        public string TotalAnnualAcresDiscountedCost_Sampling { get => totalAnnualAcresDiscountedCost_Sampling; set { totalAnnualAcresDiscountedCost_Sampling = value; RaisePropertyChanged("TotalAnnualAcresDiscountedCost_Sampling"); } }
        public string TotalAnnualAcresDiscountedCost_SoilTest { get => totalAnnualAcresDiscountedCost_SoilTest; set { totalAnnualAcresDiscountedCost_SoilTest = value; RaisePropertyChanged("TotalAnnualAcresDiscountedCost_SoilTest"); } }
        public string TotalAnnualAcresDiscountedCost_FertPlan { get => totalAnnualAcresDiscountedCost_FertPlan; set { totalAnnualAcresDiscountedCost_FertPlan = value; RaisePropertyChanged("TotalAnnualAcresDiscountedCost_FertPlan"); } }
        public string TotalAnnualAcresDiscountedCost_TechFee { get => totalAnnualAcresDiscountedCost_TechFee; set { totalAnnualAcresDiscountedCost_TechFee = value; RaisePropertyChanged("TotalAnnualAcresDiscountedCost_TechFee"); } }
        /// <summary>
        /// The three grand totals are read directly from the farm's TotalCost, TotalDiscount and
        /// TotalDiscountedCost. This class does not add up the per-line strings.
        /// </summary>
        public string TotalCost { get => totalCost; set { totalCost = value; RaisePropertyChanged("TotalCost"); } }
        public string TotalDiscount { get => totalDiscount; set { totalDiscount = value; RaisePropertyChanged("TotalDiscount"); } }
        public string TotalDiscountedCost { get => totalDiscountedCost; set { totalDiscountedCost = value; RaisePropertyChanged("TotalDiscountedCost"); } }


        /// <summary>
        /// Every backing field starts as "" so bound controls show blank text before SetFarm runs,
        /// and CompareTo on an unpopulated instance compares "" rather than null.
        /// </summary>
        private string farmName = "";
        private string newAcres_FDC = "";
        private string newAcres_ZoneCreate = "";
        private string newAcres_GT = "";
        private string newAcres_TechFee = "";
        private string newAcres_Sampling = "";
        private string newAcres_SoilTest = "";
        private string newAcres_FertilityPlan = "";

        private string annualAcres_Sampling = "";
        private string annualAcres_SoilTest = "";
        private string annualAcres_FertPlan = "";
        private string annualAcres_TechFee = "";

        private string totalSwatMapAcres = "";

        private string totalNewAcres_FDC = "";
        private string totalNewAcres_ZoneCreate = "";
        private string totalNewAcres_GT = "";
        private string totalNewAcres_TechFee = "";
        private string totalNewAcres_Sampling = "";
        private string totalNewAcres_SoilTest = "";
        private string totalNewAcres_FertilityPlan = "";

        private string totalAnnualAcres_Sampling = "";
        private string totalAnnualAcres_SoilTest = "";
        private string totalAnnualAcres_FertPlan = "";
        private string totalAnnualAcres_TechFee = "";

        private string totalNewAcresCost_FDC = "";
        private string totalNewAcresCost_ZoneCreate = "";
        private string totalNewAcresCost_GT = "";
        private string totalNewAcresCost_TechFee = "";
        private string totalNewAcresCost_Sampling = "";
        private string totalNewAcresCost_SoilTest = "";
        private string totalNewAcresCost_FertilityPlan = "";

        private string totalAnnualAcresCost_Sampling = "";
        private string totalAnnualAcresCost_SoilTest = "";
        private string totalAnnualAcresCost_FertPlan = "";
        private string totalAnnualAcresCost_TechFee = "";

        private string totalNewAcresDiscount_FDC = "";
        private string totalNewAcresDiscount_ZoneCreate = "";
        private string totalNewAcresDiscount_GT = "";
        private string totalNewAcresDiscount_TechFee = "";
        private string totalNewAcresDiscount_Sampling = "";
        private string totalNewAcresDiscount_SoilTest = "";
        private string totalNewAcresDiscount_FertilityPlan = "";

        private string totalAnnualAcresDiscount_Sampling = "";
        private string totalAnnualAcresDiscount_SoilTest = "";
        private string totalAnnualAcresDiscount_FertPlan = "";
        private string totalAnnualAcresDiscount_TechFee = "";

        private string totalNewAcresDiscountedCost_FDC = "";
        private string totalNewAcresDiscountedCost_ZoneCreate = "";
        private string totalNewAcresDiscountedCost_GT = "";
        private string totalNewAcresDiscountedCost_TechFee = "";
        private string totalNewAcresDiscountedCost_Sampling = "";
        private string totalNewAcresDiscountedCost_SoilTest = "";
        private string totalNewAcresDiscountedCost_FertilityPlan = "";

        private string totalAnnualAcresDiscountedCost_Sampling = "";
        private string totalAnnualAcresDiscountedCost_SoilTest = "";
        private string totalAnnualAcresDiscountedCost_FertPlan = "";
        private string totalAnnualAcresDiscountedCost_TechFee = "";

        private string volumeDiscount = "";
        private string totalCost = "";
        private string totalDiscount = "";
        private string totalDiscountedCost = "";

        /// <summary>
        /// The list is created once at construction and refilled in place by SetFarm, so a view
        /// bound to this instance keeps receiving list changes. Assigning a new list through the
        /// public setter raises no property notification.
        /// </summary>
        public BindingList<GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel> Fields { get; set; } = new BindingList<GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel>();

        /// <summary>
        /// Leaves all display strings empty and Fields empty; SetFarm must be called before the
        /// view model shows any data.
        /// </summary>
        public GrowerMapsAndSamplingInvoice_Farm_ViewModel()
        {
        }

        /// <summary>
        /// Populates the view model from one invoice farm. Calling it again overwrites every
        /// display string and replaces the field list, so one instance can be reused for another
        /// farm.
        /// </summary>
        public void SetFarm(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CompanyInvoiceData_Farm farm)
        {
            // The references are stored before any display property is set, so they are already in
            // place when the first change notification fires.
            this.App = app;
            // clientDeviceUser is dereferenced here. A null user throws after App has been
            // assigned, but before any other state changes.
            this.contact = clientDeviceUser.Contact;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;

            // The name is copied as is. If farm.FarmName is null, the "" default is replaced by
            // null, and CompareTo then depends on it.
            this.FarmName = farm.FarmName;
            // In "$0.00" the "$" is a literal character and exactly two decimals are always shown.
            // For example, 12 becomes "$12.00", 3.456 becomes "$3.46" and -5 becomes "-$5.00". The
            // decimal separator follows the current culture.
            this.NewAcres_FDC = farm.NewAcres_FDC_Price.ToString("$0.00");
            this.NewAcres_ZoneCreate = farm.NewAcres_ZoneCreate_Price.ToString("$0.00");
            this.NewAcres_GT = farm.NewAcres_GT_Price.ToString("$0.00");
            this.NewAcres_TechFee = farm.NewAcres_TechFee_Price.ToString("$0.00");
            this.NewAcres_Sampling = farm.NewAcres_Sampling_Price.ToString("$0.00");
            this.NewAcres_SoilTest = farm.NewAcres_SoilTest_Price.ToString("$0.00");
            this.NewAcres_FertilityPlan = farm.NewAcres_FertilityPlan_Price.ToString("$0.00");
            this.AnnualAcres_Sampling = farm.AnnualAcres_Sampling_Price.ToString("$0.00");
            this.AnnualAcres_SoilTest = farm.AnnualAcres_SoilTest_Price.ToString("$0.00");
            this.AnnualAcres_FertPlan = farm.AnnualAcres_FertPlan_Price.ToString("$0.00");
            this.AnnualAcres_TechFee = farm.AnnualAcres_TechFee_Price.ToString("$0.00");
            // "0.##" shows at most two decimals and drops trailing zeros. For example, 160 becomes
            // "160", 80.5 becomes "80.5" and 12.346 becomes "12.35".
            this.TotalSwatMapAcres = farm.TotalSwatMapAcres.ToString("0.##");
            this.TotalNewAcres_FDC = farm.TotalNewAcres_FDC.ToString("0.##");
            this.TotalNewAcres_ZoneCreate = farm.TotalNewAcres_ZoneCreate.ToString("0.##");
            this.TotalNewAcres_GT = farm.TotalNewAcres_GT.ToString("0.##");
            this.TotalNewAcres_TechFee = farm.TotalNewAcres_TechFee.ToString("0.##");
            this.TotalNewAcres_Sampling = farm.TotalNewAcres_Sampling.ToString("0.##");
            this.TotalNewAcres_SoilTest = farm.TotalNewAcres_SoilTest.ToString("0.##");
            this.TotalNewAcres_FertilityPlan = farm.TotalNewAcres_FertilityPlan.ToString("0.##");
            this.TotalAnnualAcres_Sampling = farm.TotalAnnualAcres_Sampling.ToString("0.##");
            this.TotalAnnualAcres_SoilTest = farm.TotalAnnualAcres_SoilTest.ToString("0.##");
            this.TotalAnnualAcres_FertPlan = farm.TotalAnnualAcres_FertPlan.ToString("0.##");
            this.TotalAnnualAcres_TechFee = farm.TotalAnnualAcres_TechFee.ToString("0.##");
            // Per-line new-acre costs use the same "$0.00" money format as the prices above, so
            // the view can place price, acreage and cost side by side in matching formats.
            this.TotalNewAcresCost_FDC = farm.TotalNewAcresCost_FDC.ToString("$0.00");
            this.TotalNewAcresCost_ZoneCreate = farm.TotalNewAcresCost_ZoneCreate.ToString("$0.00");
            this.TotalNewAcresCost_GT = farm.TotalNewAcresCost_GT.ToString("$0.00");
            this.TotalNewAcresCost_TechFee = farm.TotalNewAcresCost_TechFee.ToString("$0.00");
            this.TotalNewAcresCost_Sampling = farm.TotalNewAcresCost_Sampling.ToString("$0.00");
            this.TotalNewAcresCost_SoilTest = farm.TotalNewAcresCost_SoilTest.ToString("$0.00");
            this.TotalNewAcresCost_FertilityPlan = farm.TotalNewAcresCost_FertilityPlan.ToString("$0.00");
            this.TotalAnnualAcresCost_Sampling = farm.TotalAnnualAcresCost_Sampling.ToString("$0.00");
            this.TotalAnnualAcresCost_SoilTest = farm.TotalAnnualAcresCost_SoilTest.ToString("$0.00");
            this.TotalAnnualAcresCost_FertPlan = farm.TotalAnnualAcresCost_FertPlan.ToString("$0.00");
            this.TotalAnnualAcresCost_TechFee = farm.TotalAnnualAcresCost_TechFee.ToString("$0.00");
            // Discount amounts are formatted as money, not as a percentage. The rate itself
            // appears only in VolumeDiscount.
            this.TotalNewAcresDiscount_FDC = farm.TotalNewAcresDiscount_FDC.ToString("$0.00");
            this.TotalNewAcresDiscount_ZoneCreate = farm.TotalNewAcresDiscount_ZoneCreate.ToString("$0.00");
            this.TotalNewAcresDiscount_GT = farm.TotalNewAcresDiscount_GT.ToString("$0.00");
            this.TotalNewAcresDiscount_TechFee = farm.TotalNewAcresDiscount_TechFee.ToString("$0.00");
            this.TotalNewAcresDiscount_Sampling = farm.TotalNewAcresDiscount_Sampling.ToString("$0.00");
            this.TotalNewAcresDiscount_SoilTest = farm.TotalNewAcresDiscount_SoilTest.ToString("$0.00");
            this.TotalNewAcresDiscount_FertilityPlan = farm.TotalNewAcresDiscount_FertilityPlan.ToString("$0.00");
            this.TotalAnnualAcresDiscount_Sampling = farm.TotalAnnualAcresDiscount_Sampling.ToString("$0.00");
            this.TotalAnnualAcresDiscount_SoilTest = farm.TotalAnnualAcresDiscount_SoilTest.ToString("$0.00");
            this.TotalAnnualAcresDiscount_FertPlan = farm.TotalAnnualAcresDiscount_FertPlan.ToString("$0.00");
            this.TotalAnnualAcresDiscount_TechFee = farm.TotalAnnualAcresDiscount_TechFee.ToString("$0.00");
            // Discounted costs are taken from the farm as computed values. Nothing here subtracts
            // TotalNewAcresDiscount_* from TotalNewAcresCost_*, so the shown figures are only as
            // consistent as the source data.
            this.TotalNewAcresDiscountedCost_FDC = farm.TotalNewAcresDiscountedCost_FDC.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_ZoneCreate = farm.TotalNewAcresDiscountedCost_ZoneCreate.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_GT = farm.TotalNewAcresDiscountedCost_GT.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_TechFee = farm.TotalNewAcresDiscountedCost_TechFee.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_Sampling = farm.TotalNewAcresDiscountedCost_Sampling.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_SoilTest = farm.TotalNewAcresDiscountedCost_SoilTest.ToString("$0.00");
            this.TotalNewAcresDiscountedCost_FertilityPlan = farm.TotalNewAcresDiscountedCost_FertilityPlan.ToString("$0.00");
            this.TotalAnnualAcresDiscountedCost_Sampling = farm.TotalAnnualAcresDiscountedCost_Sampling.ToString("$0.00");
            this.TotalAnnualAcresDiscountedCost_SoilTest = farm.TotalAnnualAcresDiscountedCost_SoilTest.ToString("$0.00");
            this.TotalAnnualAcresDiscountedCost_FertPlan = farm.TotalAnnualAcresDiscountedCost_FertPlan.ToString("$0.00");
            this.TotalAnnualAcresDiscountedCost_TechFee = farm.TotalAnnualAcresDiscountedCost_TechFee.ToString("$0.00");
            // The "%" is added after formatting, so the stored number is shown unscaled: 7.5
            // becomes "7.5%". A "%" inside the format string would multiply the value by 100 and
            // give "750%".
            this.VolumeDiscount = farm.VolumeDiscount.ToString("0.##") + "%";
            // The grand totals go through the same "$0.00" format, so a total of 1234.5 appears as
            // "$1234.50", with no group separator.
            this.TotalCost = farm.TotalCost.ToString("$0.00");
            this.TotalDiscount = farm.TotalDiscount.ToString("$0.00");
            this.TotalDiscountedCost = farm.TotalDiscountedCost.ToString("$0.00");

            // The list is cleared first so that a repeated SetFarm replaces the earlier farm's
            // fields instead of appending to them.
            ViewModelBase_Manager.ClearBindingList(Fields);
            // Fields keeps the order of farm.Fields. An empty source leaves Fields empty after the
            // clear.
            foreach (CompanyInvoiceData_Farm_Field c_field in farm.Fields)
            {
                // A new child view model is created for each source field, so no field view model
                // is shared between farms or between calls.
                GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel field = new GrowerMapsAndSamplingInvoice_Farm_Field_ViewModel();
                // SetField runs before Add, so each field view model is already populated when it
                // appears in the bound list. The same app and user given to this farm are passed
                // down to it.
                field.SetField(app, clientDeviceUser, c_field);
                Fields.Add(field);
            }
        }

        /// <summary>
        /// Adds no subscriptions of its own and only defers to the base class; UnsubscribeEvents
        /// below mirrors it.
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
        /// <summary>
        /// Releases only what the base class releases. The field view models in Fields are left as
        /// they are.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Orders farms by comparing FarmName strings with string.CompareTo, which is
        /// culture-sensitive. other is dereferenced, so it must be non-null. An unpopulated
        /// instance, named "", sorts ahead of any named farm.
        /// </summary>
        public int CompareTo(GrowerMapsAndSamplingInvoice_Farm_ViewModel other)
        {
            return this.FarmName.CompareTo(other.FarmName);
        }
    }
}
