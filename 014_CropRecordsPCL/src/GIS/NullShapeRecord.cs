/*
 * Null shape record: reading accepts the bytes and always succeeds, and writing emits only the
 * type field.
 */
namespace CropRecordsPCL.GIS;

public class NullShapeRecord : ShapeFileRecord
{
    public override ShapeType ShapeType => ShapeType.Null;

    public override string ShapeTypeDescription => "Null Shape";

    public override int Size => 5;

    protected override bool SetRecordContentsBytes(ref byte[] Bytes, int CurrentIndex)
    {
        return true;
    }

    protected override void GetRecordContentsBytes(ref byte[] bytes, int currentIndex, ShapeFile shapeFile)
    {
        // Writes a 4-byte zero, the Null shape type code in the shapefile format.
        Array.Copy(BitConverter.GetBytes(0), 0, bytes, currentIndex, 4);
    }
}
