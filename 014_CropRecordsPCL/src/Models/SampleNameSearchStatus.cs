/*
 * Lists results of a sample name search; Found, value 0, is the default.
 */
namespace CropRecordsPCL.Models
{
    public enum SampleNameSearchStatus
    {
        Found,
        DuplicateSampleName,
        NotFound
    }
}
