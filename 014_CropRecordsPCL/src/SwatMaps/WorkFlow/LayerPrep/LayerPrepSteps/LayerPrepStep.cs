/*
 * Base for the steps the processor runs in sequence. Setup must be called before RunCommand,
 * because the engine, DTO, updater and error controller are null until then. Every step gets the
 * same DTO, which is how results pass from one step to the next.
 */
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps
{
    public abstract class LayerPrepStep
    {
        protected LayerPrepEngine LayerPrepEngine;
        protected LayerPrepDto LayerPrepDto;
        protected IWorkFlowStatusUpdater StatusUpdater;
        protected ILayerPrepErrorController LayerPrepErrorController;

        /// <summary>
        /// LayerPrepProcessor_StandAlone awaits this but ignores the returned bool.
        /// </summary>
        public abstract System.Threading.Tasks.Task<bool> RunCommand();

        public void Setup(LayerPrepEngine layerPrepEngine,
                          LayerPrepDto layerPrepDto,
                          IWorkFlowStatusUpdater statusUpdater,
                          ILayerPrepErrorController layerPrepErrorController)
        {
            this.LayerPrepEngine = layerPrepEngine;
            this.LayerPrepDto = layerPrepDto;
            this.StatusUpdater = statusUpdater;
            this.LayerPrepErrorController = layerPrepErrorController;
        }
    }
}
