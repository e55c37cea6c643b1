/*
 * Shows one piece of fertilizing equipment and the fertilizing units attached to it.
 * SetFertilizerApplicator must run first: it stores the equipment, farm and database info, wraps
 * each stored unit in a unit view model, and sets HasFertilizingUnits. Renaming writes through to
 * the equipment and saves only on a change. Adding a unit saves a unit with a first empty config;
 * the unit list itself grows only when a unit Create notification for this equipment arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

/// <inheritdoc />
public class FertilizingEquipment_Equipment_ViewModel : ViewModelBase
{
    private Equipment _equipment;
    private Farm_Desktop _farm;
    private DBInfo _dbinfo;
    private bool _hasFertilizingUnits;
    private string _equipmentName;
    /// <summary>
    /// Copied from the equipment in SetFertilizerApplicator; new units are saved with this ID.
    /// </summary>
    private Guid _equipmentId = Guid.Empty;
    private ICommand _deleteEquipmentCommand;
    private ICommand _addFertilizingUnitCommand;

    public BindingList<FertilizingEquipment_Equipment_FertilizingUnit_ViewModel> FertilizingUnits { get; set; }

    public Guid EquipmentID => _equipmentId;
    public bool HasFertilizingUnits
    {
        get => _hasFertilizingUnits;
        set
        {
            _hasFertilizingUnits = value;
            OnPropertyChanged("HasFertilizingUnits");
        }
    }
    public string EquipmentName
    {
        get => _equipmentName;
        set
        {
            _equipmentName = value;
            OnPropertyChanged("EquipmentName");
            // Reloaded before the comparison, so the save runs only when the stored name differs.
            _equipment.Reload();
            
            
            if (_equipment.EquipmentName != _equipmentName)
            {
                _equipment.EquipmentName = _equipmentName;
                _equipment.Save();
            }
        }
    }

    /// <inheritdoc />
    public FertilizingEquipment_Equipment_ViewModel()
        : base()
    {
        FertilizingUnits = new BindingList<FertilizingEquipment_Equipment_FertilizingUnit_ViewModel>();
    }

    public void SetFertilizerApplicator(CropRecordsApp app, Equipment equipment, Farm_Desktop farm1, DBInfo dbinfo)
    {
        this.App = app;
        this._dbinfo = dbinfo;
        _equipment = equipment;
        _equipmentId = equipment.EquipmentID;
        _farm = farm1;
        _equipmentName = equipment.EquipmentName;
        this.RaisePropertyChanged("EquipmentName");

        List<FertilizingUnit> fertilizingUnits = Equipment_Manager.FertilizingUnits(equipment);
        foreach(FertilizingUnit fertilizingUnit in fertilizingUnits)
        {
            AddFertilizingUnit(fertilizingUnit);
        }
        // True only when the equipment already has at least one unit; the field is set directly
        // and the change is raised afterwards.
        _hasFertilizingUnits = fertilizingUnits.Count > 0;
        this.RaisePropertyChanged("HasFertilizingUnits");
    }
    #region Subscribe Events

    /// <summary>
    /// Method for Subscribing Events.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (!SubscribedToEvents)
        {

            // Guarded by SubscribedToEvents; the weak handler does not keep this view model alive
            // through the notification source.
            WeakEventManager<CREventSource, FertilizingUnit_EventArgs>.AddHandler(App.crNotificationSource, "FertilizingUnit_Event", this.On_FertilizingUnit_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {

            WeakEventManager<CREventSource, FertilizingUnit_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizingUnit_Event", this.On_FertilizingUnit_Event);
        }

        base.UnsubscribeEvents();
    }

    public void On_FertilizingUnit_Event(object source, FertilizingUnit_EventArgs args)
    {
        // Only Create notifications for this equipment add a unit; other verbs leave the list
        // unchanged.
        if (_equipment.EquipmentID == args.EquipmentID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizingUnit fertilizingUnit = new FertilizingUnit(_farm.DBInfo, args.FertilizingUnitID);
                AddFertilizingUnit(fertilizingUnit);
            }
        }
    }

    #endregion

    public ICommand DeleteEquipmentCommand
    {
        get { return _deleteEquipmentCommand ?? (_deleteEquipmentCommand = new DelegateCommand(DeleteEquipmentAction)); }
    }

    private void DeleteEquipmentAction()
    {
        // Deletes only after the user answers Yes; this method does not change the unit list.
        if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
            if (_equipment != null)
            {
                _equipment.Delete();
            }
        }
    }

    public ICommand AddFertilizingUnitCommand
    {
        get { return _addFertilizingUnitCommand ?? (_addFertilizingUnitCommand = new DelegateCommand(delegate
        {
            // No farm-equipment link is written here: the equipment is listed through its link,
            // which is made when the equipment is added.

            FertilizingUnit fertilizingunit = new FertilizingUnit(_farm.DBInfo) { EquipmentID = _equipmentId };
            fertilizingunit.Save();



            // The config is made after the unit is saved and refers to its FertilizingUnitID with
            // an empty Tank1Product, so each new unit starts with one config.
            FertilizingUnitConfig fertunitconfig = new FertilizingUnitConfig(_farm.DBInfo) { FertilizingUnitID = fertilizingunit.FertilizingUnitID, Tank1Product = "" };
            fertunitconfig.Save();

            // Set at once, without waiting for the unit to appear in FertilizingUnits.
            _hasFertilizingUnits = true;
            this.RaisePropertyChanged("HasFertilizingUnits");
        })); }
    }

    /// <summary>
    /// Each wrapper receives this view model's App, database info and farm, so
    /// SetFertilizerApplicator must already have set them.
    /// </summary>
    private void AddFertilizingUnit(FertilizingUnit fertilizingUnit)
    {
        FertilizingEquipment_Equipment_FertilizingUnit_ViewModel unit = new FertilizingEquipment_Equipment_FertilizingUnit_ViewModel();
        unit.SetFertilizerUnitItem(App, fertilizingUnit, _dbinfo, _farm);
        FertilizingUnits.Add(unit);
    }
}
