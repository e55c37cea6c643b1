using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminYpp;

/// <summary>
/// One crop year row of the yield export screen; ticked years go into the export.
/// </summary>
[SRDITransient]
public class AdminYppCropYearViewModel : ViewModelBase
{
	private int _cropYear;
	private bool _cropYearSelected;

	public int CropYear
	{
		get => _cropYear;
		set => SetProperty(ref _cropYear, value);
	}

	public bool CropYearSelected
	{
		get => _cropYearSelected;
		set => SetProperty(ref _cropYearSelected, value);
	}

	public void SetApp(CropRecordsApp app, int cropYear)
	{
		App = app;
		CropYear = cropYear;
	}
}
