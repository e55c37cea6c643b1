/*
 * Dialog for adding a seeding rate to a farm: the control plus its view model. LoadDefaultvalue
 * must run first, supplying the app, farm, parent and a fixed category. OK saves a new rate record
 * with the entered strings, refreshes the matching parent list, and then closes.
 */
using CropRecordsWPF;
using System.Windows.Controls;
using System.Windows.Input;
namespace DalbeZo.Views.FarmView.VariableRateSetting.AddFarmSeedingRate;

/// <summary>
/// Interaction logic for AddFarmSeedingRateView.xaml
/// </summary>
public partial class AddFarmSeedingRateView : UserControl {
	public AddFarmSeedingRateView() {
		InitializeComponent();
	}
}

public class AddFarmSeedingRateViewModel : ViewModelBase {
	private CropRecordsApp _App;
	private CropRecordsClientDB.Farm_Desktop farm;
	private FarmVariableRateSettingsView_ViewModel parentViewModel;

	// control
	private string category;
	private string system;
	private string rate;
	private string rateunit;
	private ICommand okButtonPressed;

	public AddFarmSeedingRateViewModel() { }

	public string Category {
		get { return category; }
		set { category = value; OnPropertyChanged("Category"); }
	}
	/// <summary>
	/// Inside this class the simple name System refers to this property, not the namespace, so
	/// framework types named through System need a global:: prefix here.
	/// </summary>
	public string System {
		get { return system; }
		set { system = value; OnPropertyChanged("System"); }
	}
	public string Rate {
		get { return rate; }
		set { rate = value; OnPropertyChanged("Rate"); }
	}
	public string RateUnit {
		get { return rateunit; }
		set { rateunit = value; OnPropertyChanged("RateUnit"); }
	}

	public void LoadDefaultvalue(CropRecordsApp _App, CropRecordsClientDB.Farm_Desktop farm, FarmVariableRateSettingsView_ViewModel parentViewModel, string category) {
		this._App = _App;
		this.farm = farm;
		this.parentViewModel = parentViewModel;
		Category = category;
	}

	#region Button Methods

	public ICommand OkButtonPressed =>
		okButtonPressed ?? (okButtonPressed = new DelegateCommand(OKBTNPresseed));

	public void OKBTNPresseed() {
		SaveChanges();
	}

	public void SaveChanges() {

		var farm_desktop = _App.NavigationState.dbinfo;
		// Rate and unit are stored as the entered text; nothing is parsed or checked here.
		CropRecordsClientDB.FarmSeedingRate newRate = new(farm_desktop);

		// update the value of the table
		newRate.FarmID = farm.FarmID;
		newRate.System = System;
		newRate.Category =  Category;
		newRate.Rate = Rate;
		newRate.RateUnit = RateUnit;

		newRate.Save();

		// This is an exact, case-sensitive match. Only Canola refreshes the canola list; any other
		// category, including null, refreshes the cereal list.
		if (Category == "Canola") {
			parentViewModel.LoadDataCanola();
		}
		else {
			parentViewModel.LoadDataCereal();
		}

		CloseParentWindow();
	}
	#endregion Button Methods
}
