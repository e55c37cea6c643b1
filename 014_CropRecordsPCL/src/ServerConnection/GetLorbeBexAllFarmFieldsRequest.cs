/*
 * Declares an empty static class for the all-farm-fields lookup.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexAllFarmFieldsRequest
    {
    }
}
