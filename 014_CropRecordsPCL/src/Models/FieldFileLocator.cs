/*
 * Routes a request for a field's file to the specialized locator that matches the file type, and
 * returns that locator's result unchanged: either an app file path or NotFound. The caller needs
 * no knowledge of the individual locators.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using OneOf;
using OneOf.Types;

namespace CropRecordsPCL.Models;

public class FieldFileLocator : IFieldFileLocator {
    private readonly ILogger<FieldFileLocator> _logger;
    private readonly IFieldSwatMapLocator _fieldSwatMapLocator;
    private readonly IFieldYieldMapLocator _fieldYieldMapLocator;

    public FieldFileLocator(ILogger<FieldFileLocator> logger, IFieldSwatMapLocator fieldSwatMapLocator, IFieldYieldMapLocator fieldYieldMapLocator) {
        _logger = logger;
        _fieldSwatMapLocator = fieldSwatMapLocator;
        _fieldYieldMapLocator = fieldYieldMapLocator;
    }

    /// <summary>
    /// SwatMapGrid ignores cropYear, which only the yield map search uses, so the default of 0 is
    /// passed through unchanged there. Any other file type returns NotFound without calling a
    /// locator. ConfigureAwait(false) lets each continuation resume off the caller's
    /// synchronization context.
    /// </summary>
    public async Task<OneOf<FilePathApp, NotFound>> FindFile(IField field, FieldFileType fieldFileType, int cropYear = 0) {
        return fieldFileType switch {
            FieldFileType.SwatMapGrid => await _fieldSwatMapLocator.FindSwatMapGrdOnDisk(field).ConfigureAwait(false),
            FieldFileType.YieldMapGrid => await _fieldYieldMapLocator.FindYieldMapGrdOnDisk(field, cropYear).ConfigureAwait(false),
            _ => new NotFound()
        };
    }

}
