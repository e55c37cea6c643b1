/*
 * Adds to the generic async repository a lookup of one precipitation-correction record by serial
 * number and year, and a save keyed by the same pair plus a corrections object.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTPrecipitationCorrectionAsyncRepository :
    IAsyncRepository<IQualeVexIOTPrecipitationCorrectionProperties>
{
    Task<IQualeVexIOTPrecipitationCorrectionProperties> GetBySerialAndYearAsync(int serialNumber, int year,
        CancellationToken? ct = null);

    Task SaveAsync(int serialNumber, int year, QualeVexIOTPrecipitationCorrectionDto corrections,
        CancellationToken? ct = null);

}
