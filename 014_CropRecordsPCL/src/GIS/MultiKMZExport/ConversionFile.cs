/*
 * Wraps a file path. The folder, bare name and name with extension are recomputed from FilePath on
 * every read, so they follow any change to it.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class ConversionFile
{
    public ConversionFile(string filePath)
    {
        FilePath = filePath;
    }

    public string FilePath { get; set; }

    public string FolderName => Path.GetDirectoryName(FilePath);
    public string FileName => Path.GetFileNameWithoutExtension(FilePath);

    public string FileNameWithExtension => Path.GetFileName(FilePath);
}
