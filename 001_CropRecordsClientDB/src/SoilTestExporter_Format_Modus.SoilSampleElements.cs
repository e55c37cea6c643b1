/*
 * Builds ExpandoObject trees for a soil sample: a DepthRef list of one or two fixed depth entries,
 * and a sample element that pairs generated metadata with depths derived from a SoilTest.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
        #region SoilSample

        private static ExpandoObject GenerateElement_DepthRefs(int depthCount)
        {
            dynamic DepthRefs = new ExpandoObject();
            var Depths = new List<ExpandoObject>();
            // The list is attached before it is filled, so the later Adds appear under DepthRef.
            DepthRefs.DepthRef = Depths;


            dynamic depth1 = new ExpandoObject();
            SetAttribute(depth1, "@DepthID", 1);
            depth1.Name = "Soil 1, 8in";
            depth1.ColumnDepth = 8;
            depth1.DepthUnit = "in";
            Depths.Add(depth1);


            // Only a count of exactly 2 adds the second depth; any other value, including 0 or 3,
            // yields just the first.
            if (depthCount == 2)
            {
                dynamic depth2 = new ExpandoObject();
                SetAttribute(depth2, "@DepthID", 2);
                depth2.Name = "Soil 2, 8-24in";
                depth2.ColumnDepth = 18;
                depth2.DepthUnit = "in";
                Depths.Add(depth2);
            }

            return DepthRefs;
        }

        private static ExpandoObject GenerateElement_SoilSample(SoilTest soilTest)
        {
            dynamic SoilSample = new ExpandoObject();

            // The ID falls in 1..9999, and each coordinate gains a random offset in [0, 0.000001),
            // so repeated calls give slightly different points.
            SoilSample.SampleMetaData = GenerateElement_SampleMetaData(new Random().Next(1, 10000), 4326, -83.8276587578042 + new Random().NextDouble() * 0.000001, 54.1626483031319 + new Random().NextDouble() * 0.000001);

            SoilSample.Depths = GenerateElement_Depths(soilTest);

            return SoilSample;
        }

        #endregion SoilSample
    }
}
