/*
 * Reads a set of theme ranges from an XML file. A missing file, or any exception while opening or
 * deserializing it, yields a new empty set instead of an error. Callers therefore cannot tell a
 * failed load from a file that holds no ranges.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public static class ThematicRanges_LoadFromFile
    {
        public static GridThematicRange LoadFromFile(string filePath)
        {
            var rslt = new GridThematicRange();

            if (!File.Exists(filePath))
                return rslt;

            try
            {
                var serializer = new XmlSerializer(typeof(GridThematicRange));
                using (Stream reader = new FileStream(filePath, FileMode.Open))
                {
                    rslt = (GridThematicRange)serializer.Deserialize(reader);
                }
            }
            catch (Exception) 
            {
            }
            return rslt;
        }
    }
}
