/*
 * Represents one inoculant as an editable row whose setters write straight through to the stored
 * record. Name and type are saved whenever they differ from the record. StandardRates is first
 * passed to Inoculant_Manager.ValidateStandardRates: a true result turns the border red and saves
 * nothing. Otherwise the string from GetStandardRatesString is stored and the border turns gray.
 * SetInoculant must run before any setter, and the Delete command removes the record after a
 * yes/no prompt.
 */
using System;
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.InoculantsEditor
{
public class Inoculants_Editor_Row_ViewModel : ViewModelBase
{
	// ******************************************************************
	// Constructor/contructor helper methods
	// ******************************************************************
	public Inoculants_Editor_Row_ViewModel()
	{
	}

	//the model DM
	private Inoculant? inoculant;

    // displayed information
    public Guid InoculantID = Guid.Empty;

	private string inoculantName = "";
	public string InoculantName
	{
		get
		{
			return inoculantName;
		}
		set
		{
			// No change notification is raised here; the record is saved only when the new name
			// differs from its current value.
			inoculantName = value;
            if (inoculant!.InoculantName != inoculantName)
			{
				inoculant.InoculantName = inoculantName;
                inoculant.Save();
            }
		}
	}

	private string inoculantType = "";
	public string InoculantType
	{
		get
		{
			return inoculantType;
		}
		set
		{
			// Same compare-then-save rule as InoculantName: an unchanged value causes no write.
			inoculantType = value;
            if (inoculant!.InoculantType != inoculantType)
            {
                inoculant.InoculantType = inoculantType;
                inoculant.Save();
            }
        }
	}

	private string standardRates = "";
	public string StandardRates
	{
		get
		{
			return standardRates;
		}
		set
		{
			// The raw typed text is kept for display even when it is not stored.
			standardRates = value;

			// validate input
			if (Inoculant_Manager.ValidateStandardRates(standardRates))
			{
				// On this branch the record's StandardRates is left as it was, and only the border
				// changes.
				StandardRatesBorderColor = Brushes.Red;
			} else
			{
				// The record holds the string from GetStandardRatesString, not the raw text, so
				// the comparison below is against that form.
				var input = Inoculant_Manager.GetStandardRatesString(standardRates);
				if (inoculant!.StandardRates != input)
				{
					inoculant.StandardRates = input;
	                inoculant.Save();
				}

	            StandardRatesBorderColor = Brushes.Gray;
            }

		}
	}

	/// <summary>
	/// Starts light gray and becomes red or gray after the first StandardRates assignment.
	/// </summary>
	private Brush standardRatesBorderColor = Brushes.LightGray;
	public Brush StandardRatesBorderColor
	{
		get
		{
			return standardRatesBorderColor;
		}
		set
		{
			standardRatesBorderColor = value;
			OnPropertyChanged("StandardRatesBorderColor");
		}
	}


	// ------------------------------------------------------------------ 


	public void SetInoculant(Inoculant inoculant, CropRecordsApp app)
	{
		App = app;
		this.inoculant = inoculant;

		InoculantID = inoculant.InoculantID;
		// Backing fields are set directly, so loading runs neither the save logic nor the rate
		// validation in the setters.
		inoculantName = inoculant.InoculantName;
		inoculantType = inoculant.InoculantType;
		standardRates = inoculant.StandardRates;

		OnPropertyChanged("InoculantName");
		OnPropertyChanged("InoculantType");
		OnPropertyChanged("StandardRates");
	}

	// ------------------------------------------------------------------ 

	 // delete inoculant pressed
    private ICommand? deletecommand;
    public ICommand DeleteButtonPressed
    {
        get { return deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand)); }
    }

    private void DeleteButtonCommand()
    {
        // are you sure?
        var result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", System.Windows.MessageBoxButton.YesNo);
        if (result == MessageBoxResult.Yes)
        {
            // Only the record is deleted here; the list view model drops the matching row when it
            // receives a Destroy notification for this ID.
            inoculant!.Delete();
        }
    }
	// ------------------------------------------------------------------ 
}
}
