/*
 * Holds a time zone ID and its description for binding. Only the property setters raise change
 * notification; SetTimeZone assigns the backing fields without notifying, so bound views see those
 * values only if they read them again.
 */
namespace DalbeZo.Views.FarmView.FarmSettings
{
	public class FarmSettings_TimeZone_ViewModel : ViewModelBase
	{
		private string timeZoneID = "";
		public string TimeZoneID
		{
			get
			{
				return this.timeZoneID;
			}
			set
			{
				this.timeZoneID = value;
				RaisePropertyChanged("TimeZoneID");
			}
		}

		private string timeZoneDescription = "";
		public string TimeZoneDescription
		{
			get
			{
				return this.timeZoneDescription;
			}
			set
			{
				this.timeZoneDescription = value;
				RaisePropertyChanged("TimeZoneDescription");
			}
		}

		public FarmSettings_TimeZone_ViewModel()
		{
		}

		public void SetTimeZone(string timeZoneID, string timeZoneDescription)
		{
			// Bypasses the setters, so no PropertyChanged is raised for either field.
			this.timeZoneID = timeZoneID;
			this.timeZoneDescription = timeZoneDescription;
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
