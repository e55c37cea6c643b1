using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.CropReportWPF
{
    /// <summary>
    /// Interaction logic for CropReport_View_FieldEditorPopup.xaml
    /// </summary>
    public partial class CropReport_View_FieldEditorPopup : UserControl
    {
        /// <summary>
        /// Lets the view set which element the popup is positioned against.
        /// </summary>
        public UIElement PlacementTarget
        {
            get { return (UIElement)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        public static readonly DependencyProperty PlacementTargetProperty =
          DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(CropReport_View_FieldEditorPopup));

        public CropReport_View_FieldEditorPopup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Holds the editable texts for one crop report field and the read-only crop-per-year rows
    /// shown beside them.
    /// </summary>
    public class CropReport_View_FieldEditorPopup_ViewModel : ViewModelBase
    {
        public BindingList<CropRow> Crops { get; set; } = new BindingList<CropRow>();
        public override Type WPFViewType()
        {
            return typeof(CropReport_View_FieldEditorPopup);
        }

        public class CropRow
        {
            public CropRow(string year, string crop)
            {
                Year = year;
                Crop = crop;
            }

            public string Year { get; set; }
            public string Crop { get; set; }
        }

        private CropRecordsApp app;
        private Field field;
        private CropReport_ViewModel cropReportViewModel;
        /// <summary>
        /// Loads the popup for one field; null texts are kept as null.
        /// </summary>
        public void SetApp(CropRecordsApp app, Field field, string notes, string restrictions, string annuals, string winterAnnuals, CropReport_ViewModel cropReportViewModel)
        {
            this.app = app;
            this.field = field;
            this.cropReportViewModel = cropReportViewModel;

            // A lone carriage return not followed by a line feed becomes "\r\n", so "a\rb" shows
            // as two lines in the text box; existing "\r\n" pairs are left as they are.
            if (notes != null)
            {
                notes = System.Text.RegularExpressions.Regex.Replace(notes, @"(\r)(?!(\n))", "\r\n", System.Text.RegularExpressions.RegexOptions.None);
            }
            Notes = notes;
            if (restrictions != null)
            {
                restrictions = System.Text.RegularExpressions.Regex.Replace(restrictions, @"(\r)(?!(\n))", "\r\n", System.Text.RegularExpressions.RegexOptions.None);
            }
            Restrictions = restrictions;
            if (annuals != null)
            {
                annuals = System.Text.RegularExpressions.Regex.Replace(annuals, @"(\r)(?!(\n))", "\r\n", System.Text.RegularExpressions.RegexOptions.None);
            }
            Annuals = annuals;
            if (winterAnnuals != null)
            {
                winterAnnuals = System.Text.RegularExpressions.Regex.Replace(winterAnnuals, @"(\r)(?!(\n))", "\r\n", System.Text.RegularExpressions.RegexOptions.None);
            }
            WinterAnnuals = winterAnnuals;
        }

        /// <summary>
        /// Only the app reference is dropped; the field and parent view model stay referenced.
        /// </summary>
        public override void Dispose()
        {
            app = null;

            base.Dispose();
        }

        private string notes;
        public string Notes
        {
            get => notes;
            set
            {
                notes = value;
                RaisePropertyChanged(nameof(Notes));
            }
        }
        private string restrictions;
        public string Restrictions
        {
            get => restrictions;
            set
            {
                restrictions = value;
                RaisePropertyChanged(nameof(Restrictions));
            }
        }
        private string annuals;
        public string Annuals
        {
            get => annuals;
            set
            {
                annuals = value;
                RaisePropertyChanged(nameof(Annuals));
            }
        }

        private string winterAnnuals;
        public string WinterAnnuals
        {
            get => winterAnnuals;
            set
            {
                winterAnnuals = value;
                RaisePropertyChanged(nameof(WinterAnnuals));
            }
        }
    }
}
