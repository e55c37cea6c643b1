/*
 * Backs the admin YPP screen: it builds a list of selectable crop years and a list of farms from
 * the server, then exports yield data for the selected combinations to a CSV file. SetApp fills
 * the crop years synchronously but starts the farm load on a background task without awaiting it,
 * so Farms may still be empty when SetApp returns. The download command fetches the yield data,
 * passes it through the profit calculator, saves it with AdminYPPYieldDataSaver and opens the
 * resulting file.
 */
using DalbeZo.Helper;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ValueObjects;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminYpp;

#region ViewModel

[SRDITransient]
public class AdminYppViewModel : ViewModelBase
{
	private readonly AdminYPPYieldDataSaver _adminYppYieldDataSaver;
	private readonly AdminYppProfitCalculator _adminYppProfitCalculator;

	private MELLAREXServerConnection _serverConnection;
	private readonly FileHelper _fileHelper;
	private readonly IServiceProvider _serviceProvider;

	public BindingList<AdminYppCropYearViewModel> CropYears { get; set; } = new BindingList<AdminYppCropYearViewModel>();
	public BindingList<AdminYppFarmViewModel> Farms { get; set; } = new BindingList<AdminYppFarmViewModel>();

    #region Constructor

    public override Type WPFViewType()
	{
		return typeof(AdminYppView);
	}

	public AdminYppViewModel(AdminYPPYieldDataSaver adminYppYieldDataSaver
		, AdminYppProfitCalculator adminYppProfitCalculator
		, MELLAREXServerConnection serverConnection
		, FileHelper fileHelper
		, IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		_adminYppYieldDataSaver = adminYppYieldDataSaver;
		_adminYppProfitCalculator = adminYppProfitCalculator;
		_serverConnection = serverConnection;
		_fileHelper = fileHelper;
		HeaderText = "Admin YPP";
	}


	public void SetApp(CropRecordsApp app)
	{
		App = app;
		LoadCropYears();
        _ = Task.Run(async () => { await LoadFarms(); });
	}

	#endregion Constructor

	private void LoadCropYears()
	{
		ViewModelBase_Manager.ClearBindingList<AdminYppCropYearViewModel>(CropYears);
		int curYear = DateTime.Now.Year;
		// The loop is inclusive at both ends, giving 11 years with the newest first; with a
		// current year of N the list runs N, N-1, down to N-10.
		int startYear = curYear - 10;



		for (int i = curYear; i >= startYear; i--)
		{
			var newCropRowViewModel = _serviceProvider.GetRequiredService<AdminYppCropYearViewModel>();
			newCropRowViewModel.SetApp(App, i);
			CropYears.Add(newCropRowViewModel);

		}

	}

	private async Task LoadFarms()
	{
		// LoadFarms runs inside Task.Run, so every change to the bound Farms list is wrapped in
		// RunOnUIThread.
		RunOnUIThread(() =>
		{
			ViewModelBase_Manager.ClearBindingList<AdminYppFarmViewModel>(Farms);
		});

		var adminGetYppFarmsResult = await AdminYppGetFarmsRequest.AdminYppGetFarms(_serverConnection);

		// A null result, a null farm list or an empty farm list all return early, which leaves
		// Farms cleared.
		if (adminGetYppFarmsResult == null)
			return;

		if (adminGetYppFarmsResult.Farms == null)
			return;

		if (adminGetYppFarmsResult.Farms.Count == 0)
			return;

		RunOnUIThread(() =>
		{
			foreach (var farm in adminGetYppFarmsResult.Farms)
			{
				var newFarmViewModel = _serviceProvider.GetRequiredService<AdminYppFarmViewModel>();
				newFarmViewModel.SetApp(App, farm.FarmName
					, FarmID.From(farm.FarmID)
				);
				Farms.Add(newFarmViewModel);
			}
		});
	}

	/// <summary>
	/// Adds a farm row with only its name set; unlike LoadFarms, it does not call SetApp on the
	/// row.
	/// </summary>
	private void AddTestFarm(string farmName)
	{
		var newFarmViewModel = _serviceProvider.GetRequiredService<AdminYppFarmViewModel>();
		newFarmViewModel.FarmName = farmName;

		Farms.Add(newFarmViewModel);
	}

	public ICommand DownloadCsvCommand
	{
		get
		{
			return new DelegateCommand(async () =>
			{
				var farmIDs = (from t in Farms
							   where t.FarmSelected == true
							   select t.FarmID).ToList();

				// Nothing happens unless at least one farm and one crop year are selected and the
				// user confirms the save dialog.
				if (farmIDs.Count == 0)
					return;

				var cropYears = (from t in CropYears
								 where t.CropYearSelected == true
								 select t.CropYear).ToList();

				if (cropYears.Count == 0)
					return;

				var saveFileDialog = new Microsoft.Win32.SaveFileDialog()
				{
					Filter = "CSV files (*.csv)|*.csv",
					FileName = "exportedYieldData" + DateTime.Now.ToString("yyyyMMdd") + ".csv"
				};
				var result = saveFileDialog.ShowDialog();

				if (result != true)
					return;


				var yieldData = await AdminYppGetYieldDataRequest.AdminYPPGetYieldData(_serverConnection, cropYears, farmIDs);

				// Runs before the save, so whatever the calculator sets on yieldData is included
				// in the CSV.
				_adminYppProfitCalculator.PopulateProfitData(yieldData);

				string filePathSelected = saveFileDialog.FileName;

				_adminYppYieldDataSaver.SaveYieldDataAsCSV(filePathSelected, yieldData);
				// The file is opened in the system viewer only if it exists after the save.
				if (System.IO.File.Exists(filePathSelected))
					_fileHelper.LaunchFileWithSystemViewer(filePathSelected);

			});
		}
	}



	public override void Dispose()
	{

		ViewModelBase_Manager.ClearBindingList<AdminYppCropYearViewModel>(CropYears);
		ViewModelBase_Manager.ClearBindingList<AdminYppFarmViewModel>(Farms);

		base.Dispose();
	}
}
#endregion ViewModel
