/*
 * View model for the screen that deletes variable-rate prescriptions for one farm in bulk. SetApp
 * stores the farm, sets the header and fills a fixed list of four crop years. Setting CropYear
 * rebuilds one crop-planting group for each planting in that year, and each group builds its own
 * prescription rows. The delete command walks every group and row, gathers the selected
 * prescriptions, asks for confirmation, and calls Delete on each one. It removes no rows itself;
 * the groups drop rows when the matching Destroy events arrive.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

public class VariableRatePrescriptionsBatchDelete_View_ViewModel : ViewModelBase
{
    public override Type? WPFViewType() => typeof(VariableRatePrescriptionsBatchDelete_View);

    public BindingList<int> CropYears { get; set; } = [];

    public String FarmName { get { return farmName; } set { farmName = value; OnPropertyChanged("FarmName"); } }
    /// <summary>
    /// The setter rebuilds the groups before raising PropertyChanged, even when the same year is
    /// set again, so farm must already be set by SetApp.
    /// </summary>
    public Int32 CropYear { get { return cropYear; } set { cropYear = value; GetCropPlantings(cropYear); OnPropertyChanged("CropYear"); } }
    public BindingList<VariableRatePrescriptionsBatchDelete_View_CropPlanting_ViewModel> CropPlantings { get; set; } = [];

    private CropRecordsClientDB.Farm_Desktop farm;
    private String farmName = "";
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    private CropRecordsClientDB.Company company;

    private Int32 cropYear;

    public VariableRatePrescriptionsBatchDelete_View_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
    : base()
    {
        _clientDeviceUser = clientDeviceUser;
    }

    /// <summary>
    /// Must run before SubscribeEvents, because the subscriptions read App.crNotificationSource.
    /// </summary>
    public void SetApp(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm)
    {
        App = app;
        this.farm = farm;
        FarmName = farm.FarmName;
        HeaderText = $"Delete Prescriptions - {farm.FarmName}";
        company = _clientDeviceUser.Contact.Company;
        GetCropYears();
    }

    private void GetCropYears()
    {
        CropYears.Clear();
        CropRecordsClientDB.Farm_Manager.CropYearsPlanted(farm);
        // The year list is relative to today: in year N it holds N+1, N, N-1 and N-2, newest
        // first.
        Int32 currentYear = DateTime.Now.Year;
        CropYears.Add(currentYear + 1);
        CropYears.Add(currentYear);
        CropYears.Add(currentYear - 1);
        CropYears.Add(currentYear - 2);
        // Assigning the property rather than the field triggers GetCropPlantings, so the current
        // year's plantings load at once.
        CropYear = currentYear;
    }

    private void GetCropPlantings(Int32 cropYear)
    {
        CropPlantings.ClearBindingList();

        List<CropRecordsClientDB.CropPlanting> cpList = CropRecordsClientDB.Farm_Manager.GetCropPlantingsForCropYear(farm, cropYear);
        // The sort uses the CropPlanting type's own comparison, which sets the order of the groups
        // on screen.
        cpList.Sort();

        foreach (CropRecordsClientDB.CropPlanting cropPlanting in cpList)
        {
            // TabbedView must be copied before SetCropPlanting, because that call builds the rows
            // and hands this TabbedView on to each of them.
            VariableRatePrescriptionsBatchDelete_View_CropPlanting_ViewModel cropPlantingVM = new();
            cropPlantingVM.TabbedView = TabbedView;
            cropPlantingVM.SetCropPlanting(App, _clientDeviceUser, cropPlanting);
            CropPlantings.Add(cropPlantingVM);
        }
    }

    public override void SubscribeEvents()
    {
        if (!SubscribedToEvents)
        {
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
        }

        base.UnsubscribeEvents();
    }

    public void On_Farm_Event(Object Source, CropRecordsClientDB.Farm_EventArgs args)
    {
    }

    public void On_CropPlanting_Event(Object Source, CropRecordsClientDB.CropPlanting_EventArgs args)
    {
    }

    private DelegateCommand? deleteSelectedPrescriptionsCommand;
    public ICommand DeleteSelectedPrescriptionsCommand => deleteSelectedPrescriptionsCommand ??= new(DeleteSelectedPrescriptionsAction);

    /// <summary>
    /// Gathers selections from every group and row, so rows checked under different crop plantings
    /// are deleted together after one confirmation.
    /// </summary>
    private void DeleteSelectedPrescriptionsAction()
    {
        List<CropRecordsClientDB.VariableRatePrescription> prescriptionsToDelete = new();
        foreach (var cropPlantingVM in CropPlantings)
        {
            foreach (var prescriptionVM in cropPlantingVM.Prescriptions)
            {
                if (prescriptionVM.RowSelected)
                    prescriptionsToDelete.Add(prescriptionVM.prescription);
            }
        }

        // With nothing selected, the user gets a message and nothing is deleted.
        if (prescriptionsToDelete.Count > 0)
        {
            // Answering No leaves everything as it is; only Yes goes on to delete.
            if (MessageBox.Show($"Are you sure you want to delete these {prescriptionsToDelete.Count} prescriptions", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach(CropRecordsClientDB.VariableRatePrescription prescription in prescriptionsToDelete)
                {
                    // The collected list is walked instead of the bound rows, so any event-driven
                    // row removals caused by Delete do not change the collection being iterated.
                    prescription.Delete();
                }
            }
        }
        else
        {
            MessageBox.Show("No prescriptions selected", "Delete Failed!", MessageBoxButton.OK);
        }
    }

    public override void Dispose()
    {
        // Clears the groups before the base dispose, so the view stops showing them.
        CropPlantings.ClearBindingList();
        base.Dispose();
    }
}
