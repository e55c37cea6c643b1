/*
 * Holds the heading row for a land-form grid: one category caption and a list of zone column
 * labels. SetData replaces both, raises a change notice for the caption and rebuilds the zone
 * list.
 */
using CropRecordsWPF;
using System.ComponentModel;

namespace DalbeZo.Views.UserView.CompanyLandForms
{
    public class CompanyLandFormsHeadingCategoryViewModel : ViewModelBase
    {
        //I use this to get a list of zones for the data grid
        public string CategoryHeading { get; set; }
        public BindingList<string> ZoneHeadings { get; set; }

        public CompanyLandFormsHeadingCategoryViewModel() : base()
        {
            this.CategoryHeading = "";
            this.ZoneHeadings = new BindingList<string>();
        }

        public void SetData(string categoryHeading, int numberOfZones)
        {
            this.CategoryHeading = categoryHeading;
            this.OnPropertyChanged(nameof(CategoryHeading));

            ViewModelBase_Manager.ClearBindingList(ZoneHeadings);
            // Zones are numbered from 1, so a numberOfZones of 3 gives "1", "2", "3"; a zero or
            // negative count leaves the list empty.
            for (short zone = 1; zone <= numberOfZones; ++zone)
            {
                this.ZoneHeadings.Add(zone.ToString());
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
