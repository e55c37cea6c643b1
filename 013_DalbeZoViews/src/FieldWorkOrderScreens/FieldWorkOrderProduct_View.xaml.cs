/*
 * Shows one product line of a field work order as read-only text. SetFieldWorkOrderProduct copies
 * the product record into string properties, and each of those properties raises a change
 * notification so the bound XAML updates. The rate and the total quantity are each built by
 * joining a number and its unit with a space. Refresh reloads the record and runs the same copy
 * again, so SetFieldWorkOrderProduct has to run first to supply App, the user and the record. The
 * delete command removes the record only after the user confirms.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsWPF;
using DalbeZo;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderProduct_View.xaml
    /// </summary>
    public partial class FieldWorkOrderProduct_View : UserControl
    {
        public FieldWorkOrderProduct_View()
        {
            InitializeComponent();
        }
    }


    /// <summary>
    /// Holds the record being shown, its id and the display strings. Until SetFieldWorkOrderProduct
    /// runs, the record is null and ID returns Guid.Empty.
    /// </summary>
    public class FieldWorkOrderProduct_View_ViewModel : ViewModelBase
    {
        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;

        public FieldWorkOrderProduct FieldWorkOrderProduct { get; set; }
        /// <summary>
        /// ID reads this field, so it is Guid.Empty until the record is set.
        /// </summary>
        public Guid FieldWorkOrderProductID = Guid.Empty;
        public override Guid ID
        {
            get { return this.FieldWorkOrderProductID; }
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                this.isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private string productName = "";
        public string ProductName
        {
            get { return productName; }
            set
            {
                this.productName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        private string rate = "";
        public string Rate
        {
            get { return rate; }
            set
            {
                this.rate = value;
                RaisePropertyChanged("Rate");
            }
        }

        private string totalQuantity = "";
        public string TotalQuantity
        {
            get { return totalQuantity; }
            set
            {
                this.totalQuantity = value;
                RaisePropertyChanged("TotalQuantity");
            }
        }

        private string notes = "";
        public string Notes
        {
            get { return notes; }
            set
            {
                this.notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        private string hoursRainfast = "";
        public string HoursRainfast
        {
            get { return hoursRainfast; }
            set
            {
                this.hoursRainfast = value;
                RaisePropertyChanged("HoursRainfast");
            }
        }

        private string herbicideGroup = "";
        public string HerbicideGroup
        {
            get { return herbicideGroup; }
            set
            {
                this.herbicideGroup = value;
                RaisePropertyChanged("HerbicideGroup");
            }
        }

        public FieldWorkOrderProduct_View_ViewModel()
        {
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// dbinfo comes from the product record itself, not from the caller. App, clientDeviceUser
        /// and the record are kept so that Refresh can call this method again with the same
        /// arguments.
        /// </summary>
        public void SetFieldWorkOrderProduct(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderProduct fieldWorkOrderProduct)
        {
            this.App = app;
            this.dbinfo = fieldWorkOrderProduct.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            this.FieldWorkOrderProduct = fieldWorkOrderProduct;
            this.FieldWorkOrderProductID = fieldWorkOrderProduct.FieldWorkOrderProductID;
            this.ProductName = fieldWorkOrderProduct.HerbicideName;
            // The number is formatted with the current culture and then followed by the unit text.
            // For example, a rate of 1.5 with the unit text "L/ac" shows as "1.5 L/ac".
            this.Rate = fieldWorkOrderProduct.Rate.ToString() + " " + fieldWorkOrderProduct.RateType;
            // Built the same way as Rate. A total of 200 with the unit "L" shows as "200 L".
            this.TotalQuantity = fieldWorkOrderProduct.TotalQuantityOfProduct.ToString() + " " + fieldWorkOrderProduct.TotalQuantityUnit;
            this.Notes = fieldWorkOrderProduct.Notes;
            this.HoursRainfast = fieldWorkOrderProduct.HoursRainFast;
            this.HerbicideGroup = fieldWorkOrderProduct.HerbicideGroup;
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        private ICommand editProductCommand;
        public ICommand EditProductCommand
        {
            // Created on the first read and cached, so every later read returns the same command
            // instance.
            get { return editProductCommand ?? (editProductCommand = new DelegateCommand(EditProductAction)); }
        }
        private void EditProductAction()
        {

        }

        private ICommand deleteProductCommand;
        public ICommand DeleteProductCommand
        {
            get { return deleteProductCommand ?? (deleteProductCommand = new DelegateCommand(DeleteProductAction)); }
        }
        private void DeleteProductAction()
        {
            // Delete runs only when the user clicks Yes. Clicking No or closing the box leaves the
            // record unchanged.
            if (MessageBox.Show("Are you sure you want to delete this product?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.FieldWorkOrderProduct.Delete();
            }
        }

        public override void Refresh()
        {
            // Reload runs before the copy so the display shows the stored values rather than stale
            // ones. This needs FieldWorkOrderProduct to be set, or it throws a
            // NullReferenceException.
            this.FieldWorkOrderProduct.Reload();
            SetFieldWorkOrderProduct(this.App, this.clientDeviceUser, this.FieldWorkOrderProduct);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {

        }
    }
}
