using System;
using System.Numerics;

namespace CropRecordsPCL.GIS
{
    public partial class ApplicationMapCreator
    {
        /// <summary>
        /// The weight of each cell in the fringe around the core: 1 next to the core, falling by
        /// 1/smoothRadius a cell to 1/smoothRadius at smoothRadius cells out; 0 in the core and
        /// beyond the fringe.
        /// </summary>
        public static T[] CreateApplicationMap<T>(T[] inputMap, bool[] coreMap, int width, int height, int smoothRadius) where T : IFloatingPoint<T>
        {
            int[] distanceMap = CalculateDistanceMap(inputMap, coreMap, width, height, smoothRadius);
            T[] applicationMap = new T[distanceMap.Length];
            for (int i = 0; i < distanceMap.Length; i++)
            {
                applicationMap[i] = distanceMap[i] == 0 || distanceMap[i] == int.MaxValue
                    ? T.Zero
                    : T.CreateChecked(smoothRadius + 1 - distanceMap[i]) / T.CreateChecked(smoothRadius);
            }
            return applicationMap;
        }

        /// <summary>
        /// The larger of the two weights of each cell.
        /// </summary>
        public static T[] CombineApplicationMaps<T>(T[] firstMap, T[] secondMap) where T : IFloatingPoint<T>
        {
            T[] combined = new T[firstMap.Length];
            for (int i = 0; i < firstMap.Length; i++)
            {
                combined[i] = T.Max(firstMap[i], secondMap[i]);
            }
            return combined;
        }
    }
}
