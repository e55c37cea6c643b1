namespace CropRecordsPCL.Models.Files.FileReference;
#pragma warning disable CS8618
/// <summary>
/// Plain carrier for file reference properties. The dates are stored as DateTime ticks.
/// </summary>
public class FileReferenceDto : IFileReferenceProperties
{
    public long FileDateChangedTicks { get; set; }
    public long FileDateCreatedTicks { get; set; }
    public string FileName { get; set; }
    public Guid FileReferenceID { get; set; }
    public long FileSize { get; set; }
    public string Md5checksum { get; set; }
    public bool Obsolete { get; set; }
    public string SHA1checksum { get; set; }
    public bool Uploaded { get; set; }
}
#pragma warning restore CS8618
