/*
 * Holds one wrapped caption line's text and its measured pixel width.
 */
namespace CropRecordsPCL.TD
{
    public class Line
    {
        public string Value { get; set; }
        public float Width { get; set; }
    }
}
