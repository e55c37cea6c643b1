/*
 * Holds the per-layer detail view models shown by LayersDetailsControlBlazor. Replacing the list
 * raises a Layers change notification, and disposal clears the list before the base disposal runs.
 */
using DalbeZo.Views.FieldFileSelector;
using CropRecordsWPF;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
	public class LayersDetailsControlBlazor_ViewModel : ViewModelBase
	{
		public override Type WPFViewType() => typeof(LayersDetailsControlBlazor);
		public LayersDetailsControlBlazor_ViewModel()
		{
			HeaderText = "";
		}

		BindingList<LayersDetailsControlLayerBlazor_ViewModel> layers;
		public BindingList<LayersDetailsControlLayerBlazor_ViewModel> Layers
		{
			get => layers;
			set
			{
				layers = value;
				RaisePropertyChanged(propertyName: "Layers");
			}
		}

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(Layers);
			base.Dispose();
		}
	}
}
