/*
 * Edits one percentage cell of a land-form modification table, picked out by category, land-form
 * type ID and zone. SetData stores the keys and the owning objects and reads the starting value.
 * Later writes through Percentage go back into the table and are saved on the owning LandFormMod.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyLandForms
{
    public class CompanyLandFormsSectionRowCategoryItemViewModel : ViewModelBase
    {
        private string category = "";
        private string landFormTypeID = "";
        private short zone;
        private LandFormMod landFormMod;
        private CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable;



        public CompanyLandFormsSectionRowCategoryItemViewModel() : base()
        {
        }


        private short percentage;

        public short Percentage
        {
            get => percentage;
            // SetData must run first, because this setter reads the table and mod it stores. The
            // table is written and the mod saved only when the new value differs from the table's
            // current value, so entering the same number again writes nothing.
            set
            {
                percentage = value;
                this.OnPropertyChanged(nameof(Percentage));

                if (this.landFormModificationTable.GetPercentage(category, landFormTypeID, zone) != this.percentage)
                {
                    landFormModificationTable.SetPercentage(category, landFormTypeID, zone, percentage);
                    this.landFormMod.LandFormModificationTable = this.landFormModificationTable;
                    this.landFormMod.Save();

                }
            }
        }

        public void SetData(LandFormMod landFormMod, CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable, string category, LandFormType landFormType, short zone)
        {
            this.category = category;
            this.landFormTypeID = landFormType.Id;
            this.zone = zone;
            this.landFormMod = landFormMod;
            this.landFormModificationTable = landFormModificationTable;
            // The field is assigned directly rather than through Percentage, so loading raises no
            // notice and saves nothing.
            this.percentage = landFormModificationTable.GetPercentage(category, landFormType.Id, zone);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
