/*
 * Holds one row of the recently processed map requests list. SetField copies a request record's
 * names, request ID, priority and status, and turns three tick counts into fixed-format text.
 * ViewRequestCommand uses the stored request ID to open that request's detail tab in the row's
 * TabbedView.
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
public class AdminQualeVexRecentlyProcessedRequests_Row_ViewModel : ViewModelBase
{
	private Guid _fieldID = Guid.Empty;
	private string _farmName = "";
	private string _fieldName = "";
	private long _numberToBeProcessed;
	private readonly QualeVexMapGenerationRequestDetails_TabNavigator _qualeVexMapGenerationRequestDetailsTabNavigator;
	private Guid _qualeVexMapRequestID = Guid.Empty;
	/// <summary>
	/// Overwritten by SetField; this initial value is seen only on a row that was never filled.
	/// </summary>
	private long _priority = -999L;
	private string _localDateTimeToRunWaterModelsAt = "";
	private string _requestTimeStamp = "";
	private string _completedTimeStamp = "";
	private string _status = "";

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

	public Guid QualeVexMapRequestID
	{
		get
		{
			return _qualeVexMapRequestID;
		}
		set
		{
			_qualeVexMapRequestID = value;
			this.RaisePropertyChanged("QualeVexMapRequestID");
		}
	}

	public long Priority
	{
		get
		{
			return _priority;
		}
		set
		{
			_priority = value;
			this.RaisePropertyChanged("Priority");
		}
	}

	public string LocalDateTimeToRunWaterModelsAt
	{
		get
		{
			return _localDateTimeToRunWaterModelsAt;
		}
		set
		{
			_localDateTimeToRunWaterModelsAt = value;
			this.RaisePropertyChanged("LocalDateTimeToRunWaterModelsAt");
		}
	}

	public string RequestTimeStamp
	{
		get
		{
			return _requestTimeStamp;
		}
		set
		{
			_requestTimeStamp = value;
			this.RaisePropertyChanged("RequestTimeStamp");
		}
	}

	public string CompletedTimeStamp
	{
		get
		{
			return _completedTimeStamp;
		}
		set
		{
			_completedTimeStamp = value;
			this.RaisePropertyChanged("CompletedTimeStamp");
		}
	}

	public string Status
	{
		get
		{
			return _status;
		}
		set
		{
			_status = value;
			this.RaisePropertyChanged("Status");
		}
	}

	/// <summary>
	/// Built afresh on each read; a row whose request ID is still empty does nothing when executed.
	/// </summary>
	public ICommand ViewRequestCommand => new DelegateCommand(delegate
	{
		if (!(_qualeVexMapRequestID == Guid.Empty))
		{
			_qualeVexMapGenerationRequestDetailsTabNavigator.DisplayQualeVexMapGenerationRequestDetails(TabbedView, _qualeVexMapRequestID);
		}
	});

	public AdminQualeVexRecentlyProcessedRequests_Row_ViewModel(CropRecordsApp app, QualeVexMapGenerationRequestDetails_TabNavigator qualeVexMapGenerationRequestDetailsTabNavigator)
	{
		_qualeVexMapGenerationRequestDetailsTabNavigator = qualeVexMapGenerationRequestDetailsTabNavigator;
		App = app;
	}

	/// <summary>
	/// Each displayed value set here goes through its setter, so each raises its own change
	/// notification. The field ID is stored without one.
	/// </summary>
	public void SetField(QualeVexAdminGetRecentlyProcessedRequestsResult_RequestDTO recentlyProcessedRequest)
	{
		_fieldID = recentlyProcessedRequest.FieldID;
		FieldName = recentlyProcessedRequest.FieldName;
		FarmName = recentlyProcessedRequest.FarmName;
		QualeVexMapRequestID = recentlyProcessedRequest.QualeVexMapRequestID;
		Priority = recentlyProcessedRequest.Priority;
		// This tick count is built with the default Unspecified kind, unlike the two UTC
		// timestamps below. No time-zone conversion happens in any of the three, so the text shows
		// the stored wall-clock value. The pattern gives year-month-day and 24-hour time, 19
		// characters long.
		LocalDateTimeToRunWaterModelsAt = new DateTime(recentlyProcessedRequest.LocalDateTimeToRunWaterModelsAt).ToString("yyyy-MM-dd HH:mm:ss");
		// Marking the kind as UTC does not shift the value when it is formatted. new DateTime
		// throws ArgumentOutOfRangeException if the ticks fall outside DateTime's range.
		RequestTimeStamp = new DateTime(recentlyProcessedRequest.RequestTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
		CompletedTimeStamp = new DateTime(recentlyProcessedRequest.CompletedTimeStampTicks, DateTimeKind.Utc).ToString("yyyy-MM-dd HH:mm:ss");
		Status = recentlyProcessedRequest.Status;
	}
}
