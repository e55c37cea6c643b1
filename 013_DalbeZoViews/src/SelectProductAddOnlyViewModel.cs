/*
 * Represents one selectable rate-unit entry in a product editor's unit list. The parent creates
 * the entry, GetRateDetailList stores its unit text, and pressing the command writes that text
 * into the parent's RateUnit and hides the parent's unit list. RateUnitDetail has a private setter
 * that raises no change notification, so a later change is not announced by this property.
 */
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class SelectProductAddOnlyViewModel : ViewModelBase
    {
        public string RateUnitDetail { get; private set; }

        #region Constructor
        private AddSprayToMultipleFields_EditProduct_ViewModel parentViewModel;
        public SelectProductAddOnlyViewModel(AddSprayToMultipleFields_EditProduct_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;

        }
        #endregion

        #region Get Rate Unit Detail
        public void GetRateDetailList(string rateunitdetail)
        {
            RateUnitDetail = rateunitdetail;
        }

        #endregion

        #region RateUnitButton

        private ICommand rateUnitButtonPressed;
        public ICommand RateUnitButtonPressed
        {
            get { return this.rateUnitButtonPressed = this.rateUnitButtonPressed ?? new DelegateCommand(this.RateUnitDetailPressed); }
        }

        public void RateUnitDetailPressed()
        {
            this.parentViewModel.RateUnit = RateUnitDetail;
            this.parentViewModel.RateUnitListVisible = false;
        }
        #endregion
    }
}
