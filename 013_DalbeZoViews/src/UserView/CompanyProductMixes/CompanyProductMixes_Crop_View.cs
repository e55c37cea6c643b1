/*
 * Two view models for showing product mixes grouped by crop. Each crop view model holds a list of
 * product-mix row view models. AddProductMix wraps a ProductMix record in a row and keeps the list
 * sorted by description. UpdateMixes and UpdateMixes2 take change events and find the row by
 * ProductMixID; an update reloads the row, a destroy removes it. A row must get SetProductMix
 * before Refresh, because Refresh reloads the stored record. Dispose clears the row list before
 * base disposal.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using CropRecordsWPF.Helper;


namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public class CompanyProductMixes_View_Crop_ProductMix_ViewModel : ViewModelBase, IComparable<CompanyProductMixes_View_Crop_ProductMix_ViewModel>
    {
        private Guid productMixID = Guid.Empty;

        /// <summary>
        /// Kept so Refresh can reload the same record; it stays null until SetProductMix is called.
        /// </summary>
        private ProductMix productMix;

        public Guid ProductMixID
        {
            get { return productMixID; }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; OnPropertyChanged("Description"); }
        }

        private string products;
        public string Products
        {
            get { return products; }
            set { products = value; OnPropertyChanged("Products"); }
        }

        public CompanyProductMixes_View_Crop_ProductMix_ViewModel()
        {
        }

        public override void Refresh()
        {
            // Reload refreshes the stored record, then SetProductMix copies its values again, so
            // Description and Products raise change notifications.
            productMix.Reload();
            SetProductMix(productMix);
        }

        public void SetProductMix(ProductMix productMix)
        {
            this.productMix = productMix;

            this.Description = productMix.Description;
            // Written to the field because ProductMixID has only a getter, so no change
            // notification is raised for it.
            this.productMixID = productMix.ProductMixID;

            // The summary text comes from ProductMix_Manager.ProductsString for this mix.
            this.Products = ProductMix_Manager.ProductsString(productMix);
        }

        public int CompareTo(CompanyProductMixes_View_Crop_ProductMix_ViewModel other)
        {
            // Rows are ordered by Description, using the culture-sensitive comparison of
            // string.CompareTo.
            return this.Description.CompareTo(other.Description);
        }
    }

    public class CompanyProductMixes_View_Crop_ViewModel : ViewModelBase, IComparable<CompanyProductMixes_View_Crop_ViewModel>
    {
        private Guid cropID = Guid.Empty;

        public Guid CropID
        {
            get { return cropID; }
        }

        private string cropName = "";
        public string CropName
        {
            get { return cropName; }
            set { cropName = value; OnPropertyChanged("CropName"); }
        }

        private Crop crop;

        /// <summary>
        /// A BindingList raises ListChanged on add and remove, so bound UI follows the rows.
        /// </summary>
        public BindingList<CompanyProductMixes_View_Crop_ProductMix_ViewModel?> ProductMixViewModels { get; set; }

        public CompanyProductMixes_View_Crop_ViewModel()
        {
            ProductMixViewModels = new BindingList<CompanyProductMixes_View_Crop_ProductMix_ViewModel?>();
        }

        /// <summary>
        /// The ID is stored in the field because CropID has only a getter; only CropName notifies.
        /// </summary>
        public void SetCrop(Crop crop)
        {
            this.crop = crop;
            this.CropName = crop.CropName;
            this.cropID = crop.CropID;
        }


        public void AddProductMix(ProductMix productMix)
        {
            CompanyProductMixes_View_Crop_ProductMix_ViewModel vm = new CompanyProductMixes_View_Crop_ProductMix_ViewModel();
            vm.SetProductMix(productMix);

            this.ProductMixViewModels.Add(vm);

            // The list is sorted again after each add, ordered by the row's CompareTo on
            // Description, so a new mix does not stay at the end.
            BindingListHelper.Sort(this.ProductMixViewModels);
        }

        public void UpdateMixes(ProductMix_EventArgs args)
        {
            // Events for mixes that are not in this crop's list are ignored.
            if (ProductMixViewModels.Any(t => t.ProductMixID == args.ProductMixID))
            {
                var pmvm = ProductMixViewModels.First(t => t.ProductMixID == args.ProductMixID);

                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    // The description may have changed, so the row is reloaded and the list sorted
                    // again.
                    pmvm.Refresh();
                    BindingListHelper.Sort(this.ProductMixViewModels);
                }

                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                {
                    // Only Update and Destroy verbs act; any other verb leaves the row as it is.
                    ProductMixViewModels.Remove(pmvm);
                }
            }
        }
        /// <summary>
        /// Product-level events only reload the matching row, which rebuilds its Products text; the
        /// list is not sorted again.
        /// </summary>
        public void UpdateMixes2(CropRecordsClientDB.ProductMixProduct_EventArgs args)
        {
            if (ProductMixViewModels.Any(t => t.ProductMixID == args.ProductMixID))
            {
                var pmvm = ProductMixViewModels.First(t => t.ProductMixID == args.ProductMixID);

                pmvm.Refresh();
            }
        }

        public int CompareTo(CompanyProductMixes_View_Crop_ViewModel other)
        {
            // Crops sort by CropName, in culture-sensitive order.
            return this.CropName.CompareTo(other.CropName);
        }

        public override void Dispose()
        {
            // The rows are cleared through ViewModelBase_Manager before the base view model is
            // disposed.
            ViewModelBase_Manager.ClearBindingList<CompanyProductMixes_View_Crop_ProductMix_ViewModel>(this.ProductMixViewModels);
            
            base.Dispose();
        }
    }

}
