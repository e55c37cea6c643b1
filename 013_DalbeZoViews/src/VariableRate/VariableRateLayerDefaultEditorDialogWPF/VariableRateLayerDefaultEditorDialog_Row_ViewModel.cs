/*
 * Wraps one saved layer default as a list row in the editor dialog and exposes its description for
 * binding. SetVariableRateLayerDefault must be called before the row is shown.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	[SRDITransient]
	public class VariableRateLayerDefaultEditorDialog_Row_ViewModel : ViewModelBase
	{
		private string _description = "";

		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultEditorDialog_Row_ViewModel);
		}

		public VariableRateLayerDefault VariableRateLayerDefault { get; private set; }

		public string Description
		{
			get => _description;
			set
			{
				_description = value;
				RaisePropertyChanged(nameof(Description));
			}
		}

		public void SetVariableRateLayerDefault(VariableRateLayerDefault variableRateLayerDefault)
		{
			VariableRateLayerDefault = variableRateLayerDefault;
			// The description is copied once, so later changes on the record do not update this
			// row.
			Description = variableRateLayerDefault.Description;
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
