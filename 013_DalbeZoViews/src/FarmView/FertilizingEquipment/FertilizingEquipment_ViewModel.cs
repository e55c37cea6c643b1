/*
 * Lists a farm's fertilizer applicators and keeps that list in step with equipment events. SetApp
 * must run first: it stores the farm, database info and user, then fills the list from
 * Farm_Manager.FertilizerApplicators. AddCommand saves a new blank applicator as four linked rows,
 * and PrintCommand produces and opens a PDF report. The event handlers add or remove list rows as
 * equipment is created or destroyed.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

[SRDITransient()]
public class FertilizingEquipment_ViewModel : ViewModelBase
{
    private readonly FertilizerEquipmentVRReportXMLLoader _fertilizerEquipmentVRReportXMLLoader;
    private readonly ReportsLauncher _reportsLauncher;
    private DBInfo? _dbinfo = null;
    private Farm_Desktop? _farm = null;
    private IClientDeviceUser? _clientDeviceUser = null;
    public FertilizingEquipment_ViewModel(FertilizerEquipmentVRReportXMLLoader fertilizerEquipmentVRReportXMLLoader, ReportsLauncher reportsLauncher)
    {
        _fertilizerEquipmentVRReportXMLLoader = fertilizerEquipmentVRReportXMLLoader;
        _reportsLauncher = reportsLauncher;
        // Starts the list empty so bindings have a collection before SetApp loads data.
        FertilizingEquipment = [];
    }

    public override Type WPFViewType()
    {
        return typeof(FertilizingEquipment_View);
    }

    public BindingList<FertilizingEquipment_Equipment_ViewModel> FertilizingEquipment { get; set; }
    public void SetApp(CropRecordsApp app, Farm_Desktop farm, IClientDeviceUser clientDeviceUser)
    {
        App = app;
        HeaderText = "Fertilizing Equipment-" + farm.FarmName;
        _farm = farm;
        // List rows use the navigation state's database info, while AddButtonCommand writes
        // through _farm.DBInfo.
        _dbinfo = App.NavigationState.dbinfo;
        _clientDeviceUser = clientDeviceUser;
        LoadData();
    }
    public void LoadData()
    {
        // Clears first, so calling this again rebuilds the list instead of appending to it.
        FertilizingEquipment.Clear();
        foreach (Equipment equipment in Farm_Manager.FertilizerApplicators(_farm))
        {
            AddEquipmentToList(equipment);
        }
    }
    private void AddEquipmentToList(Equipment equipment)
    {
        var tmp = new FertilizingEquipment_Equipment_ViewModel();
        tmp.SetFertilizerApplicator(App, equipment, _farm, _dbinfo);
        FertilizingEquipment.Add(tmp);
    }
    private ICommand? _addCommand;
    public ICommand AddCommand
    {
        get
        {
            return _addCommand ??= new DelegateCommand(AddButtonCommand);
        }
    }
    /// <summary>
    /// Does not touch FertilizingEquipment. The new applicator appears only when a FarmEquipment
    /// create event for this farm reaches On_FarmEquipment_Event.
    /// </summary>
    private void AddButtonCommand()
    {
        var EquipmentID = Guid.NewGuid();
        Equipment equipment = new(_farm.DBInfo)
        {
            EquipmentID = EquipmentID,
            EquipmentName = "",
            EquipmentType = "Fertilizer Applicator"
        };
        equipment.Save();

        // Links the equipment to this farm. Each later row takes its key from the row saved before
        // it, so the order is fixed.
        var fe = new FarmEquipment(_farm.DBInfo) { FarmID = _farm.FarmID, EquipmentID = EquipmentID };
        fe.Save();

        var fu = new FertilizingUnit(_farm.DBInfo)
        {
            EquipmentID = fe.EquipmentID,
            FertilizerOperation = ""
        };
        fu.Save();

        var fucfg = new FertilizingUnitConfig(_farm.DBInfo)
        {
            FertilizingUnitID = fu.FertilizingUnitID,
            Tank1Product = ""
        };
        fucfg.Save();
    }
    private ICommand? _printCommand;
    public ICommand PrintCommand
    {
        get
        {
            return _printCommand ??= new DelegateCommand(PrintButtonPressed);
        }
    }
    private void PrintButtonPressed()
    {
        // Builds the report from the farm and the user given to SetApp, then the launcher turns it
        // into a PDF and opens it.
        var report = _fertilizerEquipmentVRReportXMLLoader.LoadReport(_farm, _clientDeviceUser);
        _reportsLauncher.PrintAndLaunchPDF(report);
    }
    public override void SubscribeEvents()
    {
        // Handlers are added only while SubscribedToEvents is false, and base.SubscribeEvents runs
        // either way. The weak event manager lets this view model be collected even while the
        // event source lives on.
        if (!SubscribedToEvents)
        {
            WeakEventManager<CREventSource, Equipment_EventArgs>.AddHandler(App.crNotificationSource, nameof(CREventSource.Equipment_Event), On_Equipment_Event);
            WeakEventManager<CREventSource, FarmEquipment_EventArgs>.AddHandler(App.crNotificationSource, nameof(CREventSource.FarmEquipment_Event), On_FarmEquipment_Event);
        }
        base.SubscribeEvents();
    }
    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, Equipment_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CREventSource.Equipment_Event), On_Equipment_Event);
            WeakEventManager<CREventSource, FarmEquipment_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CREventSource.FarmEquipment_Event), On_FarmEquipment_Event);
        }
        base.UnsubscribeEvents();
    }
    public void On_Equipment_Event(object source, Equipment_EventArgs args)
    {
        // A destroyed equipment ID is removed whatever farm it belonged to. IDs not in the list
        // leave it unchanged.
        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
        {
            RemoveEquipmentFromList(args.EquipmentID);
        }
    }
    public void On_FarmEquipment_Event(object source, FarmEquipment_EventArgs args)
    {
        if (args.FarmID == _farm.FarmID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Loads the equipment by ID and keeps it only if it is an undeleted fertilizer
                // applicator.
                Equipment equipment = new(_dbinfo, args.EquipmentID);
                if (equipment.EquipmentType == "Fertilizer Applicator" && equipment.Deleted == false)
                {
                    AddEquipmentToList(equipment);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveEquipmentFromList(args.EquipmentID);
            }
        }
    }
    private void RemoveEquipmentFromList(Guid equipmentId)
    {
        // Matches are collected first because removing from the list while enumerating it would
        // throw. Every row with the ID is removed, duplicates included.
        var toRemove = new List<FertilizingEquipment_Equipment_ViewModel>();
        foreach (FertilizingEquipment_Equipment_ViewModel item in FertilizingEquipment)
        {
            if (item.EquipmentID == equipmentId)
            {
                toRemove.Add(item);
            }
        }
        foreach (var item in toRemove)
        {
            FertilizingEquipment.Remove(item);
        }
    }
}
/// <summary>
/// Wraps a MachineControllerType for display and exposes its name as Controller.
/// </summary>
public class MachineControllerTypeTemplateItems : ViewModelBase
{
    public MachineControllerType? machinecontroller1;

    private string? controller;
    public string? Controller
    {
        get { return controller; }
        set { controller = value; base.OnPropertyChanged(nameof(Controller)); }
    }
    public MachineControllerTypeTemplateItems()
    {
    }
    /// <summary>
    /// Keeps the controller object and copies its name once, so later name changes on that object
    /// do not show.
    /// </summary>
    public void SetMachineControllerTemplateData(MachineControllerType machinecontroller)
    {
        machinecontroller1 = machinecontroller;
        Controller = machinecontroller.MachineControllerName;
    }
}
