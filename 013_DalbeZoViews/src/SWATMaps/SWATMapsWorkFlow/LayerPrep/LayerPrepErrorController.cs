/*
 * Lets layer-prep code report errors to the layer-prep view model. Every method posts its work
 * through RunOnUIThread, so the bound LayerPrepErrors list changes only on the UI thread. Each add
 * wraps the error in a row view model and sets ShowLayerPrepErrors to true. Clearing empties the
 * list but leaves ShowLayerPrepErrors unchanged.
 */
using System.Collections.Generic;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep
{
    public class LayerPrepErrorController : ILayerPrepErrorController
    {
        private SWATMapsWorkFlowLayerPrep_ViewModel viewModel;

        public LayerPrepErrorController(SWATMapsWorkFlowLayerPrep_ViewModel swatMapsWorkFlowLayerPrepViewModel)
        {
            this.viewModel = swatMapsWorkFlowLayerPrepViewModel;
        }

        public void ClearLayerPrepErrors()
        {
            viewModel.RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearBindingList(viewModel.LayerPrepErrors);
            });
        }


        /// <summary>
        /// An empty list adds no rows but still sets ShowLayerPrepErrors to true.
        /// </summary>
        public void AddLayerPrepErrors(List<LayerPrepError> layerPrepErrorsList)
        {
            viewModel.RunOnUIThread(() =>
            {
                foreach (var layerPrepError in layerPrepErrorsList)
                {
                    viewModel.LayerPrepErrors.Add(new SWATMapsWorkFlowLayerPrepError_ViewModel(layerPrepError));
                }

                viewModel.ShowLayerPrepErrors = true;
            });
        }

        public void AddLayerPrepError(LayerPrepError layerPrepError)
        {
            viewModel.RunOnUIThread(() =>
            {
                viewModel.LayerPrepErrors.Add(new SWATMapsWorkFlowLayerPrepError_ViewModel(layerPrepError));
                viewModel.ShowLayerPrepErrors = true;
            });
        }

        /// <summary>
        /// Builds the LayerPrepError from a message type and text, for callers that have no error
        /// object.
        /// </summary>
        public void AddLayerPrepError(string msgtype, string msg)
        {
            viewModel.RunOnUIThread(() =>
            {
                viewModel.LayerPrepErrors.Add(new SWATMapsWorkFlowLayerPrepError_ViewModel(new LayerPrepError(msgtype, msg)));
                viewModel.ShowLayerPrepErrors = true;
            });
        }
    }
}
