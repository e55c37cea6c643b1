/*
 * Loads the list of fields with maps to build. LoadData empties FieldRows and fetches the server
 * result on a worker thread. On the caller's synchronization context, it then resolves a row view
 * model per field, gives it this tab's TabbedView and the field data, and appends it in server
 * order.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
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
public class AdminQualeVexFieldsWithMapsToBuild_ViewModel : ViewModelBase
{
	private readonly IClientDeviceUser _clientDeviceUser;
	private readonly MELLAREXServerConnection _srServerConnection;
	private readonly IServiceProvider _serviceProvider;

	/// <summary>
	/// Bound list of rows; it is changed only from the LoadData continuation and the clear that
	/// precedes the fetch.
	/// </summary>
	public BindingList<AdminQualeVexFieldsWithMapsToBuild_Row_ViewModel> FieldRows { get; set; } = new();

	public override Type? WPFViewType()
	{
		return typeof(AdminQualeVexFieldsWithMapsToBuild_View);
	}

	public AdminQualeVexFieldsWithMapsToBuild_ViewModel(CropRecordsApp app, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection srServerConnection, IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		_clientDeviceUser = clientDeviceUser;
		_srServerConnection = srServerConnection;
		App = app;
		HeaderText = "Fields With Maps To Build";
	}

	public void LoadData()
	{
		QualeVexAdminGetFieldsWithMapsToBuildResultDTO fieldsWithMapsToBuild = null;
		ViewModelBase_Manager.ClearBindingList(FieldRows);
		Task.Run(async delegate
		{
			fieldsWithMapsToBuild = await QualeVexAdminGetFieldsWithMapsToBuild.GetQualeVexAdminFieldsWithMapsToBuild(_srServerConnection);
		}).ContinueWith(delegate(Task t)
		{
			// If the fetch throws or returns null, the result stays null and the list is left
			// empty. Rows are not sorted here.
			if (fieldsWithMapsToBuild != null)
			{
				foreach (QualeVexAdminGetFieldsWithMapsToBuildResult_FieldDTO field in fieldsWithMapsToBuild.Fields)
				{
					AdminQualeVexFieldsWithMapsToBuild_Row_ViewModel requiredService = _serviceProvider.GetRequiredService<AdminQualeVexFieldsWithMapsToBuild_Row_ViewModel>();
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
