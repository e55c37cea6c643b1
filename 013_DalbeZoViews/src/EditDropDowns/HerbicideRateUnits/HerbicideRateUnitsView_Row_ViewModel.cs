/*
 * Wraps one herbicide rate unit as a row in a list owned by HerbicideRateUnitsView_ViewModel.
 * HerbicideRateUnitLoadData binds the record and that parent and must be called before anything
 * else. After that, edits to Unit are written to the record and saved at once. Checking the row
 * tells the parent to re-check its buttons, and the Edit command passes the record to the parent.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits;

public class HerbicideRateUnitsView_Row_ViewModel : ViewModelBase
{
    /// <summary>
    /// Stays null until HerbicideRateUnitLoadData runs; the IsSelected setter and the Edit command
    /// both call through it.
    /// </summary>
    private HerbicideRateUnitsView_ViewModel parentViewModel = null!;

    public HerbicideRateUnitsView_Row_ViewModel()
    {

        // nop
    }

    // DM
    private HerbicideRateUnit? herbicideRateUnit;

    public HerbicideRateUnit? HerbicideRateUnit
    {
        get
        {
            return herbicideRateUnit;
        }
    }

    // backings stores
    private Guid herbicideRateUnitID = Guid.Empty;
    private string unit = "";
    private bool isSelected;

    // projections of the backing stores
    public Guid HerbicideRateUnitID
    {
        get
        {
            return herbicideRateUnitID;
        }
    }
    public string Unit
    {
        get
        {
            return unit!;
        }
        set
        {
            unit = value;
            OnPropertyChanged("Unit");

            // Saves only on a real change, so assigning the same text again causes no database
            // write.
            if (herbicideRateUnit!.Unit != unit)
            {
                herbicideRateUnit.Unit = unit;
                herbicideRateUnit.Save();
            }
        }
    }

    // ------------------------------------------------------------------

    public void HerbicideRateUnitLoadData(HerbicideRateUnit herbicideRateUnit,
                            HerbicideRateUnitsView_ViewModel parentViewModel)
    {
        this.parentViewModel = parentViewModel;
        this.herbicideRateUnit = herbicideRateUnit;

        herbicideRateUnitID = this.herbicideRateUnit.HerbicideRateUnitID;
        // Writes the backing field directly, so loading does not run the setter's compare-and-save
        // path.
        unit = this.herbicideRateUnit.Unit;

        // hook up the view
        OnPropertyChanged("Unit");
    }


    // ------------------------------------------------------------------ 


    // a check box was pressed
    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
        set
        {
            // Stored before the parent is told, so any re-check the parent makes sees this row's
            // new state.
            isSelected = value;
            // rebroadcast, this in turn forces the page to recheck the button
            // and the move up & down capatiablility
            parentViewModel.RefreshButtonIsEnabled();
            OnPropertyChanged("IsSelected");
        }
    }

    // ------------------------------------------------------------------ 


    public ICommand? editCommand;
    public ICommand EditCommand
    {
        get { return editCommand ?? (editCommand = new DelegateCommand(EditHerbicideRateUnit)); }
    }

    private void EditHerbicideRateUnit()
    {
        // This row does no editing itself; it hands its own record to the parent view model.
        parentViewModel.EditHerbicideRateUnit(herbicideRateUnit!);
    }
}
