/*
 * Turns a field's location into soil survey grid rows. Load fetches the survey through the
 * injected retriever and keeps one cached result for the most recent field ID.
 * LoadCansisDataIntoBindingList then rebuilds a binding list with one CANSISRow per component of
 * the first polygon. For each component, one layer is picked by mapping a depth in inches onto the
 * layer depth scale, and that layer's sand, silt, clay, organic carbon and derived texture fill
 * the row.
 */
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.WaterModel;
using System.ComponentModel;
using System;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class CansisDataLoader
    {
        CansisDataServerDataRetriever ehf;

        public CansisDataLoader(CansisDataServerDataRetriever cansisDataServerDataRetriever)
        {
            ehf = cansisDataServerDataRetriever;
            fieldID = Guid.Empty;
        }

        GetSoilSurveyResultDTO _cansisData;
        /// <summary>
        /// Starts as Guid.Empty; together with _cansisData it forms a one-entry cache keyed by
        /// field.
        /// </summary>
        Guid fieldID;
        public async Task<GetSoilSurveyResultDTO> Load(IFieldHydrology fieldHydrology)
        {
            if (fieldHydrology == null)
            {
                // A null field gets a fresh empty result that is not cached, and the cached field
                // stays unchanged.
                return new GetSoilSurveyResultDTO();
            }
            if (fieldHydrology.FieldID != fieldID)
            {
                // Switching fields drops the cached survey, so the next step fetches data for the
                // new location.
                _cansisData = null;
                fieldID = fieldHydrology.FieldID;
            }

            // A null server result is stored as null, so the next call for the same field asks the
            // server again.
            if (_cansisData == null)
            {
                _cansisData = await ehf.GetCansisDataFromServer(fieldHydrology).ConfigureAwait(false);
            }

            return _cansisData;
        }


        public void LoadCansisDataIntoBindingList(GetSoilSurveyResultDTO cansisData, BindingList<CANSISRow> cansysBindingList, int inchDepth)
        {
            // Cleared before any check, so null or polygon-less input leaves the list empty rather
            // than holding rows from an earlier field.
            cansysBindingList.Clear();
            if (cansisData == null) { return; }
            if (cansisData.Polygons == null) { return; }
            if (cansisData.Polygons.Count < 1) { return; }
            for (int x = 0; x < cansisData.Polygons[0].Components.Count; x++)
            {
                var component = cansisData.Polygons[0].Components[x];
                LoadCansisDataForPolygonComponent(inchDepth, component, cansysBindingList);
            }
        }

        private void LoadCansisDataForPolygonComponent(int inchDepth, SoilSurvey_CMP_Obj_V1 component, BindingList<CANSISRow> cansysBindingList)
        {
            // Returns -1 when the component has no soil name or no layers; the row is then still
            // added, with zero values and texture UNKNOWN.
            int indexWeWant = whatLayerShouldIChoose(inchDepth, component.SoilName);
            var texture = "UNKNOWN";

            var soilName = component.SoilName == null ? string.Empty : component.SoilName.SoilName;

            double totalSand = 0;
            double totalSilt = 0;
            double totalClay = 0;
            double totalOrganicCarbon = 0;

            if (indexWeWant >= 0)
            {
                totalSand = component.SoilName.Layers[indexWeWant].TSand;
                totalSilt = component.SoilName.Layers[indexWeWant].TSilt;
                totalClay = component.SoilName.Layers[indexWeWant].TClay;
                totalOrganicCarbon = component.SoilName.Layers[indexWeWant].Orgcarb;
                texture = SoilTextureCalculator.getTexture(component.SoilName.Layers[indexWeWant].TSand, component.SoilName.Layers[indexWeWant].TClay);
            }

            cansysBindingList.Add(new CANSISRow(
                        component.CMP,
                        component.Percent,
                        soilName,
                        totalSand,
                        totalSilt,
                        totalClay,
                        totalOrganicCarbon,
                        texture));
        }

        private int whatLayerShouldIChoose(int depthInInchesIWant, SoilSurvey_SoilName_Obj_V1 soil)
        {
            if (soil == null) { return -1; }
            if (soil.Layers == null) { return -1; }
            if (soil.Layers.Count <= 0) { return -1; }
            // Example: 32 inches gives (32 - 12) * 2.5 = 50; 8 inches gives -10, clamped to 0; 60
            // inches gives 120, clamped to 100.
            double percentilesWeWant = (depthInInchesIWant - 12.0) * 2.5; // 0 percentiles corresponds to a depth of 12 inches (the default amount of tillage) and 100 percentiles correspond to 52 inches.
            if (percentilesWeWant < 0.0) { percentilesWeWant = 0.0; }
            if (percentilesWeWant > 100.0) { percentilesWeWant = 100.0; }

            for (int x = 0; x < soil.Layers.Count; x++)
            {
                // The first choice is a layer whose upper and lower depths bracket the clamped
                // value; both bounds are inclusive, so on a shared boundary the earlier layer
                // wins.
                if (soil.Layers[x].UDepth <= percentilesWeWant && soil.Layers[x].LDepth >= percentilesWeWant)
                {
                    return x;
                }
            }
            // Otherwise take the first layer whose lower depth reaches the value, and if none
            // does, fall back to the first layer.
            for (int x = 0; x < soil.Layers.Count; x++)
            {
                if (soil.Layers[x].LDepth >= percentilesWeWant)
                {
                    return x;
                }
            }

            return 0;
        }
    }

}
