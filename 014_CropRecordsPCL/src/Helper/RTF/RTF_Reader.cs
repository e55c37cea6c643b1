/*
 * Parses RTF text into an RtfPipe document in a single call.
 */
namespace CropRecordsPCL.Helper.RTF
{
    public static class RTF_Reader
    {
        public static RtfPipe.Document ReadRTF(string rtfText)
        {
            RtfPipe.Parser parser = new RtfPipe.Parser(rtfText);
            return parser.Parse();
        }
    }
}
