/*
 * Holds an editable copy of one herbicide rate unit's three text fields for an add/edit dialog.
 * HerbicideRateUnitLoadData must run first: it keeps the record and copies Unit, UnitOf and
 * UnitPer into bindable properties. The OK command requires a non-empty Unit, writes back each
 * field that differs, saves the record only if one did, and closes the window. The Cancel command
 * closes the window without touching the record.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.HerbicideRateUnits;

public class HerbicideRateUnitsView_AddEditView_ViewModel : ViewModelBase
{
    // ******************************************************************

    public HerbicideRateUnitsView_AddEditView_ViewModel()
    {

        // nop
    }

    /// <summary>
    /// Copied from the record at load; as a plain field it raises no change notification.
    /// </summary>
    public Guid HerbicideRateUnitID = Guid.Empty;

    // backing stores
    private HerbicideRateUnit? herbicideRateUnit;
    private string? unitOf;
    private string? unitPer;
    private string? unit;


    // projections of the backing stores
    public string UnitOf
    {
        get
        {
            return unitOf!;
        }
        set
        {
            unitOf = value;
            OnPropertyChanged("UnitOf");
        }
    }
    public string UnitPer
    {
        get
        {
            return unitPer!;
        }
        set
        {
            unitPer = value;
            OnPropertyChanged("UnitPer");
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
        }
    }

    // ------------------------------------------------------------------

    public void HerbicideRateUnitLoadData(HerbicideRateUnit herbicideRateUnit)
    {
        this.herbicideRateUnit = herbicideRateUnit;

        HerbicideRateUnitID = this.herbicideRateUnit.HerbicideRateUnitID;
        UnitOf = this.herbicideRateUnit.UnitOf;
        UnitPer = this.herbicideRateUnit.UnitPer;
        Unit = this.herbicideRateUnit.Unit;

        // hook up the view
        OnPropertyChanged("UnitOf");
        OnPropertyChanged("UnitPer");
        OnPropertyChanged("Unit");
    }

    // ------------------------------------------------------------------ 


    // ok pressed
    public ICommand? okCommand;
    public ICommand OkCommand
    {
        get { return okCommand ?? (okCommand = new DelegateCommand(OkHerbicideRateUnit)); }
    }

    private void OkHerbicideRateUnit()
    {
        // Only Unit is required here; UnitOf and UnitPer may be left empty.
        if (Unit != "")
        {
            // has anything changed
            var changed = false;
            // The record is only set by HerbicideRateUnitLoadData, so that call must come before
            // OK is pressed.
            if (herbicideRateUnit!.Unit != Unit)
            {
                herbicideRateUnit.Unit = Unit;
                changed = true;
            }

            if (herbicideRateUnit.UnitOf != UnitOf)
            {
                herbicideRateUnit.UnitOf = UnitOf;
                changed = true;
            }

            if (herbicideRateUnit.UnitPer != UnitPer)
            {
                herbicideRateUnit.UnitPer = UnitPer;
                changed = true;
            }

            // Save runs only when at least one field differs, so pressing OK without edits closes
            // the dialog with no write.
            if (changed)
            {
                herbicideRateUnit.Save();
            }

            // Reached only when Unit is not empty; on the empty branch the dialog stays open for
            // correction.
            CloseParentWindow();
        }
        else
        {
            MessageBox.Show("Please enter Unit Name to proceed");
        }
    }

    // cancel pressed
    public ICommand? cancelCommand;
    public ICommand CancelCommand
    {
        get { return cancelCommand ?? (cancelCommand = new DelegateCommand(CancelHerbicideRateUnit)); }
    }

    private void CancelHerbicideRateUnit()
    {
        CloseParentWindow();
    }


    // ------------------------------------------------------------------ 


}
