/*
 * Pairs one calendar date with a count of images, held as a long.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public class ElnoRexImagesForDay
{
    public long NumberOfImages;
    public DateTime Date;
}
