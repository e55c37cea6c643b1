/*
 * Carries its values as public fields, not properties.
 */
namespace CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints
{
    public class GetLorbebexPoints_Request
    {
        public string LorbebexName = string.Empty;
        public long StartTicks;
        public long EndTicks;
    }
}
