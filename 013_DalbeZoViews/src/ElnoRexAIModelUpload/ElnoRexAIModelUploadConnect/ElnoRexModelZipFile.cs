/*
 * Checks a zip path on its own, with a looser rule than the upload view model: no folder, count or
 * suffix checks.
 */
using System.IO.Compression;
using System.IO;

namespace DalbeZo.Views.ElnoRexAIModelUpload.ElnoRexAIModelUploadConnect;

public class ElnoRexModelZipFile
{
    private string _filepath { get; }

    public ElnoRexModelZipFile(string filepath)
    {
        _filepath = filepath;
    }
    
    /// <summary>
    /// Requires a case-sensitive ".zip" suffix and every entry name to start with the zip's name
    /// without extension. An empty archive passes because All is true on no entries.
    /// </summary>
    public bool IsValidElnoRexModelFile()
    {
        if (!_filepath.EndsWith(".zip"))
        {
            return false;
        }
        using (ZipArchive archive = ZipFile.OpenRead(_filepath))
        {
            return archive.Entries.All(t => StartOfFileNamesMatch(_filepath, t.Name));
        }
    }

    private static bool StartOfFileNamesMatch(string filepath, string entryName)
    {
        return entryName.StartsWith(Path.GetFileNameWithoutExtension(filepath));
    }
}
