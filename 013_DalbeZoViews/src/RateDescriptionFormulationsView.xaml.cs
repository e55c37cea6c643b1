using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;

namespace DalbeZo.Views;

/// <summary>
/// Interaction logic for RateDescriptionFormulation-WindowVIew
/// </summary>
public partial class RateDescriptionFormulationWindowView : UserControl
{
    public RateDescriptionFormulationWindowView()
    {
        InitializeComponent();
    }
}

// 2. === Define input and mapping variables and return values to SelectProductsModel
// MODIFIED === This is needs to take its own input string values from conversion from internal string

public class RateDescriptionFormulationsViewModel : ViewModelBase
{
    private Herbicide herbicide;
    private ProductDisplayWindowViewModel previousProductViewModel;
    /// <summary>
    /// Only one of the two previous models is set, depending on which Set method opened this
    /// window. The null checks below pick the return path from that.
    /// </summary>
    private AddSprayToMultipleFields_EditProduct_ViewModel previousSelectProductViewModel;// Different naming scheme added Select
    private string selectedHerbicides;
    private ICommand cancelButtonPressed;

    public string SelectedHerbicides
    {
        get { return selectedHerbicides; }
        set {
            selectedHerbicides = value;
            OnPropertyChanged("SelectedHerbicides");
        }
    }

    public string SelectedHerbicideID { get; set; }
    public BindingList<RateDescriptionFormulationOnlyViewModel> RateViewModel { get; set; }

    // ADDED NEW
    private Guid ownerIdGuid = Guid.Empty;

    // ADDED NEW Constructor to inirializes the place holders
    public RateDescriptionFormulationsViewModel()
    {
        SelectedHerbicides = "";
        SelectedHerbicideID = "";
        RateViewModel = new BindingList<RateDescriptionFormulationOnlyViewModel>();
    }

    public void SetRateDescriptionFormulationsWindowApp(CropRecordsApp app, Herbicide herbicide, ProductDisplayWindowViewModel productDisplayWindowViewModel)
    {
        this.herbicide = herbicide;
        previousProductViewModel = productDisplayWindowViewModel;

        SelectedHerbicides = herbicide.Name.ToString();
        SelectedHerbicideID = herbicide.HerbicideID.ToString();

        GetRate(app, SelectedHerbicideID);
    }

    // ADDED NEW Selection window
    public void SetRateDescriptionFormulationsWindowApp2(CropRecordsApp app, Herbicide herbicide, AddSprayToMultipleFields_EditProduct_ViewModel selectProductsViewModel)
    {
        this.herbicide = herbicide;
        previousSelectProductViewModel = selectProductsViewModel;

        SelectedHerbicides = herbicide.Name.ToString();
        SelectedHerbicideID = herbicide.HerbicideID.ToString();

        GetRate(app, SelectedHerbicideID);
    }

    public void GetRate(CropRecordsApp _App, string herbicideID)
    {
        // Clears without disposing the old rows.
        RateViewModel.Clear();
        var localDB = _App.NavigationState.dbinfo;
        // herbicideID must be a Guid string, which the Set methods provide from HerbicideID.
        ownerIdGuid = new Guid(herbicideID);

        if (_App != null)
        {
            var herbicide = new Herbicide(localDB, ownerIdGuid);

            if (_App != null)
            {
                // Add the model 
                foreach (var herbicidesrate in Herbicide_Manager.HerbicideRates(herbicide))
                {
                    var detailOnlyViewModel = new RateDescriptionFormulationOnlyViewModel(this);
                    detailOnlyViewModel.GetRateInfo(herbicidesrate);
                    RateViewModel.Add(detailOnlyViewModel);
                }
            }
        }
    }

    public event ViewModelBackEvent onBackEvent;

    public void RaiseBackEvent()
    {
        if (onBackEvent != null)
        {
            onBackEvent();
        }
    }

    // NEW === Passes the selected rate back to the previous screen.
    public void DataforSelectedRate(HerbicideRate herbicidesrate)
    {

        // Opened from the product list: the choice goes through that list, which forwards it to
        // the edit form.
        if (previousProductViewModel != null)
        {
            previousProductViewModel.DataforSelectedProduct2(herbicide, herbicidesrate);
            RaiseBackEvent();
        }
        else //Add only window loop
        {
            previousSelectProductViewModel.SetHerbicide2(herbicide, herbicidesrate);
            RaiseBackEvent();
        }
    }

    // NEW === Cancel button as taking values back to display window in other Viewmodels
    public ICommand CancelButtonPressed
    {
        get {
            return cancelButtonPressed ?? (cancelButtonPressed = new DelegateCommand(CancelPressed));
        }
    }

    public void CancelPressed()
    {
        // Cancel still sends the product back, with an empty rate, instead of dropping the choice.
        if (previousProductViewModel != null)
        {
            previousProductViewModel.DataforSelectedProductCancel(herbicide);
            CloseParentWindow();
        }
        else //Add only window loop
        {
            previousSelectProductViewModel.SetHerbicideCancelbutton(herbicide);
            CloseParentWindow();
        }
    }

    // 8. === Closes the rate window and, when opened from it, the product list window
    public void CloseRateDiscriptionWindow()
    {
        // When opened from the product list, that list is closed too so the user returns straight
        // to the edit form.
        if (previousProductViewModel != null)
        {
            CloseParentWindow();
            previousProductViewModel.CloseProductListWindow();
        }
        else //Add only window loop
        {
            CloseParentWindow();
        }
    }
    public override void Dispose()
    {
        while (RateViewModel.Count > 0)
        {
            var detail = RateViewModel[0];
            RateViewModel.RemoveAt(0);
            detail.Dispose();
        }
        base.Dispose();
    }
}
