/*
 * Represents one herbicide row in the product list window and decides what happens when that row
 * is pressed. SetProductName stores the herbicide, its ID and its name. Pressing the row reloads
 * the herbicide from the local database by that ID. It then either opens the rate window, when the
 * herbicide has rates, or hands the herbicide straight to the list view model. In both paths the
 * product list window is closed afterwards.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views;

public class ProductDisplayWindowOnlyViewModel : ViewModelBase
{
    private ProductDisplayWindowViewModel parentViewModel;
    private Herbicide herbicide;
    public ProductDisplayWindowOnlyViewModel(ProductDisplayWindowViewModel parentViewModel)
    {
        this.parentViewModel = parentViewModel;
    }

    public string HerbicideName { get; set; }
    public string HerbicideID { get; set; }

    // Herbicide
    private ICommand herbicidesButtonPressed;
    /// <summary>
    /// Overwritten with the Guid parsed from HerbicideID on each press.
    /// </summary>
    private Guid ownerIdGuid = Guid.Empty;

    public void SetProductName(Herbicide herbicide)
    {
        this.herbicide = herbicide;
        HerbicideID = herbicide.HerbicideID.ToString();
        HerbicideName = herbicide.Name.ToString();

    }

    /* MODIFIED this redirects to another pop-up list to choose rate using RateDescriptionFormulationsViewModel
    */
    public ICommand HerbicidesButtonPressed
    {
        get {
            return herbicidesButtonPressed ?? (herbicidesButtonPressed = new DelegateCommand(HerbicidesPressed));
        }
    }

    public void HerbicidesPressed()
    {
        CheckRateExits();
    }

    public void CheckRateExits()
    {
        var localDB = parentViewModel.app.NavigationState.dbinfo;
        // SetProductName must have run first, since the Guid constructor throws on a null string
        // and on text not in Guid form.
        ownerIdGuid = new Guid(HerbicideID);
        // Builds a fresh Herbicide from the database and the parsed ID rather than reusing the one
        // stored by SetProductName.
        var herbicide = new Herbicide(localDB, ownerIdGuid);
        //validation step checks for valid app
        if (parentViewModel.app != null)
        {

            // With rates, the rate window is given the list view model, so a chosen rate travels
            // back through it. With a count of 0, the product goes back at once through
            // DataforSelectedProduct, which calls SetHerbicide on the edit view model.
            if (Herbicide_Manager.HerbicideRates(herbicide).Count != 0)
            {
                var viewModel = new RateDescriptionFormulationsViewModel();
                //Following line calls seperates View and ViewModel to fill the fields aka DataGridHeaders
                viewModel.SetRateDescriptionFormulationsWindowApp(parentViewModel.app, herbicide, parentViewModel);

                parentViewModel.app.DisplayWPFWindow(
                    null,
                    false,
                    "Rate Window",
                    System.Windows.ResizeMode.CanResizeWithGrip,
                    new RateDescriptionFormulationWindowView(),
                    viewModel,
                    parentViewModel.app.MainForm.Width - 400,
                    parentViewModel.app.MainForm.Height - 190);

                parentViewModel.CloseProductListWindow();
            }
            else
            {
                //posting product to endform.
                parentViewModel.DataforSelectedProduct(herbicide);
                parentViewModel.CloseProductListWindow();
                // The list view model is disposed here only on the no-rate path; on the rate path
                // the rate window still calls back into it.
                parentViewModel.Dispose();
            }
        }
    }
}
