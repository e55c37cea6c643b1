/*
 * A request DTO with no fields, and a result DTO holding only an Errors flag.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexAllFarmFieldsRequestDTO
    {
        public GetLorbeBexAllFarmFieldsRequestDTO()
        {
        }
    }

    public class GetLorbeBexAllFarmFieldsResultDTO
    {
        public bool Errors { get; set; }
    }
}
