/*
 * Derives facts about an AI model from its file path: its type from name fragments, and its
 * relative path for upload.
 */
using CropRecordsPCL.Enums;
using System.IO;

namespace CropRecordsClientDB
{
    public class ElnoRexModel_Helper
    {
        public static ElnoRexAiModelType GetAiModelType(string modelPath)
        {
            ElnoRexAiModelType retval;
            string _path = modelPath;

            // The checks run in order, so "a_plantstand_narrowleaf_ps.pt" gives PlantStand, and a
            // path with neither fragment gives CropAndWeeds.
            if (_path.Contains("_plantstand_"))
            {
                retval = ElnoRexAiModelType.PlantStand;
            }
            else if (_path.Contains("narrowleaf_ps"))
            {
                retval = ElnoRexAiModelType.NarrowLeaf;
            }
            else
            {
                retval = ElnoRexAiModelType.CropAndWeeds;
            }

            return retval;
        }

        public static string GetUploadModelPath(string modelPath)
        {
            // Only the file name is kept: "models/v3/a.pt" becomes "weights/a.pt".
            return $"weights/{Path.GetFileName(modelPath)}";
        }
    }
}
