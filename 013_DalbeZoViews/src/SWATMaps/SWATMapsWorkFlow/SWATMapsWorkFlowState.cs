/*
 * Holds the working state behind the SWAT maps workflow view: it resolves a SwatMapsGenerator from
 * the service provider, loads preferences, follows the field selector and keeps the shared
 * SWATMapsWorkFlowStatus current. SetData must run first, because it assigns the field selector
 * and status that every other member reads. Hardware details are gathered through a small
 * lock-free state machine: SetData marks the work as pending, and repeated ApplyPending calls
 * first start a background thread that reads WMI and memory figures, then copy the result into
 * Status once that thread reports it has finished. The two Add methods post history and
 * performance records to the server and turn any failure into false.
 */
using System.Management;
using System.Reflection;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.SwatMaps.WorkFlow;
using Microsoft.Extensions.DependencyInjection;
using static DalbeZo.GlobalState;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

[SRDITransient]
public class SWATMapsWorkFlowState : ViewModelBase
{
    private ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// Steps of the hardware-details exchange, in order: None, Pending, GettingHardwareDetails,
    /// HardwareDetailsAvailable, ApplyingHardwareDetails, then back to None.
    /// </summary>
    private enum PendingStates
    {
        None,
        Pending,
        GettingHardwareDetails,
        HardwareDetailsAvailable,
        ApplyingHardwareDetails
    }

    public ClientDeviceUser ClientDeviceUser
    {
        get => _clientDeviceUser;
    }

    private readonly MELLAREXServerConnection _serverConnection;
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Stores a PendingStates value as an int so that Interlocked can swap it atomically; it starts
    /// at 0, which is None.
    /// </summary>
    private int _pendingGetProcessorInformationState;
    // hardwareDetails holds the processor description and the low memory flag
    // default to no information available for both
    private (string Processors, bool IsLowMemory) hardwareDetails = (string.Empty, false);

    //constructor
    public SWATMapsWorkFlowState(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
        _serviceProvider = serviceProvider;
    }


    /// <summary>
    /// The order matters: Status and FieldSelectorViewModel must be assigned before
    /// UpdateFarmFieldRelatedStatus runs, because it writes to Status and reads the selected farm.
    /// </summary>
    public void SetData(FieldFileSelector_ViewModel fieldSelectorViewModel, SWATMapsWorkFlowStatus status)
    {
        SwatMapsGenerator = _serviceProvider.GetRequiredService<SwatMapsGenerator>();
        SwatMapsGenerator.SetData(ProcessorInformation(), new Topography_Wrapper_Factory_Windows(), new MessageBoxWrapperWinForms());
        LoadSwatMapsPreferences();
        FieldSelectorViewModel = fieldSelectorViewModel;
        // This subscription lets the field selector reach this object through the event; Dispose
        // removes it.
        FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
        Status = status;
        // Only marks the fetch as pending; the slow WMI work starts on a later ApplyPending call.
        GetProcessorInformation();
        UpdateFarmFieldRelatedStatus();
    }


    /// <summary>
    /// Each call moves the state machine at most one step, so it has to be called repeatedly. The
    /// first call after SetData turns Pending into GettingHardwareDetails and starts the thread.
    /// Calls made while the thread runs match neither branch and do nothing. The first call after
    /// the thread finishes copies the values into Status and resets the state to None.
    /// CompareExchange lets only one caller win each step.
    /// </summary>
    public void ApplyPending()
    {
        // if pending state is pending then set it to getting processor information
        if (Interlocked.CompareExchange(ref _pendingGetProcessorInformationState, (int)PendingStates.GettingHardwareDetails, (int)PendingStates.Pending) == (int)PendingStates.Pending)
        {
            //run a thread that will set the processor information
            new Thread(() =>
            {
                // The Interlocked.Exchange after this write is a full fence, so the thread that
                // later sees HardwareDetailsAvailable also sees the new tuple.
                hardwareDetails = GetHardwareDetails(SwatMapsGenerator);
                Interlocked.Exchange(ref _pendingGetProcessorInformationState, (int)PendingStates.HardwareDetailsAvailable);
            }).Start();
        }
        else if (Interlocked.CompareExchange(ref _pendingGetProcessorInformationState, (int)PendingStates.ApplyingHardwareDetails, (int)PendingStates.HardwareDetailsAvailable) == (int)PendingStates.HardwareDetailsAvailable)
        {
            //set the processor information
            Status.Processors = hardwareDetails.Processors;
            Status.IsLowMemory = hardwareDetails.IsLowMemory;

            //reset the pending state to none
            Interlocked.Exchange(ref _pendingGetProcessorInformationState, (int)PendingStates.None);
        }
    }

    /// <summary>
    /// Re-derives the prefix and folder text whenever the selector reports a new field.
    /// </summary>
    private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
    {
        UpdateFarmFieldRelatedStatus();

    }


    public FieldFileSelector_ViewModel FieldSelectorViewModel { get; private set; }


    public SWATMapsWorkFlowStatus Status { get; private set; }

    public SwatMapsGenerator SwatMapsGenerator { get; set; }


    public CropRecordsSwatMapsVectorized.SwatMapsPreferences SwatMapsPreferences { get; set; }


    public void LoadSwatMapsPreferences()
    {
       
        SwatMapsPreferences = CropRecordsSwatMapsVectorized.SwatMapsPreferences.Load();
    }

    /// <summary>
    /// Removing the handler stops the field selector from calling into this object after disposal.
    /// It relies on SetData having run, because FieldSelectorViewModel is only assigned there.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
        }
        catch (Exception e)
        {
            throw;
        }


        base.Dispose();

    }

    /// <summary>
    /// Moves the state only from None to Pending. In any other state, including while a fetch is
    /// running, the call does nothing, so a second thread is not started.
    /// </summary>
    private void GetProcessorInformation()
    {
        // if the pending state is none then set it to pending
        Interlocked.CompareExchange(ref _pendingGetProcessorInformationState, (int)PendingStates.Pending, (int)PendingStates.None);

    }

   
    /// <summary>
    /// This is an expensive operation, because it is long running, it is best to call it in a background thread so that the UI isn't blocked
    /// </summary>
    private static (string Processors, bool IsLowMemory) GetHardwareDetails(SwatMapsGenerator swatMapsGenerator)
    {
        // get number of CPUs (not cores)
        int numberOfCpus = 0;
        int numberOfCores = 0;
        int numberOfLogicalProcessors = 0;

        ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

        foreach (var o in searcher.Get())
        {
            var item = (ManagementObject)o;
            numberOfCpus = Convert.ToInt16(item["NumberOfProcessors"]);
        }


        //get number of cores from processors
        ManagementObjectSearcher coresSearcher = new ManagementObjectSearcher("Select * from Win32_Processor");

        int cores = 0;
      
        // Adds up the cores of each Win32_Processor instance; for example, two sockets with 6
        // cores each give 12.
        foreach (var o in coresSearcher.Get())
        {
            ManagementObject mo = (ManagementObject)o;
            var baseObject = (ManagementBaseObject)mo;

            cores = cores + int.Parse(baseObject.Properties["NumberOfCores"].Value.ToString());
        }

        numberOfCores = cores;


        //get number of logical processors (cores multiplied by hyperthreading)
        ManagementObjectSearcher logProcessorSearcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

        // Win32_ComputerSystem is queried again here for the logical processor count, which counts
        // hyperthreads.
        foreach (var o in logProcessorSearcher.Get())
        {
            var item = (ManagementObject)o;
            numberOfLogicalProcessors = Convert.ToInt16(item["NumberOfLogicalProcessors"]);

        }

        int processors = numberOfLogicalProcessors;

        //check if we have sufficient memory to process SWAT Maps

        //get memory
        int iswatMapsMinGMemorySetting = 2;
        int iswatMapsMemoryGBsPhysicalMemoryAvailable = Memory.GetGBOfComputerMemory(); // called once only
        
        // The threshold is 2 GB. A machine reporting 1 GB gives 1 < 2, so the result is true; a
        // machine reporting 2 GB gives false.
        bool isLowMemory = iswatMapsMemoryGBsPhysicalMemoryAvailable < iswatMapsMinGMemorySetting;
        //this is required before we do the topo modeller stuff
        SwatMapsGenerator.SetLowMemoryMode(isLowMemory);

        // build info stamp here 
        var version = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        var buildInfo = version + "." + numberOfCpus + "." + numberOfCores + "." + numberOfLogicalProcessors + "." + iswatMapsMemoryGBsPhysicalMemoryAvailable;
        return (buildInfo, isLowMemory);
    }

    private void UpdateFarmFieldRelatedStatus()
    {
        // There are three cases: with no farm selected the text is empty; a farm with a blank
        // prefix shows "Soil Sampling Prefix: missing"; a prefix of AB shows "Soil Sampling
        // Prefix: AB".
        Status.SoilSamplingPrefix = FieldSelectorViewModel.SelectedFarm == null
            ? string.Empty
            : "Soil Sampling Prefix: " +
              (string.IsNullOrWhiteSpace(FieldSelectorViewModel.SelectedFarm.SoilTestPrefix)
                  ? "missing"
                  : FieldSelectorViewModel.SelectedFarm.SoilTestPrefix);
        Status.WorkingFolder = "Current working folder is: " + FieldSelectorViewModel.GKFieldFolderPath;
    }

    /// <summary>
    /// Returns true only when the server answers with a non-null result whose Errors is false and
    /// whose Success is true. Every other outcome, including an exception inside the try block,
    /// gives false.
    /// </summary>
    public async Task<bool> AddSwatMapGenerationHistory(string description, LayerPrepResults layerPrepResults)
    {
        var retval = false;
        // This line runs before the try block, so a failure here reaches the caller instead of
        // becoming false.
        var company = _clientDeviceUser.Contact.Company;

        try
        {
            // Each call sends a new Guid and the current UTC ticks. SelectedGrower, SelectedFarm
            // and SelectedField must all be set; if any is null, the exception is caught and the
            // method returns false.
            var resultDTO = await SwatMapsGenerationAddHistoryRequest.SwatMapsGenerationAddHistory(
                _serverConnection,
                Guid.NewGuid(),
                company.CompanyID,
                FieldSelectorViewModel.SelectedGrower.CompanyID,
                FieldSelectorViewModel.SelectedFarm.FarmID,
                FieldSelectorViewModel.SelectedField.FieldID,
                DateTime.UtcNow.Ticks,
                description,
                "",
                layerPrepResults.NewGPSAcres,
                layerPrepResults.BillingArea,
                layerPrepResults.DemoArea
            );
            if (resultDTO != null)
            {
                if (!resultDTO.Errors)
                {
                    if (resultDTO.Success == true)
                    {
                        retval = true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // fail for now silently
        }

        return retval;

    }


    /// <summary>
    /// Follows the same pattern as AddSwatMapGenerationHistory: it is true only for a non-null,
    /// error-free, successful result. An exception after the company is read gives false.
    /// </summary>
    public async Task<bool> AddOperationsPerformanceRecord(string json, string operation, double elapsedSeconds)
    {
        var company = _clientDeviceUser.Contact.Company;

        try
        {
            var resultDTO = await AddOperationsPerformanceHistoryRequest.AddOperationsPerformanceHistory(
                _serverConnection,
                Guid.NewGuid(),
                company.CompanyID,
                FieldSelectorViewModel.SelectedGrower.CompanyID,
                FieldSelectorViewModel.SelectedFarm.FarmID,
                FieldSelectorViewModel.SelectedField.FieldID,
                DateTime.UtcNow.Ticks,
                json,
                operation,
                elapsedSeconds
            );
            if (resultDTO != null)
            {
                if (!resultDTO.Errors)
                {
                    if (resultDTO.Success == true)
                    {
                        return true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // fail for now silently
        }

        return false;

    }


}
