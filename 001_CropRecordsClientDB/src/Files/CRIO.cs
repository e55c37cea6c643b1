/*
 * Groups one file helper, one path helper and one directory helper per instance behind ICRIO; each
 * property returns the same object every time.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
namespace CropRecordsClientDB.Files
{
    public class CRIO : ICRIO
    {
        CRFileIO crFileIO = new CRFileIO();
        CRPathIO crPathIO = new CRPathIO();
        CRDirectoryIO crDirectoryIO = new CRDirectoryIO();
        
        public ICRFileIO File { get {  return crFileIO; } }
        public ICRPathIO Path { get { return crPathIO; } }

        public ICRDirectoryIO Directory { get {  return crDirectoryIO; } }
    }
}
