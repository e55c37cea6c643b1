/*
 * Writes a set of theme ranges to a new XML file. An existing file is left untouched and false is
 * returned. Otherwise, exceptions during writing are caught and true is returned, so true means
 * only that no file existed beforehand.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public static class ThematicRanges_SaveToFile
    {

        public static bool SaveToFile(GridThematicRange gridThematicRange, string filePath)
        {
            if (File.Exists(filePath))
                return false;

            try
            {
                var serializer = new XmlSerializer(typeof(GridThematicRange));
                using (Stream writer = new FileStream(filePath, FileMode.OpenOrCreate))
                {
                    serializer.Serialize(writer, gridThematicRange);
                }
            }
            catch (Exception) 
            {
            }
            return true;
        }
    }
}
