/*
 * Wraps one EULA for display and editing, with change-notifying properties for version, text,
 * active flag, description and local last-modified time. The two-argument constructor copies a
 * server Eula and keeps the callback that EditEulaCommand invokes with this instance;
 * MakeEulaFromViewModel turns the edited values back into a Eula.
 */
using System;
using System.Windows.Input;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin
{
	public class EulaViewModel : ViewModelBase
	{
		public EulaViewModel() { }

		public EulaViewModel(Eula eula, Action<EulaViewModel> showEditEulaPage)
		{
			EulaVersion = eula.EulaVersion;
			EulaText = eula.EulaText;
			IsActive = eula.IsActive;
			Description = eula.Description;
			// Server ticks are UTC; they are shown as local time here and converted back in
			// MakeEulaFromViewModel.
			LastModifiedDate = CRDateTimeHelper.UtcTicksToLocalDateTime(eula.LastModifiedUtcTicks);
			_showEditEulaPage = showEditEulaPage;
		}

		public string EulaVersion
		{
			get { return _eulaVersion;}
			set {SetProperty<string>(ref _eulaVersion, value); }
		}
		public string EulaText
		{
			get { return _eulaText;}
			set { SetProperty<string>(ref _eulaText, value); }
		}
		public bool IsActive
		{
			get { return _isActive;}
			set { SetProperty<bool>(ref _isActive, value); }
		}
		public string Description
		{
			get {return _description;}
			set { SetProperty<string>(ref _description, value); }
		}
		public DateTime LastModifiedDate
		{
			get {return _lastModifiedDate;}
			set { SetProperty<DateTime>(ref _lastModifiedDate, value); }
		}

		public ICommand EditEulaCommand => _editEulaCommand ?? (_editEulaCommand = new AsyncCommand(async () => _showEditEulaPage(this)));
		private ICommand _editEulaCommand;
		/// <summary>
		/// Set only by the two-argument constructor; the parameterless one leaves it null.
		/// </summary>
		private readonly Action<EulaViewModel> _showEditEulaPage;
		private string _eulaVersion;
		/// <summary>
		/// Text and description default to empty strings, while the version starts null.
		/// </summary>
		private string _eulaText = "";
		private bool _isActive;
		private string _description = "";
		private DateTime _lastModifiedDate;
		
		public Eula MakeEulaFromViewModel()
		{
			long tempLastModifiedUtcTicks = LastModifiedDate.ToUniversalTime().Ticks; //We convert to utc before passing to the server
			return new Eula { EulaVersion = _eulaVersion, EulaText = _eulaText, IsActive = _isActive, Description = _description, LastModifiedUtcTicks = tempLastModifiedUtcTicks };
		}
	}
}
