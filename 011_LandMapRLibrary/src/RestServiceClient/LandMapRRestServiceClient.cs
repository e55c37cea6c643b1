namespace LandMapRLibrary.RestServiceClient
{
    /// <summary>
    /// Client of the LandMapR REST service. The program runs LandMapR in process (LandMapR.Run), so no
    /// job calls the service and the client has no calls of its own; CropRecordsServer imports it.
    /// </summary>
    public static class LandMapRRestServiceClient
    {
    }
}
