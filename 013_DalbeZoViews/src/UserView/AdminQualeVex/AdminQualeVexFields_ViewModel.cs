/*
 * Drives the searchable QualeVex fields list. LoadData fetches field records off the UI thread
 * and, on the captured synchronization context, builds one row view model per record with this
 * tab's TabbedView. Setting FieldsSearchText raises its notification and then pushes the text to
 * every row's Filter, which sets that row's visibility. The clear command resets through the same
 * setter, so the rows are re-filtered against empty text.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminQualeVex;

[SRDITransient]
public class AdminQualeVexFields_ViewModel : ViewModelBase
{
	private readonly IClientDeviceUser _clientDeviceUser;
	private readonly MELLAREXServerConnection _srServerConnection;
	private readonly IServiceProvider _serviceProvider;

	public BindingList<AdminQualeVexFields_Row_ViewModel> FieldRows { get; set; } = new();

	private string _FieldsSearchText = "";

	public string FieldsSearchText
	{
		get
		{
			return _FieldsSearchText;
		}
		set
		{
			_FieldsSearchText = value;
			this.RaisePropertyChanged("FieldsSearchText");
			// Filtering reads the backing field, which already holds the new value at this point.
			FilterFields();
		}
	}

	public ICommand ClearFieldsSearchTextCommand =>
		new DelegateCommand(delegate
		{
			FieldsSearchText = "";
		});

	private void FilterFields()
	{
		foreach (AdminQualeVexFields_Row_ViewModel fieldRow in FieldRows)
		{
			fieldRow.Filter(_FieldsSearchText);
		}
	}

	public override Type? WPFViewType()
	{
		return typeof(AdminQualeVexFields_View);
	}

	public AdminQualeVexFields_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		_clientDeviceUser = clientDeviceUser;
		_srServerConnection = srServerConnection;
		App = app;
		HeaderText = "Fields With Maps To Build";
	}

	public void LoadData()
	{
		QualeVexAdminGetFieldsResultDTO fieldsWithMapsToBuild = null;
		// The clear runs synchronously before the fetch, so old rows disappear at once.
		ViewModelBase_Manager.ClearBindingList(FieldRows);
		Task.Run(async delegate
		{
			fieldsWithMapsToBuild = await QualeVexAdminGetFields.GetQualeVexAdminFields(_srServerConnection);
		}).ContinueWith(delegate(Task t)
		{
			// If the fetch throws or returns null, the result stays null and the list stays empty.
			// Otherwise rows are added in server order, unsorted.
			if (fieldsWithMapsToBuild != null)
			{
				foreach (QualeVexAdminGetFields_FieldDTO field in fieldsWithMapsToBuild.Fields)
				{
					AdminQualeVexFields_Row_ViewModel requiredService = _serviceProvider.GetRequiredService<AdminQualeVexFields_Row_ViewModel>();
					requiredService.TabbedView = TabbedView;
					requiredService.SetField(field);
					FieldRows.Add(requiredService);
				}
			}
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	public override void Dispose()
	{
		base.Dispose();
	}
}
