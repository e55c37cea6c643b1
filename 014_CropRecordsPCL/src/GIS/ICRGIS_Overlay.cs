namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// An overlay image read from a KMZ: its bytes and the file name it had in the KMZ.
    /// </summary>
    public interface ICRGIS_Overlay
    {
        byte[] Overlay { get; set; }
        string OverlayFileName { get; set; }
    }
}
