/*
 * Holds one row of the fields list. SetField fills the ID, names and map-request count from a
 * field record. Filter toggles IsVisible against search text pushed down from the parent.
 * ViewFieldCommand opens the field's map-generation details in the row's TabbedView.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminQualeVex;

[SRDITransient]
public class AdminQualeVexFields_Row_ViewModel : ViewModelBase
{
	private readonly QualeVexMapGenerationDetailsForField_TabNavigator _qualeVexMapGenerationDetailsForFieldTabNavigator;
	private Guid _fieldID = Guid.Empty;
	private string _farmName = "";
	private string _fieldName = "";
	private long _numberToBeProcessed;
	/// <summary>
	/// Rows start visible, so a list that has never been filtered shows everything.
	/// </summary>
	private bool _isVisible = true;

	public string FarmName
	{
		get
		{
			return _farmName;
		}
		set
		{
			_farmName = value;
			this.RaisePropertyChanged("FarmName");
		}
	}

	public string FieldName
	{
		get
		{
			return _fieldName;
		}
		set
		{
			_fieldName = value;
			this.RaisePropertyChanged("FieldName");
		}
	}

	public long NumberToBeProcessed
	{
		get
		{
			return _numberToBeProcessed;
		}
		set
		{
			_numberToBeProcessed = value;
			this.RaisePropertyChanged("NumberToBeProcessed");
		}
	}

	public bool IsVisible
	{
		get
		{
			return _isVisible;
		}
		set
		{
			_isVisible = value;
			this.RaisePropertyChanged("IsVisible");
		}
	}

	/// <summary>
	/// A new command instance is built on each property read. Before SetField the ID is empty, and
	/// executing the command does nothing.
	/// </summary>
	public ICommand ViewFieldCommand => new DelegateCommand(delegate
	{
		if (!(_fieldID == Guid.Empty))
		{
			_qualeVexMapGenerationDetailsForFieldTabNavigator.DisplayQualeVexMapGenerationDetailsForField(TabbedView, _fieldID);
		}
	});

	public AdminQualeVexFields_Row_ViewModel(CropRecordsApp app, QualeVexMapGenerationDetailsForField_TabNavigator qualeVexMapGenerationDetailsForFieldTabNavigator)
	{
		_qualeVexMapGenerationDetailsForFieldTabNavigator = qualeVexMapGenerationDetailsForFieldTabNavigator;
		App = app;
	}

	public void SetField(QualeVexAdminGetFields_FieldDTO fieldWithQualeVexEnabled)
	{
		_fieldID = fieldWithQualeVexEnabled.FieldID;
		FieldName = fieldWithQualeVexEnabled.FieldName;
		FarmName = fieldWithQualeVexEnabled.FarmName;
		NumberToBeProcessed = fieldWithQualeVexEnabled.NumberOfMapRequests;
	}

	/// <summary>
	/// Only the field name is matched against the search text, never the farm name.
	/// </summary>
	public void Filter(string fieldSearchText)
	{
		bool flag = StringSearch.LooseCompare(_fieldName, fieldSearchText);
		// IsVisible is set only when the result differs, so rows whose visibility does not change
		// raise no notification. For example, rows already hidden stay untouched when longer text
		// still fails to match them.
		if (_isVisible != flag)
		{
			IsVisible = flag;
		}
	}
}
