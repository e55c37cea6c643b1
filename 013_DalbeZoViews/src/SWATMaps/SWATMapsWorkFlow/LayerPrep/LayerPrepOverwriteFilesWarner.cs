/*
 * Implements the overwrite warning by showing LayerPrepFilesOverWriterWindow modally, centred over
 * the layer-prep view model's ParentWindow. It returns the choice the user made.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep
{
    public class LayerPrepOverwriteFilesWarner : ILayerPrepOverwriteFilesWarner
    {
        private SWATMapsWorkFlowLayerPrep_ViewModel _layerPrepViewModel;

        public LayerPrepOverwriteFilesWarner(SWATMapsWorkFlowLayerPrep_ViewModel layerPrepViewModel)
        {
            this._layerPrepViewModel = layerPrepViewModel;
        }

        /// <summary>
        /// Paths are shown one per line. The result is read from the window after ShowDialog,
        /// inside the UI-thread callback, and is false unless that callback sets it.
        /// </summary>
        public bool WarnUserThatFilesWillBeOverWritten(List<string> filePaths)
        {
            var retval = false;

            _layerPrepViewModel.RunOnUIThread(() =>
            {
                var window = new LayerPrepFilesOverWriterWindow();
                window.Owner = _layerPrepViewModel.ParentWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.FileNames = String.Join(Environment.NewLine, filePaths);
                window.ShowDialog();
                retval = window.Overwrite;
            });

            return retval;
        }
    }
}
