/*
 * Links an image file to a farm map. The file is turned into a FileReference, and when that
 * reference exists in the database, the map points at it and is saved with a new revision. Returns
 * true only in that case; a missing file returns false.
 */
namespace CropRecordsClientDB;

public static class FarmMap_Manager
    {
        public static bool SetImage(this FarmMap farmmap, string ImageFileName)
        {
            bool Success = false;

            if (File.Exists(ImageFileName))
            {
                FileInfo fi = new FileInfo(ImageFileName);

                FileReference fr = FileReference_Manager.CreateFromFile(farmmap.DBInfo, ImageFileName);
                if (fr != null)
                {
                    if (fr.ExistsInDatabase)
                    {
                        farmmap.FileReferenceID = fr.FileReferenceID;

                        farmmap.Save();
                        Success = true;
                    }
                }
            }

            return Success;
        }
    }
