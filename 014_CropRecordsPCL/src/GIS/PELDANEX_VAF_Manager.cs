/*
 * Copies an embedded text resource to a file path; File.WriteAllText creates the file or
 * overwrites an existing one.
 */
using CropRecordsPCL.Helper;
using System.IO;

namespace CropRecordsPCL.GIS;

[SRDISingleton()]
public class PELDANEX_VAF_Manager
{
    public void SaveStandard_EC_PELDANEX_VAF(string destinationPath)
    {
        string result = ResourceHelper2.LoadTextFromEmbeddedResource("CropRecordsPCL.GIS.ShapeFile.Standard_EC_GKTVAF.txt");
        File.WriteAllText(destinationPath, result);
    }
}
