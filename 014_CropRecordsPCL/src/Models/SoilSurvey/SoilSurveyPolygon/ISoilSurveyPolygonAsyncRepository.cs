/*
 * Adds two queries that return a full polygon DTO, one by PolyID string and one by field, where
 * the polygon source defaults to CanSIS; both require a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurveyPolygon;

public interface ISoilSurveyPolygonAsyncRepository : IAsyncRepository<ISoilSurveyPolygonProperties>
{
    Task<SoilSurveyFullPolygonDto> GetFull(string polyId, CancellationToken cancellationToken);

    Task<SoilSurveyFullPolygonDto> ForField(Guid fieldId, CancellationToken cancellationToken, SwatConstants.SoilSurvey.PolygonSource source = SwatConstants.SoilSurvey.PolygonSource.CanSIS);
}
