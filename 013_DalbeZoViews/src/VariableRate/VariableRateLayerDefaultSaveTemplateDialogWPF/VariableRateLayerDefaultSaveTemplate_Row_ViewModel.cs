/*
 * Wraps one existing layer default as a row in the save-template dialog. It exposes the
 * description for binding and keeps the record so the dialog can overwrite it. The dialog also
 * compares Description against typed names to reject duplicates.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultSaveTemplateDialogWPF
{
	[SRDITransient]
	public class VariableRateLayerDefaultSaveTemplate_Row_ViewModel : ViewModelBase
	{
		private string _description = "";

		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultSaveTemplate_Row_View);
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
			// Copied once when the record is assigned; a null record throws here.
			Description = variableRateLayerDefault.Description;
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
