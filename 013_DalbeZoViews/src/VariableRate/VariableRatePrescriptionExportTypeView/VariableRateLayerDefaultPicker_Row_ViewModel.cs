/*
 * Represents one layer default as a picker row. LayerDefault holds the description for display,
 * and the public field keeps the record that the picker returns when this row is chosen.
 * SetVariableRateLayerDefault must be called before binding, and it also assigns App.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView
{
	public class VariableRateLayerDefaultPicker_Row_ViewModel : ViewModelBase
	{
		private string layerDefault = "";

		public VariableRateLayerDefault VariableRateLayerDefault;
		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultPickerView.VariableRateLayerDefaultPicker_Row_View);
		}

		public string LayerDefault
		{
			get
			{
				return this.layerDefault;
			}

			set
			{
				this.layerDefault = value;
				this.RaisePropertyChanged("LayerDefault");
			}
		}

		public void SetVariableRateLayerDefault(CropRecordsApp app, VariableRateLayerDefault variableRateLayerDefault)
		{
			this.App = app;
			this.VariableRateLayerDefault = variableRateLayerDefault;
			this.LayerDefault = variableRateLayerDefault.Description;
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
