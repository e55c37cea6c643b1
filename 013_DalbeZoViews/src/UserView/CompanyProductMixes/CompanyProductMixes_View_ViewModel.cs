/*
 * Lists a company's product mixes grouped under one entry per crop. It shows only crops whose
 * country matches the selected Country, and an empty country counts as Canada. SetApp must run
 * first to supply the app, the company and the database info; it then loads the list, and changing
 * Country reloads it. A popup collects a crop and a description for a new mix, saves the mix and
 * opens the editor, either as a tab through the injected navigator or as a separate window. Once
 * subscribed, the product mix and product event handlers keep the crop groups current without a
 * full reload.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    [SRDITransient]
    public class CompanyProductMixes_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the mix editor as a tab; it is used only when TabbedView is set.
        /// </summary>
        private readonly EditProductMix_View_TabNavigator _editProductMixViewTabNavigator;

        /// <summary>
        /// Names the control that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(CompanyProductMixes_View);
        }

        /// <summary>
        /// Database info taken from the company in SetApp; LoadData, GetCrops and the commands read
        /// records through it.
        /// </summary>
        private DBInfo dbinfo;
        /// <summary>
        /// One sorted entry per crop, each holding that crop's mixes.
        /// </summary>
        public BindingList<CompanyProductMixes_View_Crop_ViewModel> CropViewModels { get; set; }

        private Company company;

        private string companyname = "";
        public string CompanyName
        {
            get { return companyname; }
            set
            {
                companyname = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Defaults to Canada, the same value that empty company and crop countries fall back to;
        /// the setter reloads everything, so it needs SetApp done first.
        /// </summary>
        private string country = "Canada";
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                RaisePropertyChanged("Country");
                LoadData();
            }
        }

        public CompanyProductMixes_View_ViewModel(EditProductMix_View_TabNavigator editProductMixViewTabNavigator)
        {
            this._editProductMixViewTabNavigator = editProductMixViewTabNavigator;

            CropViewModels = new BindingList<CompanyProductMixes_View_Crop_ViewModel>();
            CropsToSelect = new BindingList<CompanyProductMixes_View_CropToSelect_ViewModel>();
        }

        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;

            this.company = company;
            CompanyName = company.CompanyName;
            // Writes the field rather than the property, because the Country setter would call
            // LoadData before dbinfo is set; the single LoadData at the end covers it.
            country = company.Country != "" ? company.Country : "Canada";
            RaisePropertyChanged("Country");

            dbinfo = company.DBInfo;

            HeaderText = string.Format("Product Mixes - {0}", company.CompanyName);

            LoadData();
        }

        public void LoadData()
        {
            // Clears and rebuilds from scratch, so a later call, such as after a Country change,
            // replaces the list.
            ViewModelBase_Manager.ClearBindingList(CropViewModels);

            List<ProductMix> productMixes = Company_Manager.CompanyProductMixes(company);

            List<CompanyProductMixes_View_Crop_ViewModel> crops = new List<CompanyProductMixes_View_Crop_ViewModel>();

            foreach (ProductMix productMix in productMixes)
            {
                // Mixes whose crop record is missing are skipped.
                Crop crop = new Crop(dbinfo, productMix.CropID);
                if (crop.ExistsInDatabase)
                {
                    // With Country "Canada", a crop whose country is "" is shown, and a crop with
                    // any other country is not.
                    if ((crop.Country != "" ? crop.Country : "Canada") == Country)
                    {
                        CompanyProductMixes_View_Crop_ViewModel cpm = null;
                        // Mixes are grouped by CropID: the first mix of a crop creates its entry
                        // and later ones join it, so two mixes on one crop give one entry holding
                        // two mixes.
                        if (crops.Any(t => t.CropID == crop.CropID) == false)
                        {
                            cpm = new CompanyProductMixes_View_Crop_ViewModel();
                            cpm.SetCrop(crop);
                            crops.Add(cpm);
                        }
                        else
                        {
                            cpm = crops.First(t => t.CropID == crop.CropID);
                        }

                        if (cpm != null)
                            cpm.AddProductMix(productMix);
                    }
                }
            }

            // The plain list is sorted, using the crop view model's own ordering, before any entry
            // is added to CropViewModels.
            crops.Sort();

            foreach (CompanyProductMixes_View_Crop_ViewModel crop in crops)
            {
                CropViewModels.Add(crop);
            }

            // Refreshes the popup's crop choices for the same Country.
            GetCrops();
        }

        #region AddNewProductMix Popup Control

        public BindingList<CompanyProductMixes_View_CropToSelect_ViewModel> CropsToSelect { get; set; }

        /// <summary>
        /// Offers every crop that Common.Crops returns for the current Country, not only crops that
        /// already have mixes.
        /// </summary>
        private void GetCrops()
        {
            ViewModelBase_Manager.ClearBindingList(CropsToSelect);
            List<Crop> crops = Common.Crops(dbinfo, Country);
            foreach (Crop crop in crops)
            {
                CropsToSelect.Add(new CompanyProductMixes_View_CropToSelect_ViewModel(crop));
            }
        }

        private bool showAddProductMixPopup = false;
        public bool ShowAddProductMixPopup
        {
            get { return showAddProductMixPopup; }
            set
            {
                showAddProductMixPopup = value;
                RaisePropertyChanged("ShowAddProductMixPopup");
            }
        }

        private RelayCommand<ViewModelBaseWPF> chooseCropCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseCropCommand
        {
            get
            {
                return chooseCropCommand
                    ?? (chooseCropCommand = new RelayCommand<ViewModelBaseWPF>(ChooseCropAction));
            }
        }
        private async Task ChooseCropAction(ViewModelBaseWPF? vm)
        {
            if (vm != null)
            {
                if (vm is CompanyProductMixes_View_CropToSelect_ViewModel)
                {
                    CompanyProductMixes_View_CropToSelect_ViewModel crop = (CompanyProductMixes_View_CropToSelect_ViewModel)vm;
                    // Records the chosen crop for the save step and shows its name in the popup.
                    AddNewCropID = crop.CropID;
                    CropToSelectCropName = crop.CropName;
                    RefreshSaveProductMixButtonEnabled();
                }
            }
        }

        /// <summary>
        /// Crop for the next new mix; Guid.Empty means none has been chosen yet, which keeps Save
        /// disabled.
        /// </summary>
        private Guid AddNewCropID = Guid.Empty;

        private string cropToSelectCropName = "";
        public string CropToSelectCropName
        {
            get { return cropToSelectCropName; }
            set
            {
                cropToSelectCropName = value;
                RaisePropertyChanged("CropToSelectCropName");
            }
        }

        private string addNewMixDescription = "";
        public string AddNewMixDescription
        {
            get { return addNewMixDescription; }
            set
            {
                addNewMixDescription = value;
                RaisePropertyChanged("AddNewMixDescription");
                RefreshSaveProductMixButtonEnabled();
            }
        }

        private bool saveNewProductMixButtonEnabled = false;
        public bool SaveNewProductMixButtonEnabled
        {
            get { return saveNewProductMixButtonEnabled; }
            set
            {
                saveNewProductMixButtonEnabled = value;
                RaisePropertyChanged("SaveNewProductMixButtonEnabled");
            }
        }
        private void RefreshSaveProductMixButtonEnabled()
        {
            // Save is enabled only when both a crop and a non-empty description are set; a
            // description of only spaces still counts as non-empty.
            SaveNewProductMixButtonEnabled =
                AddNewCropID == Guid.Empty ||
                addNewMixDescription == "" ?
                false : true;
        }

        private ICommand addProductMixCommand;
        public ICommand AddProductMixCommand
        {
            get
            {
                return addProductMixCommand
                    ?? (addProductMixCommand = new DelegateCommand(AddProductMixAction));
            }
        }
        public void AddProductMixAction()
        {

            // Clearing the description also disables Save; the crop picked last time stays
            // selected.
            AddNewMixDescription = "";
            ShowAddProductMixPopup = true;
        }

        private ICommand closeNewProductMixPopupCommand;
        public ICommand CloseNewProductMixPopupCommand
        {
            get
            {
                return closeNewProductMixPopupCommand
                    ?? (closeNewProductMixPopupCommand = new DelegateCommand(CloseNewProductMixPopupAction));
            }
        }
        public void CloseNewProductMixPopupAction()
        {
            ShowAddProductMixPopup = false;
        }

        private ICommand saveNewProductMixCommand;
        public ICommand SaveNewProductMixCommand
        {
            get
            {
                return saveNewProductMixCommand
                    ?? (saveNewProductMixCommand = new DelegateCommand(SaveNewProductMixAction));
            }
        }
        public void SaveNewProductMixAction()
        {


            // Closes the popup first, then saves the new mix under this company and the chosen
            // crop and opens it for editing.
            ShowAddProductMixPopup = false;


            ProductMix productMix = new ProductMix(dbinfo);

            productMix.CompanyID = company.CompanyID;
            productMix.CropID = AddNewCropID;
            productMix.Description = addNewMixDescription;
            productMix.Save();
            EditProductMix(productMix);
        }

        #endregion

        #region Edit Product Mix

        private RelayCommand<CompanyProductMixes_View_Crop_ProductMix_ViewModel> editProductMixCommand;
        public RelayCommand<CompanyProductMixes_View_Crop_ProductMix_ViewModel> EditProductMixCommand
        {
            get
            {
                return editProductMixCommand
                    ?? (editProductMixCommand = new RelayCommand<CompanyProductMixes_View_Crop_ProductMix_ViewModel>(EditProductMixAction));
            }
        }
        public async Task EditProductMixAction(CompanyProductMixes_View_Crop_ProductMix_ViewModel vm)
        {
            // Loads the mix fresh by the row's ID rather than reusing the row's data.
            ProductMix productMix = new ProductMix(dbinfo, vm.ProductMixID);
            EditProductMix(productMix);
        }

        private void EditProductMix(ProductMix productMix)
        {
            // Inside a tabbed host the editor opens as a tab; otherwise it gets its own resizable
            // 800 by 600 window with a newly set up editor view model.
            if (TabbedView != null)
            {
                _editProductMixViewTabNavigator.Display_EditProductMix_View(TabbedView, App, productMix);
            }
            else
            {
                CompanyProductMixes_EditProductMix_ViewModel vm = new CompanyProductMixes_EditProductMix_ViewModel();
                vm.SetProductMix(App, productMix);
                App.DisplayWPFWindow(null, "Edit Product Mix", ResizeMode.CanResizeWithGrip, new CompanyProductMixes_EditProductMix_View(), vm, 800, 600);
            }
        }

        #endregion

        #region Events/Disposing

        public override void SubscribeEvents()
        {
            // The flag check stops the handlers from being added twice, and WeakEventManager holds
            // them weakly so the event source does not keep this view model alive.
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, ProductMix_EventArgs>.AddHandler(App.crNotificationSource, "ProductMix_Event", On_ProductMix_Event);
                WeakEventManager<CREventSource, ProductMixProduct_EventArgs>.AddHandler(App.crNotificationSource, "ProductMixProduct_Event", On_ProductMixProduct_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents and removes the handlers only when they were added.
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, ProductMix_EventArgs>.RemoveHandler(App.crNotificationSource, "ProductMix_Event", On_ProductMix_Event);
                WeakEventManager<CREventSource, ProductMixProduct_EventArgs>.RemoveHandler(App.crNotificationSource, "ProductMixProduct_Event", On_ProductMixProduct_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_ProductMix_Event(Object Source, ProductMix_EventArgs args)
        {
            // Events for other companies are ignored.
            if (args.CompanyID == company.CompanyID)
            {
                // A created mix is added to its crop's entry; when the crop is new, an entry is
                // created and the entry list is re-sorted.
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    ProductMix productMix = new ProductMix(dbinfo, args.ProductMixID);

                    // If the mix is not in the database, nothing is added.
                    if (productMix.ExistsInDatabase)
                    {
                        Crop crop = productMix.Crop;
                        CompanyProductMixes_View_Crop_ViewModel cropViewModel = null;
                        if (CropViewModels.Any(t => t.CropID == crop.CropID))
                        {
                            cropViewModel = CropViewModels.First(t => t.CropID == crop.CropID);
                        }
                        else
                        {
                            cropViewModel = new CompanyProductMixes_View_Crop_ViewModel();
                            cropViewModel.SetCrop(crop);
                            CropViewModels.Add(cropViewModel);
                            CropRecordsWPF.Helper.BindingListHelper.Sort<CompanyProductMixes_View_Crop_ViewModel>(CropViewModels);
                        }

                        if (cropViewModel != null)
                        {
                            cropViewModel.AddProductMix(productMix);
                        }
                    }

                    return;
                }

                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Update and Destroy look the crop up by args.CropID and hand the event to
                    // that entry; crops without an entry are ignored.
                    if (CropViewModels.Any(t => t.CropID == args.CropID))
                    {
                        CompanyProductMixes_View_Crop_ViewModel cropViewModel = CropViewModels.First(t => t.CropID == args.CropID);
                        cropViewModel.UpdateMixes(args);
                    }
                    return;
                }

                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    if (CropViewModels.Any(t => t.CropID == args.CropID))
                    {
                        CompanyProductMixes_View_Crop_ViewModel cropViewModel = CropViewModels.First(t => t.CropID == args.CropID);
                        cropViewModel.UpdateMixes(args);

                        // After a destroy, a crop left with no mixes is removed from the list.
                        if (cropViewModel.ProductMixViewModels.Count == 0)
                        {
                            CropViewModels.Remove(cropViewModel);
                        }
                    }
                }
            }
        }

        public void On_ProductMixProduct_Event(Object Source, ProductMixProduct_EventArgs args)
        {
            if (args.CompanyID == company.CompanyID)
            {
                // The mix is loaded so its CropID can pick which crop entry gets the product
                // change.
                ProductMix productMix = new ProductMix(dbinfo, args.ProductMixID);

                if (CropViewModels.Any(t => t.CropID == productMix.CropID))
                {
                    CompanyProductMixes_View_Crop_ViewModel cropViewModel = CropViewModels.First(t => t.CropID == productMix.CropID);
                    cropViewModel.UpdateMixes2(args);
                }
            }
        }

        public override void Dispose()
        {
            // Empties both lists before base disposal.
            ViewModelBase_Manager.ClearBindingList(CropViewModels);
            ViewModelBase_Manager.ClearBindingList(CropsToSelect);
            base.Dispose();
        }

        #endregion
    }
}
