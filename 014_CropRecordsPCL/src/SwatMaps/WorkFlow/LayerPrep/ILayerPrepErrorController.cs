/*
 * Collects layer preparation errors one at a time, as lists, or from a message type and text, and
 * can clear them.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
	public interface ILayerPrepErrorController
	{
		void ClearLayerPrepErrors();
		void AddLayerPrepErrors(List<LayerPrepError> layerPrepErrorsList);
		void AddLayerPrepError(LayerPrepError layerPrepError);

		void AddLayerPrepError(string msgtype, string msg);
	}
}
