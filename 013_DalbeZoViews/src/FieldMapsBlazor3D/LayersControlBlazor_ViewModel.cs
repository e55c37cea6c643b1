/*
 * Backs a layer list that the user reorders by dragging. Each drop rearranges Layers in place and
 * then sends every layer's file path and opacity, in the new order, through SelectionChanged. A
 * separate command raises SelectionCleared instead and does not itself touch Layers.
 */
using DalbeZo.Views.FieldFileSelector;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
	public class LayersControlBlazor_ViewModel : ViewModelBase, IDropTarget
	{
		public event EventHandler SelectionChanged;
		protected virtual void RaiseSelectionChanged(FileSelectionEventArgs e) => SelectionChanged?.Invoke(sender: this, e);

		public event EventHandler SelectionCleared;
		protected virtual void RaiseSelectionCleared(FileSelectionEventArgs e) => SelectionCleared?.Invoke(sender: this, e);

		public override Type WPFViewType() => typeof(LayersControlBlazor);
		public LayersControlBlazor_ViewModel()
		{
			HeaderText = "";
		}

		BindingList<FieldMaps3DFile> layers;
		public BindingList<FieldMaps3DFile> Layers
		{
			get => layers;
			set
			{
				layers = value;
				RaisePropertyChanged(propertyName: "Layers");
			}
		}

		/// <summary>
		/// Layers is cleared through the manager before the base disposal runs.
		/// </summary>
		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(Layers);
			base.Dispose();
		}
		public void DragOver(IDropInfo dropInfo)
		{
			// Moves are allowed only within the same collection; a drag from any other source gets
			// no effect and no insert marker.
			dropInfo.Effects = dropInfo.TargetCollection == dropInfo.DragInfo.SourceCollection ? DragDropEffects.Move : DragDropEffects.None;
			// Show a visual guide of where to drop items indicating a rearranging of the order.
			dropInfo.DropTargetAdorner = dropInfo.TargetCollection == dropInfo.DragInfo.SourceCollection ? GongSolutions.Wpf.DragDrop.DropTargetAdorners.Insert : null;
		}

		public void Drop(IDropInfo dropInfo)
		{
			// The default handler rearranges Layers first, so the event args built next already
			// reflect the new order.
			GongSolutions.Wpf.DragDrop.DragDrop.DefaultDropHandler.Drop(dropInfo);
			// Send back the new list of layers organization.
			RaiseSelectionChanged(GetSelectedFilesEventArgs());
		}

		private FileSelectionEventArgs GetSelectedFilesEventArgs()
		{
			// The pairs follow Layers order; for example, layers A then B give [(A path, A
			// opacity), (B path, B opacity)].
			List<(string FilePath, uint Opacity)> selectedFilePaths = [];
			foreach (FieldMaps3DFile layer in Layers)
			{
				selectedFilePaths.Add((layer.FilePath, layer.Opacity));
			}
			return new(selectedFilePaths);
		}

		/// <summary>
		/// Every read of this property builds a new command, which only raises SelectionCleared
		/// with a freshly constructed selection.
		/// </summary>
		public ICommand RemoveAllLayersCommand => new DelegateCommand(() =>
		{
			RaiseSelectionCleared(new(selectedFiles: new()));

		});
	}
}
