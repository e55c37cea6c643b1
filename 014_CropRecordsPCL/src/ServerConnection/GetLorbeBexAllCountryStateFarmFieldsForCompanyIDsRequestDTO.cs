/*
 * Pairs a request with no fields with a result that carries only an Errors flag.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexAllCountryStateFarmFieldsForCompanyIDsRequestDTO
    {
        public GetLorbeBexAllCountryStateFarmFieldsForCompanyIDsRequestDTO()
        {
        }
    }

    public class GetLorbeBexAllCountryStateFarmFieldsForCompanyIDsResultDTO
    {
        public bool Errors { get; set; }
    }
}
