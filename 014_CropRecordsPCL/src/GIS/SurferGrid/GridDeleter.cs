/*
 * Deletes a .grd file and then its sibling .gdw and .COL_TAB files. It throws if the name is blank
 * or if any of the three files is missing.
 */
using System;
using System.IO;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridDeleter
    {
        public static void DeleteGrid(this Grid grid, string grdFileName)
        {
            if(string.IsNullOrWhiteSpace(grdFileName))
            {
                throw new Exception("Delete grid filename is empty - not deleting.");
            }
            
            // Each file is deleted as soon as it is checked. If a later sibling is missing, the
            // earlier files are already gone when the exception is thrown.
            if (File.Exists(grdFileName))
            {
                File.Delete(grdFileName);
            }
            else
            {
                throw new Exception("File ("+grdFileName+") does not exist to delete.");
            }
            // Siblings share the directory and base name. For example, fields/a.grd gives
            // fields/a.gdw and fields/a.COL_TAB.
            var gdwFilename = Path.Combine(Path.GetDirectoryName(grdFileName), (Path.GetFileNameWithoutExtension(grdFileName) + ".gdw")); ;
            var colTabFilename = Path.Combine(Path.GetDirectoryName(grdFileName), (Path.GetFileNameWithoutExtension(grdFileName) + ".COL_TAB"));
            if (File.Exists(gdwFilename))
            {
                File.Delete(gdwFilename);
            }
            else
            {
                throw new Exception("File (" + gdwFilename + ") does not exist to delete.");
            }
            if (File.Exists(colTabFilename))
            {
                File.Delete(colTabFilename);
            }
            else
            {
                throw new Exception("File (" + colTabFilename + ") does not exist to delete.");
            }
        }
    }
}
