/*
 * Wraps a device path string as its own type, adding only a constructor.
 */
namespace CropRecordsPCL.Models;

public class FilePathDevice : ExtendableString
{
    public FilePathDevice(string s) : base(s)
    {
    }

}
