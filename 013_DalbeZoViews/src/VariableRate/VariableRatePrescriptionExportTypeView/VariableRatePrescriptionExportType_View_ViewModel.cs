/*
 * Lets the user pick a prescription export type. Each command stores one fixed type name in
 * ExportType and closes the parent window, and the caller reads ExportType afterwards. Because
 * ExportType starts as "Other", closing without a choice leaves "Other". SetApp supplies the app.
 */
using System.Windows.Forms;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView
{
	public class VariableRatePrescriptionExportType_View_ViewModel : ViewModelBase
	{
		public override System.Type WPFViewType()
		{
			return typeof(VariableRatePrescriptionExportType_View);
		}

		/// <summary>
		/// Values set in this class are "Anhydrous", "Drill", "Floater", "Sprayer", "Planter" and
		/// "Other".
		/// </summary>
		public string ExportType = "Other";

		public VariableRatePrescriptionExportType_View_ViewModel()
		{

		}

		public void SetApp(CropRecordsApp app)
		{
			this.App = app;
		}

		public ICommand AnhydrousCommand
		{
			get
			{
				// Each get creates a new command; the other five commands follow the same pattern
				// with their own type name.
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Anhydrous";
						 this.CloseParentWindow();
					 }
				);
			}
		}
		public ICommand DrillCommand
		{
			get
			{
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Drill";
						 this.CloseParentWindow();
					 }
				);
			}
		}
		public ICommand FloaterCommand
		{
			get
			{
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Floater";
						 this.CloseParentWindow();
					 }
				);
			}
		}
		public ICommand SprayerCommand
		{
			get
			{
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Sprayer";
						 this.CloseParentWindow();
					 }
				);
			}
		}
		public ICommand PlanterCommand
		{
			get
			{
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Planter";
						 this.CloseParentWindow();
					 }
				);
			}
		}

		public ICommand OtherCommand
		{
			get
			{
				return new DelegateCommand(
					 async () =>
					 {
						 this.ExportType = "Other";
						 this.CloseParentWindow();
					 }
				);
			}
		}



		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
