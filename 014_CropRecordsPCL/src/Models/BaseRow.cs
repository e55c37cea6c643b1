/*
 * An empty base class with only a parameterless constructor.
 */
namespace CropRecordsPCL.Models
{
    public class BaseRow
    {
        public BaseRow()
        {
        }
    }
}
