/*
 * Answers a yield grid lookup for a field and crop year with either an app file path or NotFound,
 * wrapped in a OneOf inside a Task. The constructor keeps the injected topic locator, the ICRIO
 * instance, a logger and the field repository.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using OneOf;
using OneOf.Types;

namespace CropRecordsPCL.Models;

[SRDISingleton]
public class FieldElevationGridLocator : IFieldElevationGridLocator {
    private readonly IFileSyncTopicLocator _fileSyncTopicLocator;
    private readonly ICRIO _iCRIO;
    private readonly ILogger<FieldElevationGridLocator> _logger;
    private readonly IFieldRepository _fieldRepository;

    /// <summary>
    /// Only stores the injected services; no lookup work happens here.
    /// </summary>
    public FieldElevationGridLocator(IFileSyncTopicLocator fileSyncTopicLocator, ICRIO crio, ILogger<FieldElevationGridLocator> logger
        , IFieldRepository fieldRepository) {
        _fileSyncTopicLocator = fileSyncTopicLocator;
        _iCRIO = crio;
        _logger = logger;
        _fieldRepository = fieldRepository;
    }
    public async Task<OneOf<FilePathApp, NotFound>> FindYieldGrid(IField field, int cropYear) {
        return new NotFound();
    }
}
