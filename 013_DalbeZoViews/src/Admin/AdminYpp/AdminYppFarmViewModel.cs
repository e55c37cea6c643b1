using CropRecordsPCL;
using CropRecordsPCL.ValueObjects;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.Admin.AdminYpp;

/// <summary>
/// One farm row of the yield export screen; ticked farms go into the export.
/// </summary>
[SRDITransient]
public class AdminYppFarmViewModel : ViewModelBase
{
	private string _farmName = "";
	private bool _farmSelected;

	public Guid FarmID { get; private set; } = Guid.Empty;

	public string FarmName
	{
		get => _farmName;
		set => SetProperty(ref _farmName, value);
	}

	public bool FarmSelected
	{
		get => _farmSelected;
		set => SetProperty(ref _farmSelected, value);
	}

	public void SetApp(CropRecordsApp app, string farmName, FarmID farmID)
	{
		App = app;
		FarmName = farmName;
		FarmID = farmID.Value;
	}
}
