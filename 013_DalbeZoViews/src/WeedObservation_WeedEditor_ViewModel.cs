/*
 * Drives a dialog that edits one weed observation detail through a chain of pick lists: weed type,
 * weed, stage, severity, then distribution. SetWeedObservationDetail must run first. It stores the
 * detail and its DBInfo, which the ID setters, list loaders and ChangesExist all read, then loads
 * the lookup lists and fills the fields. Tapping an item stores a value, whose setter may reload
 * the next list; the handler then hides that list and shows the next. Saving writes the fields
 * back into the same detail and calls its Save, and closing asks to save when any field differs
 * from that detail.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views;

public class WeedObservation_WeedEditor_ViewModel : ViewModelBase
{
	/// <summary>
	/// The detail being edited. It is both the baseline ChangesExist compares against and the
	/// object SaveChanges writes into, so after a save the two agree.
	/// </summary>
	private WeedObservationDetail _originalWeedObservationDetail;
	
	/// <summary>
	/// Taken from the detail in SetWeedObservationDetail; the ID setters and list loaders query the
	/// database with it, so they need that call first.
	/// </summary>
	private DBInfo _dbinfo;

	/// <summary>
	/// Passed with the weed type to WeedType_Manager.Weeds when Weeds is filled; set from the farm,
	/// with "Canada" kept when the farm's country is empty.
	/// </summary>
	private string _country = "Canada";

	private string _weedType = "";
	public string WeedType
	{
		get => _weedType;

		set => SetProperty(ref _weedType, value, () => WeedType);
	}

    public BindingList<WeedEditor_WeedType> WeedTypes { get; set;}


	private Guid _weedTypeId = Guid.Empty;
	/// <summary>
	/// A non-empty ID reads the type from the database, copies its name into WeedType and refills
	/// Weeds for it; Guid.Empty clears the name and empties Weeds. WeedID is left as is, so a weed
	/// picked earlier stays selected until a new one is tapped.
	/// </summary>
	public Guid WeedTypeID
	{
		get => _weedTypeId;
		set
		{
			_weedTypeId = value;
			if (WeedTypeID != Guid.Empty)
			{
				WeedType weedtype = new WeedType(_dbinfo, WeedTypeID);
				WeedType = weedtype.WeedTypeName;
				GetWeeds(weedtype);
			}
			else
			{
				WeedType = "";
				GetWeeds(null);
			}
		}
	}


	private string _weed = "";
	/// <summary>
	/// The free-text setter first sets WeedID to Guid.Empty, whose setter blanks the name and
	/// empties Stages, and then stores the new name. Example: with a weed picked, typing "Thistle"
	/// leaves WeedID empty, Stages empty and WeedName "Thistle".
	/// </summary>
	public string WeedName
	{
		get
		{
			return _weed;
		}
		set
		{
			WeedID = Guid.Empty;
			SetProperty(ref _weed, value, () => WeedName);
		}
	}

	public BindingList<WeedEditor_Weed> Weeds { get; set; }

	/// <summary>
	/// Writes the same field as WeedName but skips the ID-clearing step, and it raises the WeedName
	/// change so bound views refresh. The WeedID setter uses this one because going through
	/// WeedName would set WeedID again and loop.
	/// </summary>
	public string WeedName2
	{
		get
		{
			return _weed;
		}
		set
		{
			SetProperty(ref _weed, value, () => WeedName);
		}
	}

	private Guid _weedId = Guid.Empty;
	public Guid WeedID
	{
		get => _weedId;
		// A non-empty ID loads the weed, puts its name into the shared name field and fills Stages
		// with its stages; Guid.Empty blanks the name and empties Stages. WeedTypeID is not
		// changed here.
		set
		{
			_weedId = value;
			if (WeedID != Guid.Empty)
			{
				Weed weed = new Weed(_dbinfo, WeedID);
				WeedName2 = weed.WeedName;
				GetWeedStages(weed);
			}
			else
			{
				WeedName2 = "";
				GetWeedStages(null);
			}
		}
	}


	private string _stage = "";
	public string Stage
	{
		get => _stage;

		set => SetProperty(ref _stage, value, () => Stage);
	}

    public BindingList<string> Stages { get; set; }


    private string _severity = "";
	public string Severity
	{
		get => _severity;

		set => SetProperty(ref _severity, value, () => Severity);
	}

    public BindingList<string> Severities { get; set; }

    private string _distribution = "";
	public string Distribution
	{
		get => _distribution;

		set => SetProperty(ref _distribution, value, () => Distribution);
	}

    public BindingList<string> Distributions { get; set; }

    /// <summary>
    /// Each pick list has one visibility flag. The pick commands toggle it, and the selection
    /// handlers hide one list and show the next.
    /// </summary>
    private bool _WeedTypesVisible;
    public bool WeedTypesVisible
    {
        get
        {
            return _WeedTypesVisible;
        }
        set
        {
            SetProperty(ref _WeedTypesVisible, value, () => WeedTypesVisible);
        }
    }

    private bool _weedsVisible;
    public bool WeedsVisible
    {
        get
        {
            return _weedsVisible;
        }
        set
        {
            SetProperty(ref _weedsVisible, value, () => WeedsVisible);
        }
    }

    private bool _StagesVisible;
    public bool StagesVisible
    {
        get
        {
            return _StagesVisible;
        }
        set
        {
            SetProperty(ref _StagesVisible, value, () => StagesVisible);
        }
    }

    private bool _SeveritiesVisible;
    public bool SeveritiesVisible
    {
        get
        {
            return _SeveritiesVisible;
        }
        set
        {
            SetProperty(ref _SeveritiesVisible, value, () => SeveritiesVisible);
        }
    }

    private bool _DistributionsVisible;
    public bool DistributionsVisible
    {
        get
        {
            return _DistributionsVisible;
        }
        set
        {
            SetProperty(ref _DistributionsVisible, value, () => DistributionsVisible);
        }
    }

    /// <summary>
    /// Creates the empty lists once. This class then clears and refills them in place rather than
    /// replacing them, so bindings to them keep working.
    /// </summary>
    public WeedObservation_WeedEditor_ViewModel()
	{
        WeedTypes = new BindingList<WeedEditor_WeedType>();
        Weeds = new BindingList<WeedEditor_Weed>();
        Stages = new BindingList<string>();
        Severities = new BindingList<string>();
        Distributions = new BindingList<string>();
    }

	/// <summary>
	/// Set _dbinfo first, because every setter and loader below queries with it. Set _country
	/// before WeedTypeID, because GetWeeds passes it on.
	/// </summary>
	public void SetWeedObservationDetail(WeedObservationDetail weedObservationDetail)
	{
		_originalWeedObservationDetail = weedObservationDetail;
		_dbinfo = weedObservationDetail.DBInfo;

        WeedObservation w = new WeedObservation(_dbinfo, weedObservationDetail.WeedObservationID);
        CropPlanting c = w.CropPlanting;
        _country = c.Farm.Country;
        if (_country == "")
        {
            _country = "Canada";
        }

        // Takes the type name stored in the detail. When the detail has a weed ID, setting
        // WeedTypeID below replaces this with the type's name from the database.
        WeedType = weedObservationDetail.WeedType;

		WeedTypes.Clear();
		foreach (WeedType weedType in Common.WeedTypes(_dbinfo))
		{
			WeedTypes.Add(new WeedEditor_WeedType() {WeedTypeName = weedType.WeedTypeName, WeedTypeID = weedType.WeedTypeID});
        }

        Weeds.Clear();
        // With a stored weed, WeedID loads its name and stages, and then the weed's own type is
        // selected so that Weeds is filled for it. Without one, only the free-text name is
        // restored, and Weeds stays empty.
        if (weedObservationDetail.WeedID != Guid.Empty)
        {
			WeedID = weedObservationDetail.WeedID;
			Weed weed = new Weed(_dbinfo, weedObservationDetail.WeedID);
			Guid name = weed.WeedTypeID;
            WeedTypeID = name;

        }
        else
		{
			WeedID = Guid.Empty;
            // Restores the stored free-text name through WeedName2, which does not run the
            // ID-clearing step again.
            WeedName2 = weedObservationDetail.WeedName;
        }

		Distributions.Clear();
        foreach (WeedDistribution distribution in Common.WeedDistributions(_dbinfo))
        {
            Distributions.Add(distribution.Distribution);
        }

        Severities.Clear();
        foreach (WeedSeverity severity in Common.WeedSeverities(_dbinfo))
        {
            Severities.Add(severity.Severity);
        }

        // These are set after the lists load. They are plain strings and need not match any list
        // entry.
        Stage = weedObservationDetail.WeedStage;
		Severity = weedObservationDetail.Severity;
		Distribution = weedObservationDetail.Distribution;
    }


	/// <summary>
	/// Does nothing when ChangesExist is false. Otherwise it copies all six fields onto the
	/// original detail and calls its Save.
	/// </summary>
	public void SaveChanges()
	{
		if (ChangesExist() == false){ return; }

		_originalWeedObservationDetail.WeedID = WeedID;
		_originalWeedObservationDetail.WeedName = WeedName;
		_originalWeedObservationDetail.Distribution = Distribution;
		_originalWeedObservationDetail.Severity = Severity;
		_originalWeedObservationDetail.WeedStage = Stage;
		_originalWeedObservationDetail.WeedType = WeedType;
		_originalWeedObservationDetail.Save();
	}


	/// <summary>
	/// Field-by-field comparison with the detail. String != compares by ordinal value, so null and
	/// "" count as different.
	/// </summary>
	public bool ChangesExist()
	{
		if (WeedID != _originalWeedObservationDetail.WeedID){ return true; }
		if (WeedName != _originalWeedObservationDetail.WeedName) { return true; }
		if (Distribution != _originalWeedObservationDetail.Distribution){ return true; }
		if (Severity != _originalWeedObservationDetail.Severity){ return true; }
		if (Stage != _originalWeedObservationDetail.WeedStage) { return true; }
		if (WeedType != _originalWeedObservationDetail.WeedType){ return true; }

		return false;
	}


	/// <summary>
	/// Empties Stages, then refills it from WeedManager.WeedStages when a weed is given; null
	/// leaves it empty.
	/// </summary>
	private void GetWeedStages(Weed weed)
	{
		Stages.Clear();
		if (weed != null)
		{
            foreach (WeedStage weedStage in WeedManager.WeedStages(weed))
            {
                Stages.Add(weedStage.Stage);
            }
        }
    }

	/// <summary>
	/// Same pattern for Weeds: emptied, then filled with the type's weeds for _country, each
	/// wrapped as a name/ID pair.
	/// </summary>
	private void GetWeeds(WeedType weedtype)
	{
		Weeds.Clear();
		if (weedtype != null)
		{
			foreach (Weed w in WeedType_Manager.Weeds(weedtype, _country))
			{
                Weeds.Add(new WeedEditor_Weed() {WeedName = w.WeedName, WeedID = w.WeedID});
            }
        }
	}


	#region IPickListUser
	private ICommand pickWeedTypeCommand;
	/// <summary>
	/// Created on first read and cached, like the other commands. Each pick command only flips its
	/// own list's visibility.
	/// </summary>
	public ICommand PickWeedTypeCommand
	{
        get
        {
            if (pickWeedTypeCommand == null)
            {
                pickWeedTypeCommand = new DelegateCommand(PickWeedTypeAction);
            }
            return pickWeedTypeCommand;
        }
    }

	private void PickWeedTypeAction()
	{
		WeedTypesVisible = !WeedTypesVisible;
	}

    private ICommand pickWeedCommand;
    public ICommand PickWeedCommand
    {
        get
        {
            if (pickWeedCommand == null)
            {
                pickWeedCommand = new DelegateCommand(PickWeedAction);
            }
            return pickWeedCommand;
        }
    }

	private void PickWeedAction()
	{
		WeedsVisible = !WeedsVisible;
	}

    private ICommand pickStageCommand;
    public ICommand PickStageCommand
    {
        get
        {
            if (pickStageCommand == null)
            {
                pickStageCommand = new DelegateCommand(PickStageAction);
            }
            return pickStageCommand;
        }
    }

	private void PickStageAction()
	{
		StagesVisible = !StagesVisible;
	}

    private ICommand pickSeverityCommand;
    public ICommand PickSeverityCommand
    {
        get
        {
            if (pickSeverityCommand == null)
            {
                pickSeverityCommand = new DelegateCommand(PickSeverityAction);
            }
            return pickSeverityCommand;
        }
    }

	private void PickSeverityAction()
	{
		SeveritiesVisible = !SeveritiesVisible;
	}

    private ICommand pickDistributionCommand;
    public ICommand PickDistributionCommand
    {
        get
        {
            if (pickDistributionCommand == null)
            {
                pickDistributionCommand = new DelegateCommand(PickDistributionAction);
            }
            return pickDistributionCommand;
        }
    }

	private void PickDistributionAction()
	{
		DistributionsVisible = !DistributionsVisible;
	}
    #endregion


    #region ListTappedCommands
    private RelayCommand<WeedEditor_WeedType> _weedTypeSelectedCommand;
	/// <summary>
	/// Each handler stores the tapped item, hides its list and opens the next one, so picks step
	/// through type, weed, stage, severity and distribution. None of them awaits anything, so each
	/// finishes synchronously.
	/// </summary>
	public RelayCommand<WeedEditor_WeedType> WeedTypeSelectedCommand
	{
		get { return _weedTypeSelectedCommand ?? (_weedTypeSelectedCommand = new RelayCommand<WeedEditor_WeedType>(WeedTypeSelectedPressed)); }
	}
	private async Task WeedTypeSelectedPressed(WeedEditor_WeedType weedType)
	{
		// Setting the ID reloads WeedType and Weeds before the weed list is shown.
		WeedTypeID = weedType.WeedTypeID;
		WeedTypesVisible = false;
		WeedsVisible = true;
	}

    private RelayCommand<WeedEditor_Weed> _weedSelectedCommand;
    public RelayCommand<WeedEditor_Weed> WeedSelectedCommand
    {
        get { return _weedSelectedCommand ?? (_weedSelectedCommand = new RelayCommand<WeedEditor_Weed>(WeedSelectedPressed)); }
    }
    private async Task WeedSelectedPressed(WeedEditor_Weed weed)
    {
        // Loads the weed's name and its Stages before the stage list opens.
        WeedID = weed.WeedID;
        WeedsVisible = false;
        StagesVisible = true;
    }

    private RelayCommand<string> _stageSelectedCommand;
    public RelayCommand<string> StageSelectedCommand
    {
        get { return _stageSelectedCommand ?? (_stageSelectedCommand = new RelayCommand<string>(StageSelectedPressed)); }
    }
    private async Task StageSelectedPressed(string stage)
    {
        Stage = stage;
        StagesVisible = false;
        SeveritiesVisible = true;
    }

    private RelayCommand<string> _severitySelectedCommand;
    public RelayCommand<string> SeveritySelectedCommand
    {
        get { return _severitySelectedCommand ?? (_severitySelectedCommand = new RelayCommand<string>(SeveritySelectedPressed)); }
    }
    private async Task SeveritySelectedPressed(string severity)
    {
        Severity = severity;
        SeveritiesVisible = false;
        DistributionsVisible = true;
    }

    private RelayCommand<string> _distributionSelectedCommand;
    public RelayCommand<string> DistributionSelectedCommand
    {
        get { return _distributionSelectedCommand ?? (_distributionSelectedCommand = new RelayCommand<string>(DistributionSelectedPressed)); }
    }
    /// <summary>
    /// Last step of the chain: it closes its list and opens nothing else.
    /// </summary>
    private async Task DistributionSelectedPressed(string distribution)
    {
        Distribution = distribution;
        DistributionsVisible = false;
    }
    #endregion

    #region saveCommand & Cancel Command
    ICommand _saveCommand;
    public ICommand SaveCommand
    {
        get 
        {
            if (_saveCommand == null)
            {
                _saveCommand = new DelegateCommand(SaveCommandAction);
            }

            return _saveCommand; 
        }
    }
        
    /// <summary>
    /// Saves, which does nothing when there are no changes, then closes. Because the save writes
    /// into the baseline, ChangesExist is false afterwards.
    /// </summary>
    private void SaveCommandAction()
	{
		SaveChanges();
		CloseParentWindow();
	}

    ICommand _cancelCommand;
    public ICommand CancelCommand
    {
        get 
        {
            if (_cancelCommand == null)
            {
                // Cancel only closes the window. It does not revert the edited fields.
                _cancelCommand = new DelegateCommand(CloseParentWindow);
            }

            return _cancelCommand; 
        }
    }

        
    /// <summary>
    /// Asks Yes/No only when ChangesExist is true: Yes saves and No discards. It returns true in
    /// every case, whatever the answer.
    /// </summary>
    public override bool WindowWillClose()
    {
        if (ChangesExist())
        {
            MessageBoxResult result = MessageBox.Show("Save Changes?", "Unsaved Changes Found", MessageBoxButton.YesNo);
            if (MessageBoxResult.Yes == result)
            {
                SaveChanges();
            }
        }
        return true;
    }
    #endregion
}
