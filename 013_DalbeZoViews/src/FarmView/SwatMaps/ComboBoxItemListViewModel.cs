/*
 * Bindable view model holding a text value plus a reference to another instance of the same type.
 * Each setter raises PropertyChanged, and LoadComboBoxTextData assigns TextData through its
 * setter.
 */
namespace DalbeZo.Views.FarmView.SwatMaps;

public class ComboBoxItemListViewModel : ViewModelBase
{
	private ComboBoxItemListViewModel selectData;
	private string textdata;
	public ComboBoxItemListViewModel() { }

	public ComboBoxItemListViewModel SelectData {
		get { return selectData; }
		set {
			selectData = value; OnPropertyChanged("SelectData");
		}
	}

	public string TextData
	{
		get { return textdata; }
		set
		{
			textdata = value; OnPropertyChanged("TextData");
		}
	}
	public void LoadComboBoxTextData(string textdata)
	{
		TextData = textdata;
	}
}
