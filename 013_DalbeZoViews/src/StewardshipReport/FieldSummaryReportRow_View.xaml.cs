/*
 * Holds one report row for a field: its name, crop text, acreage text and planting id, plus its
 * nitrogen and phosphate stewardship levels. Assigning either level stores it, turns it into four
 * mark columns in which the matching level reads "X" and the rest are empty, and then raises
 * change notification for the level property. The mark columns have private setters and raise no
 * notification of their own, so a view sees them as they stand when it reads the row.
 * FieldSummaryReport_ViewModel.Update sets both levels in the object initializer, before the row
 * is added to its collection.
 */
using System;
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    public partial class FieldSummaryReportRow_View : UserControl
    {
        public FieldSummaryReportRow_View()
        {
            InitializeComponent();
        }
    }

    public class FieldSummaryReportRow_ViewModel : ViewModelBase
    {
        private string _field = string.Empty;
        /// <summary>
        /// Field is the only descriptive property that raises change notification when it is set.
        /// </summary>
        public string Field
        {
            get { return _field; }
            set
            {
                _field = value;
                RaisePropertyChanged("Field");
            }
        }

        /// <summary>
        /// Crop and Acres are plain auto-properties without notification; Update fills them once,
        /// as preformatted text, when the row is created.
        /// </summary>
        public string Crop { get; set; }
        public string Acres { get; set; }

        /// <summary>
        /// At most one of the four nitrogen columns holds "X" at a time, so each table column can
        /// bind to a single string; only SetNitrogenQualification writes them.
        /// </summary>
        public string NitrogenNotQualified { get; private set; }
        public string NitrogenBasic { get; private set; }
        public string NitrogenIntermediate { get; private set; }
        public string NitrogenAdvanced { get; private set; }

        public string PhosphateNotQualified { get; private set; }
        public string PhosphateBasic { get; private set; }
        public string PhosphateIntermediate { get; private set; }
        public string PhosphateAdvanced { get; private set; }

        public Guid CropPlantingId { get; set; }

        private CropRecordsPCL.Models.StewardshipQualification _nitrogenQualification;
        public CropRecordsPCL.Models.StewardshipQualification NitrogenQualification
        {
            get { return _nitrogenQualification; }
            // The marks are recomputed before the notification is raised, so anything reacting to
            // NitrogenQualification already finds the matching column set.
            set
            {
                _nitrogenQualification = value;
                SetNitrogenQualification(value);
                RaisePropertyChanged("NitrogenQualification");
            }
        }

        private CropRecordsPCL.Models.StewardshipQualification _phosphateQualification;
        public CropRecordsPCL.Models.StewardshipQualification PhosphateQualification
        {
            get { return _phosphateQualification; }
            set
            {
                _phosphateQualification = value;
                SetPhosphateQualification(value);
                RaisePropertyChanged("PhosphateQualification");
            }
        }

        /// <summary>
        /// Clears or sets all four nitrogen marks in every branch, so no mark from an earlier level
        /// survives; Intermediate, for example, gives NitrogenIntermediate "X" and the other three
        /// empty strings. A direct call changes the marks without changing the stored
        /// NitrogenQualification.
        /// </summary>
        public void SetNitrogenQualification(CropRecordsPCL.Models.StewardshipQualification qualification)
        {
            switch (qualification)
            {
                case CropRecordsPCL.Models.StewardshipQualification.NotQualified:
                    NitrogenNotQualified = "X";
                    NitrogenBasic = string.Empty;
                    NitrogenIntermediate = string.Empty;
                    NitrogenAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Basic:
                    NitrogenNotQualified = string.Empty;
                    NitrogenBasic = "X";
                    NitrogenIntermediate = string.Empty;
                    NitrogenAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Intermediate:
                    NitrogenNotQualified = string.Empty;
                    NitrogenBasic = string.Empty;
                    NitrogenIntermediate = "X";
                    NitrogenAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Advanced:
                    NitrogenNotQualified = string.Empty;
                    NitrogenBasic = string.Empty;
                    NitrogenIntermediate = string.Empty;
                    NitrogenAdvanced = "X";
                    break;
                // Any value outside the four named levels, such as an undefined integer cast to
                // the enum, leaves all four nitrogen columns empty.
                default:
                    NitrogenNotQualified = string.Empty;
                    NitrogenBasic = string.Empty;
                    NitrogenIntermediate = string.Empty;
                    NitrogenAdvanced = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the nitrogen method, applied to the four phosphate columns.
        /// </summary>
        public void SetPhosphateQualification(CropRecordsPCL.Models.StewardshipQualification qualification)
        {
            switch (qualification)
            {
                case CropRecordsPCL.Models.StewardshipQualification.NotQualified:
                    PhosphateNotQualified = "X";
                    PhosphateBasic = string.Empty;
                    PhosphateIntermediate = string.Empty;
                    PhosphateAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Basic:
                    PhosphateNotQualified = string.Empty;
                    PhosphateBasic = "X";
                    PhosphateIntermediate = string.Empty;
                    PhosphateAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Intermediate:
                    PhosphateNotQualified = string.Empty;
                    PhosphateBasic = string.Empty;
                    PhosphateIntermediate = "X";
                    PhosphateAdvanced = string.Empty;
                    break;

                case CropRecordsPCL.Models.StewardshipQualification.Advanced:
                    PhosphateNotQualified = string.Empty;
                    PhosphateBasic = string.Empty;
                    PhosphateIntermediate = string.Empty;
                    PhosphateAdvanced = "X";
                    break;
                // An unnamed level blanks every phosphate column, matching the totals, which count
                // such rows under no level.
                default:
                    PhosphateNotQualified = string.Empty;
                    PhosphateBasic = string.Empty;
                    PhosphateIntermediate = string.Empty;
                    PhosphateAdvanced = string.Empty;
                    break;
            }
        }
    }
}
