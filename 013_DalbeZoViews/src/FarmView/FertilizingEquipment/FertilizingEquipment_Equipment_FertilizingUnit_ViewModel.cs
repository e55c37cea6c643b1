/*
 * Backs the editor for one stored fertilizing unit. SetFertilizerUnitItem must run first, because
 * it binds the unit, database info and farm that every setter, loader and command reads
 * afterwards. Most property setters write straight through to the unit: they reload it and save
 * only when the stored value differs. Choosing a template through FertilizerManufacturer2 copies
 * its manufacturer, model and meter type onto the unit, then rebuilds the meter brand and model
 * choices from the template's meters. The config list is filled once from storage and afterwards
 * changes only through config Create and Destroy notifications for this unit.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

/// <inheritdoc />
public class FertilizingEquipment_Equipment_FertilizingUnit_ViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Template last chosen through FertilizerManufacturer2; it stays null until one is chosen.
    /// </summary>
    private FertilizingUnitTemplate fertilizingunittemplate = null;
    /// <summary>
    /// Stored unit being edited; it is null until SetFertilizerUnitItem runs, so any setter used
    /// earlier fails when it dereferences it.
    /// </summary>
    public FertilizingUnit fertilizingUnit;
    /// <summary>
    /// Database info for the pick-list queries and the config view models; the Controller setter
    /// and configs created from notifications use farm1.DBInfo instead.
    /// </summary>
    public DBInfo dbinfo;

    /// <summary>
    /// Farm handed to each config view model; its DBInfo serves controller lookups and configs
    /// loaded from Create notifications.
    /// </summary>
    private Farm_Desktop farm1;

    private string manufacturer;
    private string model;
    private string operation;
    private string controller;
    private string meterType;
    private string meterBrand;
    private string meterModel;
    private string applicatortype;
    private string applicatorwidth;
    private bool sectionalControl;

    private ICommand addConfigCommand;
    private RelayCommand<ViewModelBaseWPF> chooseControllerCommand;

    #endregion

    /// <summary>
    /// One view model per config of the unit, filled by SetFertilizerUnitItem and kept current by
    /// On_FertilizingUnitConfig_Event.
    /// </summary>
    public BindingList<FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel> FertilizingUnit_Configs { get; set; }

    public BindingList<FertilizerEquipmentLoadFertilizerUnitTemplateData> FertilizingUnitTemplateLists {  get; set; } 

    public BindingList<FertilizerEquipmentLoadFertilizerUnitTemplateMeterdata> FertilizingUnittemplateFertilerMeterItemlists { get; set; }

    public BindingList<MachineControllerTypeTemplateItems> ControllerItemLists { get; set; }

    public BindingList<string> MetertypeItemLists { get; set; }

    public BindingList<string> MeterbrandItemLists { get; set; }

    /// <summary>
    /// Model choices: the MeterBrand setter appends the chosen brand's models here, and the
    /// template path clears the list and refills it from the template's meters.
    /// </summary>
    public BindingList<string> MeterModelItemLists { get; set; }

    /// <summary>
    /// Raw manufacturer of every stored fertilizer meter, duplicates included;
    /// LoadMeterbrandItemLists reduces it to distinct sorted names for MeterbrandItemLists.
    /// </summary>
    public BindingList<string> MeterbrandItemListsByManufacture { get; set; }

    public BindingList<string> ApplicatortypeItemLists { get; set; }

    /// <summary>
    /// Fixed set of fertilizer operations offered for Operation, taken from shared constants rather
    /// than from the database.
    /// </summary>
    public FrozenSet<string> OperationItemsSource { get; private set; }

    /// <inheritdoc />
    public FertilizingEquipment_Equipment_FertilizingUnit_ViewModel()
        : base()
    {
        FertilizingUnit_Configs = new BindingList<FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel>();

        ControllerItemLists  = [];
        MetertypeItemLists = new BindingList<string>();
        MeterbrandItemLists = new BindingList<string>();
        MeterModelItemLists = new BindingList<string>();
        MeterbrandItemListsByManufacture = new BindingList<string>();
        ApplicatortypeItemLists = new BindingList<string>();

        OperationItemsSource = SwatConstants.VariableRatePrescriptions.FertilizerEquipmentOperations.All;

        FertilizingUnitTemplateLists = new BindingList<FertilizerEquipmentLoadFertilizerUnitTemplateData>();

        FertilizingUnittemplateFertilerMeterItemlists = new BindingList<FertilizerEquipmentLoadFertilizerUnitTemplateMeterdata>();
    }

    #region properties
    public string Manufacturer
    {
        get { return manufacturer; }
        set
        {
            manufacturer = value;
            OnPropertyChanged("Manufacturer");
            // The unit is reloaded before the comparison, so the check runs against the stored
            // value and the save happens only when that value differs; setting the value already
            // stored writes nothing. Model, Operation, MeterType, MeterBrand, MeterModel and
            // SectionalControl follow the same pattern.
            fertilizingUnit.Reload();
            if (fertilizingUnit.Manufacturer != manufacturer)
            {
                fertilizingUnit.Manufacturer = manufacturer;
                fertilizingUnit.Save();
            }
        }
    }

    public string Model
    {
        get { return model; }
        set
        {
            model = value;
            OnPropertyChanged("Model");
            fertilizingUnit.Reload();
            if (fertilizingUnit.Model != model)
            {
                fertilizingUnit.Model = model;
                fertilizingUnit.Save();
            }
        }
    }

    public string Operation
    {
        get { return operation; }
        set
        {
            operation = value;
            OnPropertyChanged("Operation");
            fertilizingUnit.Reload();
            // The view model's Operation maps to the unit's FertilizerOperation.
            if (fertilizingUnit.FertilizerOperation != operation)
            {
                fertilizingUnit.FertilizerOperation = operation;
                fertilizingUnit.Save();
            }
        }
    }

    public string Controller
    {
        get { return controller; }
        set
        {
            controller = value;
            OnPropertyChanged("Controller");
            fertilizingUnit.Reload();
            if(fertilizingUnit.MachineControllerName != controller)
            {
                // The type ID is cleared before the lookup, so a name with no stored controller
                // type leaves Guid.Empty rather than the previous controller's ID.
                fertilizingUnit.MachineControllerTypeID = Guid.Empty;
                fertilizingUnit.MachineControllerName = controller;
                // The lookup is by name in the farm's database; only a type that exists there
                // supplies its ID.
                MachineControllerType controllerType = MachineControllerType_Manager.GetMachineControllerTypeByName(farm1.DBInfo, controller);
                if (controllerType != null && controllerType.ExistsInDatabase)
                {
                    fertilizingUnit.MachineControllerTypeID = controllerType.MachineControllerTypeID;
                }
                fertilizingUnit.Save();
            }
            
        }
    }

    public string MeterType
    {
        get { return meterType; }
        set
        {
            meterType = value;
            OnPropertyChanged("MeterType");
            fertilizingUnit.Reload();
            if (fertilizingUnit.MeterType != meterType)
            {
                fertilizingUnit.MeterType = meterType;
                fertilizingUnit.Save();
            }
        }
    }

    public string MeterBrand
    {
        get { return meterBrand; }
        set
        {
            meterBrand = value;
            OnPropertyChanged("MeterBrand");
            // An empty brand skips the model lookup, so clearing the brand, as
            // FertilizerManufacturer2 does, loads no models; a non-empty brand appends its models
            // to whatever MeterModelItemLists already holds.
            if(MeterBrand != "")
            {
                LoadMeterModelItemLists(MeterBrand);
            }
            fertilizingUnit.Reload();
            if (fertilizingUnit.MeterBrand != meterBrand)
            {
                fertilizingUnit.MeterBrand = meterBrand;
                fertilizingUnit.Save();
            }
        }
    }

    public string MeterModel
    {
        get { return meterModel; }
        set
        {
            meterModel = value;
            OnPropertyChanged("MeterModel");
            fertilizingUnit.Reload();
            if (fertilizingUnit.MeterModel != meterModel)
            {
                fertilizingUnit.MeterModel = meterModel;
                fertilizingUnit.Save();
            }
        }
    }

    /// <summary>
    /// Applicatortype and Applicatorwidth only update the view model and notify; unlike the other
    /// setters, they never reload or save the unit.
    /// </summary>
    public string Applicatortype
    {
        get { return applicatortype; }
        set
        {
            applicatortype = value;
            OnPropertyChanged("Applicatortype");
        }
    }

    public string Applicatorwidth
    {
        get { return applicatorwidth; }
        set
        {
            applicatorwidth = value;
            OnPropertyChanged("Applicatorwidth");
        }
    }

    public bool SectionalControl
    {
        get { return sectionalControl; }
        set
        {
            sectionalControl = value;
            OnPropertyChanged("SectionalControl");
            fertilizingUnit.Reload();
            if (fertilizingUnit.SectionalControl != sectionalControl)
            {
                fertilizingUnit.SectionalControl = sectionalControl;
                fertilizingUnit.Save();
            }
        }
    }

    #endregion

    /// <summary>
    /// Binds the view model to a unit and must run before any setter or loader. Most backing fields
    /// are assigned directly so that loading saves nothing, and the matching change notifications
    /// are raised afterwards; Controller, Applicatortype and Applicatorwidth go through their
    /// setters instead.
    /// </summary>
    public void SetFertilizerUnitItem(CropRecordsApp app, FertilizingUnit fertilizingUnit, DBInfo dbinfo, Farm_Desktop farm1)
    {
        this.fertilizingUnit = fertilizingUnit;
        this.App = app;
        this.dbinfo = dbinfo;
        this.farm1 = farm1;

        manufacturer = fertilizingUnit.Manufacturer;
        model = fertilizingUnit.Model;
        operation = fertilizingUnit.FertilizerOperation;
        // Going through the setter reloads the unit and saves only if the reloaded controller name
        // differs from the one just read.
        Controller = fertilizingUnit.MachineControllerName;
        meterType = fertilizingUnit.MeterType;
        meterBrand = fertilizingUnit.MeterBrand;
        meterModel = fertilizingUnit.MeterModel;
        Applicatortype = fertilizingUnit.ApplicatorType;
        // The stored width is held as text for binding.
        Applicatorwidth = fertilizingUnit.ApplicatorWidth.ToString();
        sectionalControl = fertilizingUnit.SectionalControl;

       

        this.RaisePropertyChanged("Manufacturer");
        this.RaisePropertyChanged("Operation");
        this.RaisePropertyChanged("SectionalControl");
        this.RaisePropertyChanged("MeterType");
        this.RaisePropertyChanged("MeterBrand");
        this.RaisePropertyChanged("MeterModel");

        // Configs are wrapped after farm1 and dbinfo are set above, because each wrapper is given
        // both.
        List<FertilizingUnitConfig> fertilizingunitconfigs = FertilizingUnit_Manager.FertilizingUnitConfigs(fertilizingUnit);
        for (int i = 0; i < fertilizingunitconfigs.Count; i++)
        {
            AddFertilizingUnitConfig(fertilizingunitconfigs[i]);
        }

        LoadControllerItemsLists();
        LoadMetertypeItemLists();
        LoadMeterbrandItemLists();
        LoadApplicatortypeItemLists();
        // Clears and rebuilds the template choices, handing each entry this view model.
        LoadFertilizerUnitTemplateData();
    }

    private void AddFertilizingUnitConfig(FertilizingUnitConfig fertilizingunitconfig)
    {
        FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel fertilizingunitconfigviewmodel = new FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel();
        fertilizingunitconfigviewmodel.SetFertilizingUnitConfig(fertilizingunitconfig, farm1, dbinfo);
        FertilizingUnit_Configs.Add(fertilizingunitconfigviewmodel);
    }

    public ICommand AddConfigCommand
    {
        get { return addConfigCommand ?? (addConfigCommand = new DelegateCommand(AddConfigAction)); }
    }

    private void AddConfigAction()
    {
        // Only a new config that refers to this unit is saved here. FertilizingUnit_Configs is not
        // touched; it gains an entry only when a matching Create notification reaches
        // On_FertilizingUnitConfig_Event.
        FertilizingUnitConfig fertunitconfig = new FertilizingUnitConfig(fertilizingUnit.DBInfo) { FertilizingUnitID = fertilizingUnit.FertilizingUnitID};
        fertunitconfig.Save();
    }

    public void LoadControllerItemsLists()
    {
        MachineControllerType controllertype = new MachineControllerType(dbinfo);
        // Each returned controller type becomes a template item, appended to whatever
        // ControllerItemLists already holds.
        List<MachineControllerType> machinecontrollertypelists = MachineControllerType_Manager.MachineControllerTypes(dbinfo, false);
        foreach (MachineControllerType machinecontrollertype in machinecontrollertypelists)
        {
            MachineControllerTypeTemplateItems controllertemplateitem = new MachineControllerTypeTemplateItems();
            controllertemplateitem.SetMachineControllerTemplateData(machinecontrollertype);
            ControllerItemLists.Add(controllertemplateitem);
        }
    }

    public void LoadMetertypeItemLists()
    {
        FertilizerMeterType fertilizermetertype = new FertilizerMeterType(dbinfo);
        // Each stored meter type adds its MeterType text; the list is not cleared here, which is
        // why the template path clears it before calling this.
        List<FertilizerMeterType> fertilizermetertypelists = FertilizerMeterType_Manager.FertilizerMeterTypes(dbinfo, false);
        foreach (FertilizerMeterType metertype in fertilizermetertypelists)
        {
            MetertypeItemLists.Add(metertype.MeterType);
        }
    }

    public void LoadMeterbrandItemLists()
    {
        FertilizerMeter fertilizermeter = new FertilizerMeter(dbinfo);
        List<FertilizerMeter> fertilizermeterlists = FertilizerMeter_Manager.FertilizerMeters(dbinfo, false);
        foreach (FertilizerMeter meter in fertilizermeterlists)
        {
            MeterbrandItemListsByManufacture.Add(meter.Manufacturer);
        }

        // Grouping by name and keeping each key gives distinct names in order: for manufacturers
        // B, A, B the brand list gains A, then B.
        List<string> MeterbrandItemLists1 = MeterbrandItemListsByManufacture.GroupBy(x => x.ToString()).OrderBy(newGroup => newGroup.Key).Select(newGroup => newGroup.Key).ToList();
        MeterbrandItemLists1.Sort();
        foreach (string density in MeterbrandItemLists1)
        {
            MeterbrandItemLists.Add(density);
        }
    }

    /// <summary>
    /// Re-queries all stored meters and appends the Model of each meter whose Manufacturer equals
    /// item exactly; an item with no match adds nothing.
    /// </summary>
    public void LoadMeterModelItemLists(string item)
    {
        FertilizerMeter fertilizermeter = new FertilizerMeter(dbinfo);
        List<FertilizerMeter> fertilizermeterlists = FertilizerMeter_Manager.FertilizerMeters(dbinfo, false);
        foreach (FertilizerMeter meter in fertilizermeterlists)
        {
            if (item == meter.Manufacturer)
            {
                MeterModelItemLists.Add(meter.Model);
            }

        }
    }

    public void LoadApplicatortypeItemLists()
    {
        List<FertilizerApplicatorType> fertilizerapplicatortypelists = FertilizerApplicatorType_Manager.FertilizerApplicatorTypes(dbinfo, false);
        foreach (FertilizerApplicatorType applicatortype in fertilizerapplicatortypelists)
        {
            ApplicatortypeItemLists.Add(applicatortype.ApplicatorType);
        }
    }

    private FertilizerEquipmentLoadFertilizerUnitTemplateData fertilizermanufacturer2 = null;
    public FertilizerEquipmentLoadFertilizerUnitTemplateData FertilizerManufacturer2
    {
        get { return fertilizermanufacturer2; }
        set
        {
            fertilizermanufacturer2 = value;
            OnPropertyChanged("FertilizerManufacturer2");
            // Manufacturer and Model go through their setters, so each is saved to the unit when
            // it differs. A null value throws here, after the field is set and notified but before
            // anything is saved.
            Manufacturer = FertilizerManufacturer2.fertilizingunittemplate.Manufacturer;
            Model = FertilizerManufacturer2.fertilizingunittemplate.Model;
            fertilizingunittemplate = FertilizerManufacturer2.fertilizingunittemplate;

            // MeterType is set, which saves it, before its item list is cleared; the list is then
            // refilled from the stored meter types.
            MeterType = FertilizerManufacturer2.fertilizingunittemplate.MeterType;
            MetertypeItemLists.Clear();
            LoadMetertypeItemLists();

            

            // Clearing brand and model saves empty values when the unit held others, and the empty
            // brand stops the MeterBrand setter from loading models; both lists are then emptied
            // so that only the template's meters appear.
            MeterBrand = "";
            MeterModel = "";
            MeterbrandItemLists.Clear();
            MeterModelItemLists.Clear();

            // Refills the brand and model choices from the template's meters.
            SetFertilizerUnitTemplateFertilizerMeter(FertilizerManufacturer2.fertilizingunittemplate);
        }
    }

    public void LoadFertilizerUnitTemplateData()
    {
        // The list is cleared first, so calling this again replaces the template entries instead
        // of adding to them.
        FertilizingUnitTemplateLists.Clear();

        List<FertilizingUnitTemplate> FertilizerUnittemplates = FertilizingUnitTemplate_Manager.FertilizingUnitTemplates(dbinfo);
        foreach(FertilizingUnitTemplate unittemplate in FertilizerUnittemplates)
        { 
            FertilizerEquipmentLoadFertilizerUnitTemplateData ManTemplateData = new FertilizerEquipmentLoadFertilizerUnitTemplateData();
            ManTemplateData.Loaddata(unittemplate, dbinfo, this);
            FertilizingUnitTemplateLists.Add(ManTemplateData);
        }
    }

    public void SetFertilizerUnitTemplateFertilizerMeter(FertilizingUnitTemplate fertilizingunittemplate)
    {
        // Each meter entry of the template is expanded into its stored meters; a template with no
        // meter entries leaves the brand and model choices empty.
        List<FertilizingUnitTemplateFertilizerMeter> unittemplatefertilizermeterlists = FertilizingUnitTemplate_Manager.FertilizingUnitTemplateFertilizerMeters(fertilizingunittemplate);
        foreach(FertilizingUnitTemplateFertilizerMeter fertunittemplatefertilizermeter in unittemplatefertilizermeterlists)
        {
            SetFertilizerMeterdata(fertunittemplatefertilizermeter);
        }
    }

    public void SetFertilizerMeterdata(FertilizingUnitTemplateFertilizerMeter fertunittemplatefertilizermeter)
    {
        // Obsolete meters are skipped. For every other meter, its brand and model are appended, so
        // a brand with two meters appears twice in the brand list.
        List<FertilizerMeter> fertilizermeterlists = FertilizingUnitTemplateFertilizerMeter_Manager.FertilizingUnitTemplateUniqFertilizerMeters(fertunittemplatefertilizermeter);
        foreach(FertilizerMeter fertilizermeter in fertilizermeterlists)
        {
            if(!fertilizermeter.Obsolete)
            {
                MeterbrandItemLists.Add(fertilizermeter.Manufacturer);
                MeterModelItemLists.Add(fertilizermeter.Model);
            }
        }

        
    }

    

    public RelayCommand<ViewModelBaseWPF> ChooseControllerCommand
    {
        get { return chooseControllerCommand ?? (chooseControllerCommand = new RelayCommand<ViewModelBaseWPF>(ChooseControllerAction)); }
    }

    /// <summary>
    /// An argument that is null or not a controller template item is ignored. The name and the type
    /// ID are each compared with the reloaded unit, and a single save covers either change.
    /// </summary>
    private async Task ChooseControllerAction(ViewModelBaseWPF? machinecontrollervm)
    {
        if(machinecontrollervm != null && machinecontrollervm is MachineControllerTypeTemplateItems)
        {
            MachineControllerTypeTemplateItems machinecontrollertemplateitems = (MachineControllerTypeTemplateItems)machinecontrollervm;

            Guid machineControllerTypeId = machinecontrollertemplateitems.machinecontroller1.MachineControllerTypeID;
            string machineName = machinecontrollertemplateitems.machinecontroller1.MachineControllerName;

            bool changed = false;

            fertilizingUnit.Reload();
            if(fertilizingUnit.MachineControllerName != machineName)
            {
                fertilizingUnit.MachineControllerName = machineName;
                changed = true;
            }

            if(fertilizingUnit.MachineControllerTypeID != machineControllerTypeId)
            {
                fertilizingUnit.MachineControllerTypeID = machineControllerTypeId;
                changed = true;
            }

            if(changed)
            {
                fertilizingUnit.Save();
                // The backing field is written directly and the change raised, so the Controller
                // setter's name lookup and second save do not run.
                controller = fertilizingUnit.MachineControllerName;
                this.RaisePropertyChanged("Controller");
            }

        }
    }

    #region Subscribe Events

    /// <summary>
    /// Method for Subscribing Events.
    /// </summary>
    public override void SubscribeEvents()
    {
        // The handler is added only while SubscribedToEvents is false; WeakEventManager holds it
        // weakly, so the notification source does not keep this view model alive.
        if (!SubscribedToEvents)
        {

            WeakEventManager<CREventSource, FertilizingUnitConfig_EventArgs>.AddHandler(App.crNotificationSource, "FertilizingUnitConfig_Event", this.On_FertilizingUnitConfig_Event);
            
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {

            WeakEventManager<CREventSource, FertilizingUnitConfig_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizingUnitConfig_Event", this.On_FertilizingUnitConfig_Event);
            
        }

        base.UnsubscribeEvents();
    }

    public void On_FertilizingUnitConfig_Event(object Source, FertilizingUnitConfig_EventArgs args)
    {
        // Notifications for other units are ignored, and of the verbs only Destroy and Create
        // change the list.
        if(fertilizingUnit.FertilizingUnitID == args.FertilizingUnitID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Removes the wrapper whose config has the notified ID.
                ViewModelBase_Manager.RemoveMatchingItems<FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel>(FertilizingUnit_Configs, args.FertilizingUnitConfigID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Loads the new config by ID from the farm's database before wrapping it.
                FertilizingUnitConfig fertilizingunitconfig = new FertilizingUnitConfig(farm1.DBInfo, args.FertilizingUnitConfigID);
                AddFertilizingUnitConfig(fertilizingunitconfig);
            }
        }
        

    }


    #endregion

    #region Dispose Managed State
    /// <summary>
    /// Method for Disposing Managed State.
    /// </summary>
    public override void Dispose()
    {
        // Only the four lists that hold view-model objects are cleared through the manager; the
        // string lists are left as they are.
        ViewModelBase_Manager.ClearBindingList<FertilizingEquipment_Equipment_FertilizingUnit_Config_ViewModel>(FertilizingUnit_Configs);
        ViewModelBase_Manager.ClearBindingList<FertilizerEquipmentLoadFertilizerUnitTemplateData>(FertilizingUnitTemplateLists);
        ViewModelBase_Manager.ClearBindingList<FertilizerEquipmentLoadFertilizerUnitTemplateMeterdata>(FertilizingUnittemplateFertilerMeterItemlists);
        ViewModelBase_Manager.ClearBindingList<MachineControllerTypeTemplateItems>(ControllerItemLists);

        base.Dispose();
    }

    #endregion
}
