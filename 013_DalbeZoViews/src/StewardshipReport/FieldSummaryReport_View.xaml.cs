/*
 * Builds the farm-level field summary: Initalize fills the header (farm name, capitalized area
 * unit, logo image), and Update turns a list of crop plantings into row view models and per-level
 * acreage totals for nitrogen and phosphate. Update runs in a fixed order. It zeroes the running
 * double totals, then adds one row per planting while adding that planting's exact acres to one
 * nitrogen and one phosphate bucket. It then formats the totals as rounded whole numbers and
 * finally replaces the row collection. The running totals are private state shared by ResetTotals,
 * UpdateTotals and SetTotals; the bound string properties keep the last formatted result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    public partial class FieldSummaryReport_View : UserControl
    {
        public FieldSummaryReport_View()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class FieldSummaryReport_ViewModel : ViewModelBase
    {
        private string _welsaRexLogoSource;
        private string _farmName;
        private int _selectedYear;

        /// <summary>
        /// Display text of each per-level total, written only by SetTotals as whole numbers.
        /// </summary>
        private string _nitrogenNotQualifiedAcres;
        private string _nitrogenBasicAcres;
        private string _nitrogenIntermediateAcres;
        private string _nitrogenAdvancedAcres;

        private string _phosphateNotQualifiedAcres;
        private string _phosphateBasicAcres;
        private string _phosphateIntermediateAcres;
        private string _phosphateAdvancedAcres;

        private string _farmAreaUnits;

        /// <summary>
        /// Starts as an empty collection, so a binding made before the first Update finds no rows
        /// rather than null.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<FieldSummaryReportRow_ViewModel> _fieldSummaryRows = new();

        /// <summary>
        /// Running sums kept as double so fractional field areas add up before any rounding;
        /// ResetTotals zeroes them at the start of each Update.
        /// </summary>
        private double _nitrogenNotQualifiedAcresTotal;
        private double _nitrogenBasicAcresTotal;
        private double _nitrogenIntermediateAcresTotal;
        private double _nitrogenAdvancedAcresTotal;

        private double _phosphateNotQualifiedAcresTotal;
        private double _phosphateBasicAcresTotal;
        private double _phosphateIntermediateAcresTotal;
        private double _phosphateAdvancedAcresTotal;

        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        public int SelectedYear
        {
            get { return _selectedYear; }
            set
            {
                _selectedYear = value;
                RaisePropertyChanged("SelectedYear");
            }
        }

        public string NitrogenNotQualifiedAcres
        {
            get { return _nitrogenNotQualifiedAcres; }
            set
            {
                _nitrogenNotQualifiedAcres = value;
                RaisePropertyChanged("NitrogenNotQualifiedAcres");
            }
        }

        public string NitrogenBasicAcres
        {
            get { return _nitrogenBasicAcres; }
            set
            {
                _nitrogenBasicAcres = value;
                RaisePropertyChanged("NitrogenBasicAcres");
            }
        }

        public string NitrogenIntermediateAcres
        {
            get { return _nitrogenIntermediateAcres; }
            set
            {
                _nitrogenIntermediateAcres = value;
                RaisePropertyChanged("NitrogenIntermediateAcres");
            }
        }

        public string NitrogenAdvancedAcres
        {
            get { return _nitrogenAdvancedAcres; }
            set
            {
                _nitrogenAdvancedAcres = value;
                RaisePropertyChanged("NitrogenAdvancedAcres");
            }
        }

        public string PhosphateNotQualifiedAcres
        {
            get { return _phosphateNotQualifiedAcres; }
            set
            {
                _phosphateNotQualifiedAcres = value;
                RaisePropertyChanged("PhosphateNotQualifiedAcres");
            }
        }

        public string PhosphateBasicAcres
        {
            get { return _phosphateBasicAcres; }
            set
            {
                _phosphateBasicAcres = value;
                RaisePropertyChanged("PhosphateBasicAcres");
            }
        }

        public string PhosphateIntermediateAcres
        {
            get { return _phosphateIntermediateAcres; }
            set
            {
                _phosphateIntermediateAcres = value;
                RaisePropertyChanged("PhosphateIntermediateAcres");
            }
        }

        public string PhosphateAdvancedAcres
        {
            get { return _phosphateAdvancedAcres; }
            set
            {
                _phosphateAdvancedAcres = value;
                RaisePropertyChanged("PhosphateAdvancedAcres");
            }
        }

        /// <summary>
        /// The stored value is the capitalized form of what was assigned, so the getter may return
        /// text that differs from the input in its first character.
        /// </summary>
        public string FarmAreaUnits
        {
            get { return _farmAreaUnits; }
            set
            {
                _farmAreaUnits = CropRecordsPCL.Helper.String_Helper.CapitalizeFirstCharacter(value);
                RaisePropertyChanged("FarmAreaUnits");
            }
        }

        /// <summary>
        /// Update replaces this collection as a whole instead of editing it, and the notification
        /// makes the view pick up the new instance.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FieldSummaryReportRow_ViewModel> FieldSummaryRows
        {
            get { return _fieldSummaryRows; }
            set
            {
                _fieldSummaryRows = value;
                RaisePropertyChanged("FieldSummaryRows");
            }
        }

        public string WelsaRexLogoSource
        {
            get => _welsaRexLogoSource;
            set
            {
                _welsaRexLogoSource = value;
                RaisePropertyChanged("WelsaRexLogoSource");
            }
        }

        public override Type WPFViewType()
        {
            return typeof(FieldSummaryReport_View);
        }

        public FieldSummaryReport_ViewModel()
        {

        }

        /// <summary>
        /// Touches only the header properties, not the rows or totals, so it does not depend on
        /// Update having run. A null farm fails on the first member access.
        /// </summary>
        public void Initalize(CropRecordsPCL.Models.IFarm farm)
        {
            FarmName = farm.FarmName;
            FarmAreaUnits = farm.AcresUnit;
            // A WPF pack URI naming an image resource compiled into a referenced assembly.
            WelsaRexLogoSource = @"pack://application:,,,/JalmeDor;component/Resources/JalmeDorLogo2021_128x128.png";
         }

        /// <summary>
        /// Each call rebuilds everything from the given list. An empty list yields no rows and
        /// every total "0", while a null list fails at the foreach. Passing the same plantings
        /// twice counts their acres twice.
        /// </summary>
        public void Update(List<CropRecordsPCL.Models.StewardshipCropPlanting> cropPlantingsAndQualifications, bool useCropGroup)
        {
            // Zeroing comes first, so a second Update does not add its acres on top of the
            // previous call's totals.
            ResetTotals();

            // With the invariant culture a row's acres always use a period as the decimal
            // separator, so 12.7 shows as "12.7" whatever the user's locale.
            var systemCulture = System.Globalization.CultureInfo.InvariantCulture;
            List<FieldSummaryReportRow_ViewModel> rows = new List<FieldSummaryReportRow_ViewModel>();
            foreach (CropRecordsPCL.Models.StewardshipCropPlanting res in cropPlantingsAndQualifications)
            {
                // Assigning the two levels here fills the row's mark columns at creation.
                // useCropGroup picks the crop-group text over the crop text.
                rows.Add(new FieldSummaryReportRow_ViewModel()
                {
                    Field = res.FieldName,
                    Acres = res.Acres.ToString(systemCulture),
                    Crop = useCropGroup? res.DistinctCropGroups : res.DistinctCrops,
                    CropPlantingId = res.CropPlantingId,
                    NitrogenQualification = res.NitrogenQualification,
                    PhosphateQualification = res.PhosphateQualification
                });

                // The exact area is added, so 12.7 and 3.6 give a total of 16.3, shown as 16.
                UpdateTotals(res.NitrogenQualification, res.PhosphateQualification, res.Acres);
            }

            // Formatting once after the loop sets each total string, and raises its notification,
            // a single time per Update.
            SetTotals();

            // Building the collection from the finished list gives the view one property change
            // instead of one collection change per row.
            FieldSummaryRows = new System.Collections.ObjectModel.ObservableCollection<FieldSummaryReportRow_ViewModel>(rows);
        }

        /// <summary>
        /// Each planting's acres land in exactly one nitrogen bucket and one phosphate bucket. A
        /// 12.7-acre planting with Basic nitrogen and Advanced phosphate adds 12.7 to both
        /// _nitrogenBasicAcresTotal and _phosphateAdvancedAcresTotal. A level outside the four
        /// cases adds to no bucket, so a nutrient's four totals then sum to less than the listed
        /// acres.
        /// </summary>
        private void UpdateTotals(CropRecordsPCL.Models.StewardshipQualification nitrogenQualification, CropRecordsPCL.Models.StewardshipQualification phosphateQualification, double acres)
        {
            switch (nitrogenQualification)
            {
                case CropRecordsPCL.Models.StewardshipQualification.NotQualified:
                    _nitrogenNotQualifiedAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Basic:
                    _nitrogenBasicAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Intermediate:
                    _nitrogenIntermediateAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Advanced:
                    _nitrogenAdvancedAcresTotal += acres;
                    break;
            }

            switch (phosphateQualification)
            {
                case CropRecordsPCL.Models.StewardshipQualification.NotQualified:
                    _phosphateNotQualifiedAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Basic:
                    _phosphateBasicAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Intermediate:
                    _phosphateIntermediateAcresTotal += acres;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Advanced:
                    _phosphateAdvancedAcresTotal += acres;
                    break;
            }
        }

        /// <summary>
        /// Turns the running totals, rounded to whole numbers, into the strings the view binds to;
        /// each setter raises its own change notification.
        /// </summary>
        private void SetTotals()
        {
            // Convert.ToInt32 on a double rounds to the nearest integer with ties to even, so 16.5
            // shows as "16" and 17.5 as "18"; a total beyond the int range throws
            // OverflowException.
            NitrogenNotQualifiedAcres = Convert.ToInt32(_nitrogenNotQualifiedAcresTotal).ToString();
            NitrogenBasicAcres = Convert.ToInt32(_nitrogenBasicAcresTotal).ToString();
            NitrogenIntermediateAcres = Convert.ToInt32(_nitrogenIntermediateAcresTotal).ToString();
            NitrogenAdvancedAcres = Convert.ToInt32(_nitrogenAdvancedAcresTotal).ToString();

            PhosphateNotQualifiedAcres = Convert.ToInt32(_phosphateNotQualifiedAcresTotal).ToString();
            PhosphateBasicAcres = Convert.ToInt32(_phosphateBasicAcresTotal).ToString();
            PhosphateIntermediateAcres = Convert.ToInt32(_phosphateIntermediateAcresTotal).ToString();
            PhosphateAdvancedAcres = Convert.ToInt32(_phosphateAdvancedAcresTotal).ToString();
        }

        /// <summary>
        /// Only the double sums are cleared here; the display strings keep their old text until
        /// SetTotals rewrites them later in the same Update.
        /// </summary>
        private void ResetTotals()
        {
            _nitrogenNotQualifiedAcresTotal = 0;
            _nitrogenBasicAcresTotal = 0;
            _nitrogenIntermediateAcresTotal = 0;
            _nitrogenAdvancedAcresTotal = 0;

            _phosphateNotQualifiedAcresTotal = 0;
            _phosphateBasicAcresTotal = 0;
            _phosphateIntermediateAcresTotal = 0;
            _phosphateAdvancedAcresTotal = 0;
        }
    }
}
