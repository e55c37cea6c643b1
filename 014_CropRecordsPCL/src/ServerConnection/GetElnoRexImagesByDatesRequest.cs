/*
 * Declares a request that carries an ElnoRex image filter and a reply that holds an image list,
 * with the same shape as the GetElnoRexImages pair.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public class GetElnoRexImagesByDatesRequestDTO
{
    public ServerSync_ElnoRex_GetImages_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexImagesByDatesResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    public List<ServerSync_ElnoRex_Image_Result_V1> ElnoRexImages { get; set; } = [];
}
