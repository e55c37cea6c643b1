/*
 * Builds the soil element of a Modus export: one sample per soil test, plus depth references sized
 * to the deepest sample.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        #region Functions

        #region Modus Format

        #region Soil

        private static ExpandoObject GenerateElement_Soil(List<SoilTest> soilTests)
        {

            dynamic element = new ExpandoObject();
            element.DepthRefs = null; //Ensure DepthRefs is first in the array order
            element.SoilSample = new List<ExpandoObject>();

            int maxDepthCount = 0;
            foreach (var soilTest in soilTests)
            {
                dynamic elementSoilSample = GenerateElement_SoilSample(soilTest);
                element.SoilSample.Add(elementSoilSample);

                // Tracks the largest depth count: samples with 2 and 3 depths give 3. An empty
                // list leaves 0 and no samples.
                if (elementSoilSample.Depths.Depth.Count > maxDepthCount)
                    maxDepthCount = (int)elementSoilSample.Depths.Depth.Count;
            }

            // Filled only after the loop, because the size depends on every sample.
            element.DepthRefs = GenerateElement_DepthRefs(maxDepthCount);

            return element;
        }

        #endregion Soil

        #endregion Modus Format

        #endregion Functions
    }
}
