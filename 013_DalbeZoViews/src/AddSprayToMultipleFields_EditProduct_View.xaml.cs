/*
 * Backs a dialog that edits one spray product entry for a parent product view model. SetProduct
 * copies the parent's values in and fills the rate unit pick list. The user then picks a herbicide
 * in a product list window and, optionally, a rate in a rate window, and those windows call
 * SetHerbicide, SetHerbicide2 or SetHerbicideCancelbutton on this object to load the choice. The
 * herbicide field is the shared state: it gates both the rate window and AcceptPressed, which
 * copies the fields back to the parent and closes the dialog. SetProduct has to run before any
 * button command, since app and parentViewModel stay null until then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using System.ComponentModel;
using System.Collections.Generic;

namespace DalbeZo.Views;

/// <summary>
/// Interaction logic for AddSprayToMultipleFields_EditProduct_View.xaml
/// </summary>
public partial class AddSprayToMultipleFields_EditProduct_View : UserControl
{
    public AddSprayToMultipleFields_EditProduct_View()
    {
        InitializeComponent();
    }
}

public class AddSprayToMultipleFields_EditProduct_ViewModel : ViewModelBase
{
    private CropRecordsApp app;
    // NEW === Storing selected Herbicide product
    private Herbicide herbicide = null;
    // NEW === Storing Herbicide Rate
    private HerbicideRate herbiciderate = null;
    /// <summary>
    /// Read by SetProduct for the starting values and written by AcceptPressed with the edited
    /// ones; Cancel never touches it.
    /// </summary>
    private AddSprayToMultipleFields_Product_ViewModel parentViewModel;

    public FieldWorkOrder FieldWorkOrder { get; set; } = null;

    public CropPlanting cropPlanting;

    // Private members for input
    private string productName;
    private string rate;
    private string rateUnit;
    private string hoursRainfast;
    private string herbicideGroup;
    private string sprayNotes;

    private bool rateUnitListVisible;
    private ICommand rateUnitSelectPressed;

    // Products and Additives
    private ICommand pickSpraySelectPressed;
    /// <summary>
    /// Set false when a product is loaded without a rate, and true when SetHerbicide2 or
    /// SetHerbicideCancelbutton run or EditSetHerbicide receives a rate.
    /// </summary>
    private bool buttonState;
    // Rate and Units
    private ICommand pickRateSelectPressed;

    private ICommand acceptButtonPressed;

    private ICommand cancelButtonPressed;

    // MODIFIED public definitions of Input variables
    public string ProductName
    {
        get { return productName; }
        set {
            productName = value;
            OnPropertyChanged("ProductName");
        }
    }

    public string Rate
    {
        get { return rate; }
        set {
            rate = value;
            OnPropertyChanged("Rate");
        }
    }

    public string RateUnit
    {
        get { return rateUnit; }
        set {
            rateUnit = value;
            OnPropertyChanged("RateUnit");
        }
    }

    public string HoursRainfast
    {
        get { return hoursRainfast; }
        set {
            hoursRainfast = value;
            OnPropertyChanged("HoursRainfast");
        }
    }

    public string HerbicideGroup
    {
        get { return herbicideGroup; }
        set {
            herbicideGroup = value;
            OnPropertyChanged("HerbicideGroup");
        }
    }

    public string Notes { get { return sprayNotes; } set { sprayNotes = value; } }

    // This handles the rate units determined by the pick list and the product field not the By hand entry.
    public BindingList<SelectProductAddOnlyViewModel> RateUnitDetailList { get; set; }


    //MODIFIED constructor
    public AddSprayToMultipleFields_EditProduct_ViewModel()
    {
        // Created empty so the list exists before SetProduct fills it through
        // MakeWindowDetailLists, and so Dispose can always walk it.
        RateUnitDetailList = new BindingList<SelectProductAddOnlyViewModel>(); //MODIFIED

        //MODIFIED
        ButtonState = false; //disable RateButton
    }

    //MODIFIED set the app and populate the lists
    public void SetProduct(CropRecordsApp App, AddSprayToMultipleFields_Product_ViewModel parentViewModel)
    {
        // These two references are what every later command relies on, for opening windows and for
        // writing results back.
        app = App;
        this.parentViewModel = parentViewModel;

        // NEW === Populating a herbiside fields
        herbicide = parentViewModel.Herbicide;


        // Assigned through the public setters so each copied value reaches the bound controls.
        ProductName = parentViewModel.ProductName;
        Rate = parentViewModel.Rate;
        RateUnit = parentViewModel.RateUnit;
        HoursRainfast = parentViewModel.HoursRainfast;
        HerbicideGroup = parentViewModel.HerbicideGroup;
        this.Notes = parentViewModel.Notes;

        // Appends without clearing, so a second SetProduct call adds another 21 entries after the
        // first set.
        MakeWindowDetailLists();
    }

    //NEW === Inserting new Herbicide product for editing
    public void EditSetHerbicide(Herbicide sprayproduct, HerbicideRate herbiciderate, string note)
    {
        this.herbicide = sprayproduct;
        this.herbiciderate = herbiciderate;
        ProductName = sprayproduct.Name.ToString();
        // A null rate means no rate has been chosen yet, so Rate and RateUnit are blanked and
        // ButtonState goes false. Otherwise both are taken from the rate record as text.
        if (herbiciderate != null)
        {
            Rate = herbiciderate.Rate.ToString();
            RateUnit = herbiciderate.HerbicideRateUnit.ToString();
            ButtonState = true;
        }
        else
        {
            Rate = "";
            RateUnit = "";
            ButtonState = false;
        }
        HoursRainfast = sprayproduct.HoursRainFast.ToString();
        HerbicideGroup = sprayproduct.HerbicideGroup.ToString();
    }
    // MODIFIED === making this a separate method
    public static List<string> RateUnitDetailLists()
    {
        // A fixed list of 21 unit strings, built fresh on each call. MakeWindowDetailLists turns
        // each string into one pop-up entry, keeping this order.
        return new List<string>()
        {
            "ac/jug",
            "acres/bag",
            "acres/bottle",
            "acres/box",
            "acres/case",
            "acres/jug",
            "acres/pouch",
            "grams/acre",
            "jug/jug Achieve",
            "jug/jug Assure",
            "jug/cs Sundance",
            "jug/jug Axial",
            "jug/jug Centurion",
            "L/100 IMP gal",
            "L/100 US gal",
            "litre/100 L water",
            "litre/100L H2O",
            "litre/22 gal H2O",
            "litre/acre",
            "litres/acre",
            "mL/acre"
        };
    }

    // Pop up window list of rate units
    public void MakeWindowDetailLists()
    {
        foreach (var item in RateUnitDetailLists())
        {
            // Each entry is constructed with this view model as its owner before it is given its
            // unit text.
            var detail = new SelectProductAddOnlyViewModel(this);
            detail.GetRateDetailList(item);
            RateUnitDetailList.Add(detail);
        }
    }



    // 1. === Rate unit list button shows or hides the pop up list
    public bool RateUnitListVisible
    {
        get { return rateUnitListVisible; }
        set {
            rateUnitListVisible = value;
            OnPropertyChanged("RateUnitListVisible");
        }
    }

    public ICommand RateUnitSelectPressed
    {
        get {
            // The command is created on first read and cached, so every later read returns the
            // same instance. The other commands below follow the same pattern.
            return rateUnitSelectPressed ?? (rateUnitSelectPressed = new DelegateCommand(RateUnitPressed));
        }
    }

    public void RateUnitPressed()
    {
        // Toggles, so one press shows the unit list and the next press hides it.
        RateUnitListVisible = !RateUnitListVisible;
    }

    // 2. === Product display window event
    public delegate void ViewRaiseViewProductDisplayWindowViewEvent(CropRecordsApp app,
        AddSprayToMultipleFields_EditProduct_ViewModel selectProductsViewModel);

    public event ViewRaiseViewProductDisplayWindowViewEvent onViewRaiseViewProductDisplayWindowViewEvent;

    public void RaiseViewProductDisplayWindowView(CropRecordsApp app,
        AddSprayToMultipleFields_EditProduct_ViewModel selectProductsViewModel)
    {
        // Calls the subscribers only when at least one is attached; with none, raising does
        // nothing.
        if (onViewRaiseViewProductDisplayWindowViewEvent != null)
        {
            onViewRaiseViewProductDisplayWindowViewEvent(app, selectProductsViewModel);
        }
    }

    public ICommand PickSpraySelectPressed
    {
        get {
            return pickSpraySelectPressed ?? (pickSpraySelectPressed = new DelegateCommand(PickSprayPressed));
        }
    }

    public void PickSprayPressed()
    {
        // 3. CALL the ProductListWindow and take it to the from  product view point
        var viewModel = new ProductDisplayWindowViewModel();
        // Passing this lets the product list, directly or through its rate window, call back into
        // SetHerbicide, SetHerbicide2 or SetHerbicideCancelbutton once the user chooses.
        viewModel.SetProductDisplayWindowApp(app, this);

        // The last two arguments follow the main form's size: a 1200 by 800 form passes 800 and
        // 610.
        app.DisplayWPFWindow(
            null,
            false,
            "Add Spray",
            System.Windows.ResizeMode.CanResizeWithGrip,
            new ProductDisplayWindowView(),
            viewModel,
            app.MainForm.Width - 400,
            app.MainForm.Height - 190);
    }

    // NEW === For new Herbicide product pick window
    public void SetHerbicide(Herbicide sprayproduct)
    {
        // Reached when the picked product has no rates. The rate fields are blanked so no rate
        // from a previous product lingers, and ButtonState goes false.
        this.herbicide = sprayproduct;
        ProductName = sprayproduct.Name.ToString();
        this.Rate = "";
        this.RateUnit = "";
        this.HoursRainfast = sprayproduct.HoursRainFast.ToString();
        this.HerbicideGroup = sprayproduct.HerbicideGroup.ToString();
        ButtonState = false;

    }

    //NEW === to send correct Rate from Herbcice window
    public void SetHerbicide2(Herbicide sprayproduct, HerbicideRate herbiciderate)
    {

        // Called once a rate row is chosen, either straight from the rate window or through the
        // product list view model. herbiciderate must be non-null, since its Rate is read without
        // a check.
        this.herbicide = sprayproduct;
        this.herbiciderate = herbiciderate;
        ProductName = sprayproduct.Name.ToString();
        this.Rate = herbiciderate.Rate.ToString();
        this.RateUnit = herbiciderate.HerbicideRateUnit.ToString();
        this.HoursRainfast = sprayproduct.HoursRainFast.ToString();
        this.HerbicideGroup = sprayproduct.HerbicideGroup.ToString();
        ButtonState = true;
    }

    //NEW === to reset selection
    public void SetHerbicideCancelbutton(Herbicide sprayproduct)
    {
        // Called when the rate window is cancelled: the product stays selected with blank rate
        // fields, and ButtonState is set true, unlike SetHerbicide.
        this.herbicide = sprayproduct;
        ProductName = sprayproduct.Name.ToString();
        this.Rate = "";
        this.RateUnit = "";
        this.HoursRainfast = sprayproduct.HoursRainFast.ToString();
        this.HerbicideGroup = sprayproduct.HerbicideGroup.ToString();
        ButtonState = true;

    }
    public bool ButtonState
    {
        get { return buttonState; }
        set {
            buttonState = value;
            OnPropertyChanged("ButtonState");
        }
    }

    // 4. NEW === Pop-up only list to go to RateDescriptionWindow
    public delegate void ViewRaiseViewRateDescriptionWindowViewEvent2(CropRecordsApp app,
        Herbicide herbicide, AddSprayToMultipleFields_EditProduct_ViewModel selectProductsViewModel);

    public event ViewRaiseViewRateDescriptionWindowViewEvent2 onViewRaiseViewRateDescriptionWindowViewEvent2;

    public void RaiseViewRateDescriptionWindowView(CropRecordsApp app,
        Herbicide herbicide,
        AddSprayToMultipleFields_EditProduct_ViewModel selectProductsViewModel)
    {
        if (onViewRaiseViewRateDescriptionWindowViewEvent2 != null)
        {
            onViewRaiseViewRateDescriptionWindowViewEvent2(app, herbicide, selectProductsViewModel);
        }
    }

    // Pick rate button opens the rate window for the selected herbicide
    public ICommand PickRateSelectPressed
    {
        get {
            return pickRateSelectPressed ?? (pickRateSelectPressed = new DelegateCommand(PickRatePressed));
        }
    }

    public void PickRatePressed()
    {
        // 5. === NEW === Calls pop-up list for Rate and Pass data back to parent
        if (herbicide != null)
        {
            // Only runs once a herbicide has been picked or loaded. The rate window is given this
            // view model, so a chosen rate comes back through SetHerbicide2 and a cancel comes
            // back through SetHerbicideCancelbutton.
            var viewModel = new RateDescriptionFormulationsViewModel();
            viewModel.SetRateDescriptionFormulationsWindowApp2(app, herbicide, this);
            // Sized from the main form with smaller margins than the product list: a 1200 by 800
            // form passes 1140 and 760.
            app.DisplayWPFWindow(
            null,
            false,
            "Pick Rate",
            System.Windows.ResizeMode.CanResizeWithGrip,
            new RateDescriptionFormulationWindowView(),
            viewModel,
            app.MainForm.Width - 60,
            app.MainForm.Height - 40
                );
        }
    }

    // 4. Ok button
    public ICommand AcceptButtonPressed
    {
        get {
            return acceptButtonPressed ?? (acceptButtonPressed = new DelegateCommand(AcceptPressed));
        }
    }

    // MODIFIED because Herbicide vs Product type
    public void AcceptPressed()
    {
        // Without a herbicide nothing is copied, and the dialog stays open behind the message box.
        if (herbicide != null)
        {
            // NEW === Kept for new product Entry box and pass back two select screens.
            parentViewModel.Herbicide = herbicide;

            parentViewModel.ProductName = ProductName;
            // Rate, unit, rainfast and group are copied from the backing fields, which the
            // property setters keep equal to the properties.
            parentViewModel.Rate = rate;
            parentViewModel.RateUnit = rateUnit;
            parentViewModel.HoursRainfast = hoursRainfast;
            parentViewModel.HerbicideGroup = herbicideGroup;
            parentViewModel.Notes = Notes;

            // The dialog closes only after the parent holds every value.
            CloseParentWindow();
        }

        else
        {
            MessageBox.Show("Please select a product");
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

    //1. ===  Cancel button as taking values back to display window in other Viewmodels
    public ICommand CancelButtonPressed
    {
        get {
            return cancelButtonPressed ?? (cancelButtonPressed = new DelegateCommand(CancelPressed));
        }
    }

    public void CancelPressed()
    {
        // Closes without writing to the parent, so the parent keeps the values it had when
        // SetProduct copied them.
        CloseParentWindow();
    }

    public override void Dispose()
    {
        // Rate
        while (RateUnitDetailList.Count > 0)
        {
            // Each entry is removed from the front before it is disposed, so the list never holds
            // a disposed entry. base.Dispose runs last.
            var detail = RateUnitDetailList[0];
            RateUnitDetailList.RemoveAt(0);
            detail.Dispose();
        }

        base.Dispose();
    }
}
