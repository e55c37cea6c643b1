/*
 * Resolves a field file by type and crop year to a path or NotFound. cropYear defaults to 0 when
 * omitted.
 */
using OneOf;
using OneOf.Types;
using System.Threading.Tasks;
namespace CropRecordsPCL.Models;

public interface IFieldFileLocator
{
    Task<OneOf<FilePathApp, NotFound>> FindFile(IField field, FieldFileType fieldFileType, int cropYear = 0);
}
