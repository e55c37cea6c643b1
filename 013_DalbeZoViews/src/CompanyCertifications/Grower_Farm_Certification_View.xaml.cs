/*
 * One grower row in the certifications list, whose SWAT checkbox writes straight to the server.
 * Setting IsSWATCertified updates the value and notifies the view at once. It then sends the new
 * category in the background and reverts the value if the call fails. SetGrower loads the initial
 * state without sending anything.
 */
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using CropRecordsPCL;

namespace DalbeZo.Views.CompanyCertifications
{
	public partial class Grower_Farm_Certification_View
	{
		public Grower_Farm_Certification_View()
		{
			InitializeComponent();
		}
	}
	[SRDITransient]
	public class Grower_Farm_Certification_ViewModel : ViewModelBase
	{
		private MELLAREXServerConnection _serverConnection;
		private Guid _companyId;
		public Guid CompanyID => _companyId;

		private string _companyName;
		public string CompanyName { get => _companyName; set { _companyName = value; RaisePropertyChanged("CompanyName"); } }

		private bool _isSwatCertified;
		public bool IsSWATCertified
		{
			get { return _isSwatCertified; }
			set
			{
				// Assigning the current value does nothing, so no request is sent.
				if (_isSwatCertified == value) return;

				_isSwatCertified = value;
				string certificationCategory = _isSwatCertified ? "Certified" : "Uncertified";
				Task.Run(async () =>
				{
					// If the request fails, the continuation below restores the previous value.
					return await CropRecordsPCL.ServerConnection.SetCompanyCertificationRequest.SetCompanyCertification(_serverConnection, _companyId, "SWAT", certificationCategory, "none").ConfigureAwait(true);
				}).ContinueWith(t =>
				{
					// The value is reverted only if it still matches what this request asked for.
					// If the user has toggled it again in the meantime, the newer request decides
					// the state.
					if ((t.IsFaulted || t.Result == null || t.Result.Errors) && _isSwatCertified == value)
					{
						_isSwatCertified = !value;
						RaisePropertyChanged(nameof(IsSWATCertified));
					}
				}, Task.Factory.CancellationToken, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
				// This notification fires before the server answers, so the view shows the new
				// state right away.
				RaisePropertyChanged(nameof(IsSWATCertified));
			}
		}

		public Grower_Farm_Certification_ViewModel(MELLAREXServerConnection serverConnection)
		{
			_serverConnection = serverConnection;
			_companyId = Guid.Empty;
			_companyName = "";
		}
		public void SetGrower(CropRecordsApp app, Guid companyID, string companyName, bool isSWATCertified)
		{
			App = app;
			_companyId = companyID;
			CompanyName = companyName;
			// The field is written directly rather than through the setter, so loading the initial
			// state sends no request to the server.
			_isSwatCertified = isSWATCertified;
			RaisePropertyChanged(nameof(IsSWATCertified));
		}
	}
}
