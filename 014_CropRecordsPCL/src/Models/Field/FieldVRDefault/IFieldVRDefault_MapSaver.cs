/*
 * Copies a field VR default's referenced map file to a given path. Returns false when there is no
 * reference or when the reference lookup returns null.
 */
namespace CropRecordsPCL.Models.Field.FieldVRDefault;

public static class IFieldVRDefault_MapSaver
{
    public static bool SaveMapAs(this IFieldVRDefault fieldVrDefault, string filePath)
    {
        if (fieldVrDefault.MapFileReferenceID == Guid.Empty)
        {
            return false;
        }

        var fileRef = fieldVrDefault.IMapFileReference();

        if (fileRef is null)
        {
            return false;
        }

        fileRef.CopyToTemporaryFile(filePath);

        // Success is judged by whether a file exists at filePath after the copy.
        return File.Exists(filePath);
    }
}
