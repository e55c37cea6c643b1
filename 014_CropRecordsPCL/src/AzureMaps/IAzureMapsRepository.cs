/*
 * Generates an Azure Maps SAS token. By default it lasts 480 minutes (8 hours) at 25 requests per
 * second.
 */
namespace CropRecordsPCL.AzureMaps;

public interface IAzureMapsRepository
{
    AzureMapsTokenDto GenerateSasToken(int validMinutes = 480, int maxRatePerSecond = 25, CancellationToken? cancellationToken = null);
}
