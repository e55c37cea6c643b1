/*
 * Error controller that discards everything. Errors reported by steps during a standalone run are
 * neither stored nor shown, and clearing has no effect.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using System.Collections.Generic;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    public class LayerPrepErrorController_StandAlone : ILayerPrepErrorController
    {
        public void AddLayerPrepError(LayerPrepError layerPrepError)
        {

        }
	
		public void AddLayerPrepError(string msgtype, string msg)
		{

		}

		public void AddLayerPrepErrors(List<LayerPrepError> layerPrepErrorsList)
		{

		}

	  public void ClearLayerPrepErrors()
	  {

	  }
    }
}
