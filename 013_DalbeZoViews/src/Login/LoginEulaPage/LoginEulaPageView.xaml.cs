/*
 * Shows the current EULA and records the user's acceptance of it. The view model copies the text,
 * version and last-modified time from the given EulaStatus's CurrentEula once, at construction.
 * Accept awaits the service's save of that same EulaStatus and then closes the parent window;
 * Cancel closes the window without saving. Both commands are built on first access and reused
 * afterwards.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.Login.LoginEulaPage;

public partial class LoginEulaPageView
{
	public LoginEulaPageView()
	{
		this.InitializeComponent();
	}
}

public class LoginEulaPageViewModel : ViewModelBase
{
	private readonly IEulaStatusService _eulaStatusService;
	private readonly EulaStatus         _eulaStatus;
	
	private string  _eulaText;
	private string  _eulaVersion;
	private DateTime _eulaLastUpdate;
	
	private ICommand _cancelCommand;
	private ICommand _acceptCommand;
	
	public string EulaText
	{
		get => _eulaText;
		set
		{
			this.SetProperty(ref _eulaText, value);
		}
	}
	public string EulaVersion
	{
		get => _eulaVersion;
		set
		{
			this.SetProperty(ref _eulaVersion, value);
		}
	}
	public DateTime EulaLastUpdate
	{
		get => _eulaLastUpdate;
		set
		{
			this.SetProperty(ref _eulaLastUpdate, value);
		}
	}
	
	public ICommand CancelCommand
	{
		get
		{
			return _cancelCommand ?? (_cancelCommand = new DelegateCommand(this.CloseParentWindow));
		}
	}
	public ICommand AcceptCommand
	{
		get
		{
			// The window is closed only after the save has finished; if SaveAcceptedEula throws,
			// CloseParentWindow is not reached.
			return _acceptCommand ?? (_acceptCommand = new AsyncCommand(async () =>
			{
				await _eulaStatusService.SaveAcceptedEula(_eulaStatus);
				
				this.CloseParentWindow();
			}));
		}
	}
	
	public LoginEulaPageViewModel(EulaStatus eulaStatus, IEulaStatusService eulaStatusService)
	{
		this.ShowTabCloseButton = false;
		
		_eulaStatusService = eulaStatusService;
		_eulaStatus = eulaStatus;
	
		// CurrentEula is dereferenced straight away, so the status passed in must already carry a
		// EULA.
		Eula eula = _eulaStatus.CurrentEula;
		_eulaText = eula.EulaText;
		_eulaVersion = eula.EulaVersion;
		// The EULA's timestamp is held as UTC ticks and is converted to local time for display.
		_eulaLastUpdate = CRDateTimeHelper.UtcTicksToLocalDateTime(eula.LastModifiedUtcTicks);
	}
}
