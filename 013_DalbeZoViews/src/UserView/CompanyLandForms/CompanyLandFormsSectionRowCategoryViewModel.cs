/*
 * Builds one row of land-form percentages for a category and a land-form type. SetData clears the
 * row, then creates one item view model per zone, and all of them share the same LandFormMod and
 * modification table.
 */
using CropRecordsWPF;
using System.ComponentModel;

namespace DalbeZo.Views.UserView.CompanyLandForms
{
    public class CompanyLandFormsSectionRowCategoryViewModel : ViewModelBase
    {
        //This is so the UI doesn't need to know the category string constants.
        private string category = "";

        public string Category
        {
            get => category;
            set
            {
                category = value;
                this.OnPropertyChanged(nameof(Category));

            }
        }

        public BindingList<CompanyLandFormsSectionRowCategoryItemViewModel> Percentages { get; set; }

        public CompanyLandFormsSectionRowCategoryViewModel() : base()
        {
            this.Percentages = new BindingList<CompanyLandFormsSectionRowCategoryItemViewModel>();
        }

        public void SetData(string category, CropRecordsClientDB.LandFormMod landFormMod, CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable, CropRecordsClientDB.LandFormType landFormType)
        {
            // The field is set directly, so no Category change notice is raised here.
            this.category = category;

            ViewModelBase_Manager.ClearBindingList(Percentages);

            // The loop is fixed at ten zones, whatever the table holds, so each row gets exactly
            // ten cells.
            for (short zone = 1; zone <= 10; ++zone)
            {
                var cd = new CompanyLandFormsSectionRowCategoryItemViewModel();
                cd.SetData(landFormMod, landFormModificationTable, category, landFormType, zone);
                Percentages.Add(cd);
            }
        }

        public override void Dispose()
        {
            // Empties the cell list before the base class runs its own disposal.
            ViewModelBase_Manager.ClearBindingList(Percentages);
            base.Dispose();
        }

    }
}
