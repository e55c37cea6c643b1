using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views;

// 1. === Define input and mapping variables 
public class RateDescriptionFormulationOnlyViewModel : ViewModelBase
{
    private CropRecordsClientDB.HerbicideRate herbicidesrate;
    private RateDescriptionFormulationsViewModel parentViewModel;
    // Method button selector for rows in DataGrid
    private ICommand rateSelectPressed;
    public string Description { get; set; }
    public string Rate { get; set; }
    public string Formulation { get; set; }
    public RateDescriptionFormulationOnlyViewModel(RateDescriptionFormulationsViewModel parentViewModel)
    {
        this.parentViewModel = parentViewModel;
    }

    //ADDED paramater input
    public void GetRateInfo(CropRecordsClientDB.HerbicideRate herbicidesrate)
    {
        this.herbicidesrate = herbicidesrate;
        Description = herbicidesrate.Description.ToString();
        // The unit is added to the number, for example a rate of 0.5 in "litres/acre" shows as
        // "0.5 litres/acre".
        Rate = herbicidesrate.Rate.ToString() + " " + herbicidesrate.HerbicideRateUnit; //Datagrid - Array of values
        Formulation = herbicidesrate.Formulation.ToString();

    }

    /* 2. === Methods to execute and move to SetRate then kick you back to the previous view model
     */
    public ICommand RateSelectPressed
    {
        get {
            return rateSelectPressed ?? (rateSelectPressed = new DelegateCommand(RatePressed));
        }
    }

    /* NEW === Using Rate CropRecordsClientDB.HerbicideRate to set rate variable and close parent window
    * 3. === Passes the rate to the parent window and immediately closes
    */

    public void RatePressed()
    {

        // The rate is sent back before the windows close, so the edit form is already updated when
        // focus returns to it.
        parentViewModel.DataforSelectedRate(herbicidesrate);
        parentViewModel.CloseRateDiscriptionWindow();
        // Disposing the parent also disposes this row, which still belongs to RateViewModel.
        parentViewModel.Dispose();
    }
}
