/*
 * Relaxes a height grid towards the mean of each cell's four neighbours, scaling each cell's
 * change by a weight from an application map built from the core mask. Two buffers alternate
 * between passes: each pass reads one buffer and writes the other. Passes stop when the largest
 * change in a pass falls below the tolerance or the iteration cap is reached. The last result is
 * then copied back into demMap in place.
 */
using System;

namespace CropRecordsPCL.GIS 
{
    public static class Inpainter
    {
        public static void PoissonInpaint(float[] demMap, bool[] coreMap, int width, int height, int radius, int maxIterations = 5000, float tolerance = 1e-3f)
        {
            float[] applicationMap = ApplicationMapCreator.CreateApplicationMap(demMap, coreMap, width, height, radius);

            float[] inpaintedMap = new float[demMap.Length];
            Array.Copy(demMap, inpaintedMap, demMap.Length);

            float[] newInpaintedMap = new float[demMap.Length];
            Array.Copy(inpaintedMap, newInpaintedMap, inpaintedMap.Length);

            int[] neighborOffsets = { 1, -1, width, -width };

            for (int iteration = 0; iteration < maxIterations; iteration++)
            {
                float maxDifference = 0;

                // The outer rows and columns are never visited, so they keep their input values in
                // both buffers.
                for (int y = 1; y < height - 1; y++)
                {
                    for (int x = 1; x < width - 1; x++)
                    {
                        int index = x + y * width;
                        // Core cells and cells of weight 1 are carried over unchanged, so they act
                        // as fixed values for their neighbours.
                        if (coreMap[index] || applicationMap[index] == 1)
                        {
                            newInpaintedMap[index] = inpaintedMap[index];
                            continue;
                        }

                        float sum = 0;
                        float count = 0;

                        foreach (int offset in neighborOffsets)
                        {
                            int neighborIndex = index + offset;
                            if (neighborIndex >= 0 && neighborIndex < inpaintedMap.Length)
                            {
                                sum += inpaintedMap[neighborIndex];
                                count++;
                            }
                        }

                        float origValue = inpaintedMap[index];
                        float newValue = origValue;
                        if (count > 0)
                        {
                            float averageNeighbor = sum / count;
                            // For weight 0.25, a current value of 10 and a neighbour mean of 14,
                            // the new value is 10 × 0.75 + 14 × 0.25 = 11.
                            newValue = origValue * (1 - applicationMap[index]) + averageNeighbor * applicationMap[index];
                        }

                        float diff = Math.Abs(newValue - origValue);
                        if (diff > maxDifference)
                            maxDifference = diff;

                        newInpaintedMap[index] = newValue;
                    }
                }

                // After the swap, inpaintedMap holds this pass's result, which the next pass reads
                // and the final copy writes out.
                float[] temp = inpaintedMap;
                inpaintedMap = newInpaintedMap;
                newInpaintedMap = temp;

                if (maxDifference < tolerance)
                    break;
            }
            Array.Copy(inpaintedMap, demMap, inpaintedMap.Length);
        }
    }
}
