using System;
using System.Collections.Generic;
using System.Numerics;

namespace CropRecordsPCL.GIS
{
    public partial class ApplicationMapCreator
    {
        /// <summary>
        /// Creates an attenuation map using the specified map with inverted core area.
        /// </summary>
        /// <param name="inputMap">The DEM map to use in calculations.</param>
        /// <param name="coreMap">Designated core area and spillway.</param>
        /// <param name="width">DEM map width map in cells.</param>
        /// <param name="smoothRadius">The maximum distance in cells to consider for the edges.</param>
        public static T[] CreateBidirectionalApplicationMap<T>(T[] inputMap, bool[] coreMap, int width, int height, int smoothRadius) where T : IFloatingPoint<T>
        {
            // A pass from the core side and a pass from the inverted core cover both sides of the
            // core boundary before the two are combined.
            T[] coreApplicationMap = CreateApplicationMap(inputMap, coreMap, width, height, smoothRadius);

            bool[] invertedCoreMap = new bool[coreMap.Length];
            for (int i = 0; i < coreMap.Length; i++) invertedCoreMap[i] = !coreMap[i];
            T[] invertedApplicationMap = CreateApplicationMap(inputMap, invertedCoreMap, width, height, smoothRadius);
            return CombineApplicationMaps(coreApplicationMap, invertedApplicationMap);
        }

        /// <summary>
        /// Calculate the distance map of the specified DEM map.
        /// </summary>
        /// <param name="width">The width of the DEM map in cells.</param>
        /// <param name="height">The height of the DEM map in cells.</param>
        private static int[] CalculateDistanceMap<T>(T[] demMap, bool[] coreMap, int width, int height, int maxDistanceInCells) where T : IFloatingPoint<T>
        {
            // Breadth-first search from every core cell over 4-connected neighbours, so each value
            // is the shortest step count to the core, e.g. a diagonal neighbour is 2. Core cells
            // are 0. Cells farther than maxDistanceInCells keep int.MaxValue, and with no core
            // cells every cell does.
            int[] distanceMap = new int[width * height];
            Array.Fill(distanceMap, int.MaxValue);

            Queue<int> queue = new Queue<int>();
            for (int i = 0; i < coreMap.Length; i++)
            {
                if (coreMap[i])
                {
                    distanceMap[i] = 0;
                    queue.Enqueue(i);
                }
            }
            int[] dx = { -1, 1, 0, 0 };
            int[] dy = { 0, 0, -1, 1 };
            while (queue.Count > 0)
            {
                int currentIndex = queue.Dequeue();
                // Row-major layout: index = y * width + x.
                int currentX = currentIndex % width;
                int currentY = currentIndex / width;
                int currentDistance = distanceMap[currentIndex];

                for (int direction = 0; direction < 4; direction++)
                {
                    int newX = currentX + dx[direction];
                    int newY = currentY + dy[direction];
                    if (newX >= 0 && newX < width && newY >= 0 && newY < height)
                    {
                        int newIndex = newY * width + newX;
                        int newDistance = currentDistance + 1;

                        // Breadth-first order means the first distance written is already the
                        // smallest; the < test stops a cell being queued twice.
                        if (newDistance <= maxDistanceInCells && newDistance < distanceMap[newIndex])
                        {
                            distanceMap[newIndex] = newDistance;
                            queue.Enqueue(newIndex);
                        }
                        else if (newDistance > maxDistanceInCells && distanceMap[newIndex] == int.MaxValue)
                        {
                            distanceMap[newIndex] = int.MaxValue; // Mark as outer margin
                        }
                    }
                }
            }
            return distanceMap;
        }
    }
}
