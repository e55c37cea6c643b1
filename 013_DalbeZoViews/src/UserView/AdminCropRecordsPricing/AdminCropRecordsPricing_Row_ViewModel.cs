/*
 * Wraps one CropRecordsPrice record as an editable row, and each of the three bound text
 * properties writes straight back to the record when set. SetCropRecordsPrice must run first,
 * because every setter reloads the wrapped record, compares it with the new value and saves only
 * when they differ.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminCropRecordsPricing
{
    public class AdminCropRecordsPricing_Row_ViewModel : ViewModelBase, IComparable<AdminCropRecordsPricing_Row_ViewModel>
    {
        /// <summary>
        /// Copied from the record in SetCropRecordsPrice and exposed through the base ID member.
        /// </summary>
        private Guid cropRecordsPriceID = Guid.Empty;
        public override Guid ID => cropRecordsPriceID;
        private ClientDeviceUser clientDeviceUser;
        private string description = "";
        private string price = "";
        private string priceUnit = "";
        private CropRecordsPrice cropRecordsPrice;

        public AdminCropRecordsPricing_Row_ViewModel()
        {
            HeaderText = "";
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                RaisePropertyChanged(nameof(Description));

                // Reloading first makes the comparison run against the stored value, so setting an
                // unchanged description does not cause a save.
                cropRecordsPrice.Reload();
                if (cropRecordsPrice.Description != description)
                {
                    cropRecordsPrice.Description = description;
                    cropRecordsPrice.Save();
                }
            }
        }

        public string Price
        {
            get { return price; }
            set
            {
                price = value;
                RaisePropertyChanged(nameof(Price));

                // Text that does not parse as a double stays on screen but is never written:
                // "12.5" saves 12.5, while "abc" saves nothing.
                double priceAsDouble = 0;
                if (double.TryParse(price, out priceAsDouble))
                {
                    cropRecordsPrice.Reload();
                    if (cropRecordsPrice.Price != priceAsDouble)
                    {
                        cropRecordsPrice.Price = priceAsDouble;
                        cropRecordsPrice.Save();
                    }
                }
            }
        }

        public string PriceUnit
        {
            get { return priceUnit; }
            set
            {
                priceUnit = value; RaisePropertyChanged(nameof(PriceUnit));

                cropRecordsPrice.Reload();
                if (cropRecordsPrice.PriceUnit != priceUnit)
                {
                    cropRecordsPrice.PriceUnit = priceUnit;
                    cropRecordsPrice.Save();
                }
            }
        }

        /// <summary>
        /// Assigns the backing fields directly rather than through the setters, so loading a record
        /// raises change notifications but does not reload or save it.
        /// </summary>
        public void SetCropRecordsPrice(
            CropRecordsApp app ,
            ClientDeviceUser clientDeviceUser, 
            CropRecordsPrice cropRecordsPrice)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.cropRecordsPrice = cropRecordsPrice;

            this.cropRecordsPriceID = cropRecordsPrice.CropRecordsPriceID;
            this.description = cropRecordsPrice.Description;
            this.RaisePropertyChanged(nameof(Description));

            // Shown with two decimals, so 3 becomes "3.00".
            this.price = cropRecordsPrice.Price.ToString("0.00");
            this.RaisePropertyChanged(nameof(Price));

            this.priceUnit = cropRecordsPrice.PriceUnit;
            this.RaisePropertyChanged(nameof(PriceUnit));
        }


        public override Type WPFViewType()
        {
            return typeof(AdminCropRecordsPricing_Row_View);
        }

        #region Commands

        public System.Windows.Input.ICommand DeletePriceCommand
        {
            get
            {
                // Asks for confirmation first, and answering No leaves the record untouched.
                return new DelegateCommand(new System.Action(() =>
                {
                    var result = System.Windows.MessageBox.Show(
                        "Are you sure you want to delete this price?",
                        "Confirm Delete!", System.Windows.MessageBoxButton.YesNo);
                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        // Only the record is deleted here; the list view model drops the row when
                        // it handles a Destroy event carrying this price's ID.
                        cropRecordsPrice.Delete();
                    }
                }));
            }
        }
        #endregion



        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Orders rows by Description using culture-aware string comparison.
        /// </summary>
        public int CompareTo(AdminCropRecordsPricing_Row_ViewModel other)
        {
            return this.Description.CompareTo(other.Description);
        }
    }
}
