/*
 * Configuration for one numbered report row. It holds the nutrients placed in that row and a row
 * width that is set from outside and checked against a maximum fixed at construction. WidthCaption
 * and ExceedsMax are computed from RowWidth, so the RowWidth setter raises all three
 * notifications. Any change to the nutrient list is passed on as a property change named
 * SoilTestNutrientsListChanged.
 */
using System.ComponentModel;
using CropRecordsWPF;
namespace DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF
{
    public class SoilTestsReportRowConfiguration : ViewModelBase
    {
        private int _maxSize;
        private int _rowWidth;

        private int MaxWidth
        {
            get { return _maxSize; }
        }

        public SoilTestsReportRowConfiguration(int itemIndex, int maxSize, int fieldAreaSize, int indentSize)
        {
            Index = itemIndex;
            // itemIndex is zero-based, so index 0 gives "Report Row 1".
            Caption = $"Report Row {itemIndex + 1}";
            _maxSize = maxSize;

            SoilTestNutrients = new BindingList<SoilTestNutrient>();

            SoilTestNutrients.ListChanged += SoilTestNutrientsListChanged;
        }

        public int Index { get; set; }

        public string Caption { get; set; }

        public string WidthCaption
        {
            // With a width of 120 and a maximum of 100, this reads "(Row Width: 120 / 100)" and
            // ExceedsMax is true. A width equal to the maximum is not exceeding.
            get { return $"(Row Width: {RowWidth} / {MaxWidth})"; }
        }

        public bool ExceedsMax
        {
            get { return RowWidth > MaxWidth; }
        }

        public int RowWidth
        {
            get { return _rowWidth; }
            set
            {
                // Skips the three notifications when the width is unchanged.
                if (RowWidth != value)
                {
                    _rowWidth = value;
                    RaisePropertyChanged("RowWidth");
                    RaisePropertyChanged("WidthCaption");
                    RaisePropertyChanged("ExceedsMax");
                }
            }
        }

        public BindingList<SoilTestNutrient> SoilTestNutrients { get; set; }

        private void SoilTestNutrientsListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Listeners watch this name to react to nutrients being added, removed or changed.
            RaisePropertyChanged("SoilTestNutrientsListChanged");
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SoilTestNutrients);

            base.Dispose();
        }

        public override string ToString()
        {
            // Returns the caption, so any list or text that shows this object by default displays
            // "Report Row n".
            return Caption;
        }
    }
}
