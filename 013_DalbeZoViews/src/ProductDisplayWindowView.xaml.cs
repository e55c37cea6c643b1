using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views;

/// <summary>
/// Interaction logic for ProductDisplayWindowView.xaml
/// </summary>
public partial class ProductDisplayWindowView : UserControl
{
    public ProductDisplayWindowView()
    {
        InitializeComponent();
    }
}

/// <summary>
/// Searchable herbicide list for the farm's country. SprayList is the list that is shown;
/// SprayList2 holds the full unfiltered set for searching.
/// </summary>
public class ProductDisplayWindowViewModel : ViewModelBase
{
    public CropRecordsApp app;
    // NEW === Pointer with page data to return output to
    public AddSprayToMultipleFields_EditProduct_ViewModel previousViewmodel;
    private BindingList<ProductDisplayWindowOnlyViewModel> SprayList2 { get; set; }

    // MODIFIED === For items that can be adding
    public BindingList<ProductDisplayWindowOnlyViewModel> SprayList
    {
        get { return sprayList; }
        set {
            sprayList = value;
            OnPropertyChanged("SprayList");
        }
    }

    // NEW === Permits the Window to be visible
    private bool sprayDetailListVisible;
    // NEW === REDIRECT to define search terms
    private string searchFilter;
    private ICommand cancelButtonPressed;
    private BindingList<ProductDisplayWindowOnlyViewModel> sprayList;

    public ProductDisplayWindowViewModel()
    {
        SprayList = new BindingList<ProductDisplayWindowOnlyViewModel>();
        SprayList2 = new BindingList<ProductDisplayWindowOnlyViewModel>();

        // NEW 
        searchFilter = @"";

    }

    // 2. REDIRECT for View setter and getter
    public void SetProductDisplayWindowApp(CropRecordsApp App, AddSprayToMultipleFields_EditProduct_ViewModel previousViewmodel)
    {
        app = App;
        // Herbicides - by default are populated and ready to be shown
        GetProductInfo(App);
        // The list is filled before previousViewmodel is set; nothing in the fill uses it.
        SprayDetailListVisible = true;

        //Providing previous view data
        this.previousViewmodel = previousViewmodel;

    }

    // 3. === Permits the Window to be visible
    public bool SprayDetailListVisible
    {
        get { return sprayDetailListVisible; }
        set {
            sprayDetailListVisible = value;
            OnPropertyChanged("SprayDetailListVisible");
        }
    }

    //NEW === populated the SprayList with Herbicide type and not CropPlantingFertilizer
    public void GetProductInfo(CropRecordsApp _App)
    {
        // RESET === 
        while (SprayList.Count > 0)
        {
            var detail = SprayList[0];
            SprayList.RemoveAt(0);
            detail.Dispose();
        }

        // Clears out the result copy
        while (SprayList2.Count > 0)
        {
            var detail = SprayList2[0];
            SprayList2.RemoveAt(0);
            detail.Dispose();
        }

        var localDB = _App.NavigationState.dbinfo;

        //Kept for further updating in future based on crop
        var cropPlantingID = _App.NavigationState.CropPlantingID;
        var cropPlanting = new CropPlanting(localDB, cropPlantingID);

        // NEW === Getting the farm country
        var farm = _App.NavigationState.Farm;
        // An empty country on the farm falls back to "Canada". A null country is not caught and
        // reaches Common.Herbicides as null.
        string country = "Canada";
        country = farm.Country;
        if (country == "")
        {
            country = "Canada";
            // Default setting is Canada unless Farm Info page 1 is updated.
        }
        //NEW Added list Loop Herbicides
        foreach (var herbicide in Common.Herbicides(localDB, country))
        {
            // Herbicides with an empty name are skipped because they would show as blank buttons.
            if (herbicide.Name != "")
            {
                var detailOnlyViewModel = new ProductDisplayWindowOnlyViewModel(this);
                detailOnlyViewModel.SetProductName(herbicide);
                // The same row object goes into both lists, so filtering never creates new rows.
                SprayList.Add(detailOnlyViewModel);
                SprayList2.Add(detailOnlyViewModel);
            }
        }

    }

    // 5.
    public string SearchFilter
    {
        get { return searchFilter; }
        set {
            searchFilter = value;
            // Filters before the change notification, so the list is already rebuilt when the box
            // updates.
            SearchHerbicideList(searchFilter);
            OnPropertyChanged("SearchFilter");

        }
    }


    // 6.
    public void SearchHerbicideList(string searchFilter1)
    {
        // sorter

        var SamplingDetailList1 = new BindingList<ProductDisplayWindowOnlyViewModel>();

        // 1. === Clears out the returning results
        while (SamplingDetailList1.Count > 0)
        {
            var detail = SamplingDetailList1[0];
            SamplingDetailList1.RemoveAt(0);
            detail.Dispose();
        }

        // 2. === makes the SprayList and the SprayList2 relationship to mirror each other
        while (SprayList.Count > 0)
        {
            var detail = SprayList[0];
            SprayList.RemoveAt(0);
            detail.Dispose();
        }

        while (SprayList2.Count > 0)
        {
            var detail = SprayList2[0];
            SprayList2.RemoveAt(0);
            detail.Dispose();
        }
        // 3. Repopulates the presorted herbicide list
        GetProductInfo(app);

        // 4. === Filters SprayList2 by name into the returned list
        // Provides the lower case and uper case mix.
        if (searchFilter1 != "")
        {
            // Not null Searching logic
            IEnumerable<ProductDisplayWindowOnlyViewModel> filterOnlyServiceToFindFilteredSpray =
            SprayList2.Where(spray => spray.HerbicideName.ToLower().Contains(searchFilter1.ToLower()));
            // Uses a command structure and includes only the filtered results

            foreach (var result in filterOnlyServiceToFindFilteredSpray)
            {
                // Copies to the Sampling list 
                SamplingDetailList1.Add(result);
            }
            // Write back to its member result
            SprayList = SamplingDetailList1;

        }
        else
        {
            // Copies the list into a new BindingList, so later changes to SprayList2 do not affect
            // what is shown.
            SprayList = new BindingList<ProductDisplayWindowOnlyViewModel>(SprayList2.ToList());
        }
    }

    // 7. === Raising events between views
    public delegate void ViewRaiseRateDescriptionWindowEvent(CropRecordsApp app, CropRecordsClientDB.Herbicide herbicide, ProductDisplayWindowViewModel productDisplayWindowViewModel);
    public event ViewRaiseRateDescriptionWindowEvent onViewRaiseRateDescriptionWindowEvent;

    public void RaiseRateDescriptionWindow(CropRecordsApp app, Herbicide herbicide, ProductDisplayWindowViewModel productDisplayWindowViewModel)
    {
        if (onViewRaiseRateDescriptionWindowEvent != null)
        {
            onViewRaiseRateDescriptionWindowEvent(app, herbicide, productDisplayWindowViewModel);
        }
    }

    //8. === Back event for the moddal pattern
    public event ViewModelBackEvent onBackEvent;
    public void RaiseBackEvent()
    {
        if (onBackEvent != null)
        {
            onBackEvent();
        }
    }

    // 9. === Passes the selected product back to the previous screen.
    public void DataforSelectedProduct(Herbicide sprayproduct)
    {
        // Reached only when the herbicide has no rates, so no rate is sent back.
        previousViewmodel.SetHerbicide(sprayproduct);
        RaiseBackEvent();
    }

    public void DataforSelectedProduct2(Herbicide sprayproduct, HerbicideRate herbicideRate)
    {
        previousViewmodel.SetHerbicide2(sprayproduct, herbicideRate);
    }

    /// <summary>
    /// Used when the rate list is cancelled; the chosen product is still kept, with its rate
    /// cleared.
    /// </summary>
    public void DataforSelectedProductCancel(Herbicide sprayproduct)
    {
        previousViewmodel.SetHerbicideCancelbutton(sprayproduct);
        RaiseBackEvent();
    }

    // 10. === MODIFIED //Cancel button as taking values back to display window in other Viewmodels
    public ICommand CancelButtonPressed
    {
        get {
            return cancelButtonPressed ?? (cancelButtonPressed = new DelegateCommand(CancelPressed));
        }
    }

    public void CancelPressed()
    {
        CloseParentWindow();
    }


    // 11. === Close product window
    public void CloseProductListWindow()
    {
        CloseParentWindow();
    }
    public override void Dispose()
    {
        // Clear out the sprayDetailList
        while (SprayList.Count > 0)
        {
            var sprayDetail = SprayList[0];
            SprayList.RemoveAt(0);
            sprayDetail.Dispose();
        }

        while (SprayList2.Count > 0)
        {
            var sprayDetail = SprayList2[0];
            SprayList2.RemoveAt(0);
            sprayDetail.Dispose();
        }

        base.Dispose();
    }

    // MODIFIED
    public override bool WindowWillClose()
    {
        return true;
    }
}
