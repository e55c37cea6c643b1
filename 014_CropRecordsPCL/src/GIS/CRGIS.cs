/*
 * Reads GIS inputs through the injected ICRIO file abstraction and turns them into parsed objects:
 * a ShapeFile with optional DBF attributes and PELDANEX_VAF styling text, or a Surfer6Grid built
 * from raw bytes. CSV conversion is passed straight to the injected converter, so the class holds
 * no state beyond its two dependencies.
 */
using CropRecordsPCL.Models;
using System;
using System.IO;
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.GIS
{
    [SRDISingleton]
    public class CRGIS
    {
        private ICRIO cam;
        private CR_CSV_ToShapeFile can;

        public CRGIS(ICRIO crIO, CR_CSV_ToShapeFile csv_to_shapefile)
        {
            cam = crIO;
            can = csv_to_shapefile;
        }

        /// <summary>
        /// The VAF and DBF paths are optional: a null, empty or nonexistent path is skipped. Any
        /// exception while checking or reading the DBF is caught and leaves it null, so the shape
        /// loads without attributes. Errors reading the .shp file itself reach the caller.
        /// </summary>
        public ShapeFile LoadShapeFile(FilePathApp filepath_shp, FilePathApp dbf_filepath, FilePathApp peldanex_vaf_path)
        {
            var buffer_shp = cam.File.ReadAllBytes(filepath_shp);
            string gktvaf_data = "";
            if (peldanex_vaf_path != null && peldanex_vaf_path.ToString() != "" && cam.File.Exists(peldanex_vaf_path))
            {
                gktvaf_data = cam.File.ReadAllText(peldanex_vaf_path);
                gktvaf_data = gktvaf_data.Replace("\0", string.Empty);
            }

            byte[] dbf_data = null;
            try
            {
                if (dbf_filepath != null && dbf_filepath.ToString() != "" && cam.File.Exists(dbf_filepath))
                {
                    dbf_data = cam.File.ReadAllBytes(dbf_filepath);
                }
            }
            catch { }
            ShapeFile sf = new ShapeFile();
            // Geometry is set first. Styling and attributes are then applied to the same
            // ShapeFile, each one only when its data was found.
            sf.SetBytes(ref buffer_shp);
            if (gktvaf_data != null && gktvaf_data != "")
            {
                sf.SetGKVAF(gktvaf_data);
            }
            if (dbf_data != null) sf.SetDBF(ref dbf_data);

            return sf;
        }

        /// <summary>
        /// Loads a Gridded binary file into a Surfer6Grid
        /// </summary>
        /// <param name="filePath">the file path to the gridded binary file</param>
        /// <returns>the surfer reader</returns>
        public Surfer6Grid LoadGrid(FilePathApp filePath)
        {
            Surfer6Grid reader = new Surfer6Grid();
            byte[] fileData = cam.File.ReadAllBytes(filePath);
            reader.SetBytes(ref fileData);
            return reader;
        }

        public bool CSV_To_ShapeFile(FilePathApp csvFilePath, FilePathApp shpFilePath, double minPointSpacing)
        {
            return can.Convert(csvFilePath, shpFilePath, minPointSpacing);
        }
    }
}
