/*
 * Unit of a quantity, with a read-only Name and a settable QuantityOf.
 */
namespace CropRecordsPCL
{
    public interface QuantityUnit
    {
        string Name { get; }

        QuantityOf QuantityOf { get; set; }
    }

}
