/*
 * Holds one row of the fields-with-maps-to-build list. SetField copies a field record's ID, names
 * and map-request count into properties that raise change notifications. ViewFieldCommand later
 * uses the stored ID, with the TabbedView assigned by the parent, to open that field's
 * map-generation details tab.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminQualeVex;

[SRDITransient]
public class AdminQualeVexFieldsWithMapsToBuild_Row_ViewModel : ViewModelBase
{
	/// <summary>
	/// Stays empty until SetField runs; the command checks this value so an unfilled row does
	/// nothing.
	/// </summary>
	private Guid _fieldID = Guid.Empty;
	private string _farmName = "";
	private string _fieldName = "";
	private long _numberToBeProcessed;
	private readonly QualeVexMapGenerationDetailsForField_TabNavigator _qualeVexMapGenerationDetailsForFieldTabNavigator;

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

	/// <summary>
	/// The expression-bodied property builds a new command object on every read.
	/// </summary>
	public ICommand ViewFieldCommand => new DelegateCommand(delegate
	{
		if (!(_fieldID == Guid.Empty))
		{
			_qualeVexMapGenerationDetailsForFieldTabNavigator.DisplayQualeVexMapGenerationDetailsForField(TabbedView, _fieldID);
		}
	});

	public AdminQualeVexFieldsWithMapsToBuild_Row_ViewModel(CropRecordsApp app, QualeVexMapGenerationDetailsForField_TabNavigator qualeVexMapGenerationDetailsForFieldTabNavigator)
	{
		_qualeVexMapGenerationDetailsForFieldTabNavigator = qualeVexMapGenerationDetailsForFieldTabNavigator;
		App = app;
	}

	/// <summary>
	/// The ID is stored straight into the field with no notification, while the three displayed
	/// values go through their setters and each raises its own change.
	/// </summary>
	public void SetField(QualeVexAdminGetFieldsWithMapsToBuildResult_FieldDTO fieldWithMapsToProcess)
	{
		_fieldID = fieldWithMapsToProcess.FieldID;
		FieldName = fieldWithMapsToProcess.FieldName;
		FarmName = fieldWithMapsToProcess.FarmName;
		NumberToBeProcessed = fieldWithMapsToProcess.NumberOfMapRequests;
	}
}
