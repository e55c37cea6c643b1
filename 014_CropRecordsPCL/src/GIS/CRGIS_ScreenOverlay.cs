/*
 * Overlay image bytes with a file name that defaults to empty; it carries no geographic bounds.
 */
namespace CropRecordsPCL.GIS
{
    public class CRGIS_ScreenOverlay : ICRGIS_Overlay
    {
        public byte[] Overlay { get; set; }
        public string OverlayFileName { get; set; }

        public CRGIS_ScreenOverlay()
        {
            this.OverlayFileName = "";
        }
    }
}
