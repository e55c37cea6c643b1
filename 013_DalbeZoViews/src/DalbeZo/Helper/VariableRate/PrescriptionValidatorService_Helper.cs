namespace DalbeZo.Helper.VariableRate;

using DalbeZo.Views;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

using Microsoft.Extensions.DependencyInjection;

using SkiaSharp;

using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

/// <summary>
/// Carries all infrastructure data the service needs to validate a prescription.
/// No dependency on concrete client types — the caller assembles this from whatever client is hosting the UI.
/// </summary>
public class PrescriptionValidationRequestDesktopDto
{
  public required VariableRatePrescriptionDto Prescription { get; init; }
  public required string VrWarningsText { get; init; }
  public string SwatMapSHA { get; init; } = string.Empty;
  public IFileReferenceProperties? VrDefaultMapFileReference { get; init; }
  public IFileReferenceProperties? RxSourceMapFileReference { get; init; }
  public required Guid FieldId { get; init; }
  public required Guid FarmId { get; init; }

  /// <summary>Passed on to the core validator to restrict validation to the VR Defaults.</summary>
  public bool ValidateDefaultsOnly { get; init; }
}

/// <summary>
/// Desktop-client-specific wrapper around IVariableRatePrescriptionValidator.
/// Performs the infrastructure tasks the core validator cannot do:
///   1. Generate default acres via FieldVR_DefaultAcresAndMap_Generator
///   2. Generate the current field map bitmap for map comparison
///   3. Resolve both map file references to local file paths
/// Then delegates all validation logic to the core IVariableRatePrescriptionValidator.
/// </summary>
[SRDITransient]
public class PrescriptionValidatorService_Desktop
{
    /// <summary>
    /// Fields are assigned only in the constructor.
    /// </summary>
    private IServiceProvider _serviceProvider;
    private ISwatMapStatusChecker _swatMapStatusChecker;
    private IFieldRepository _fieldRepository;
    private IFarmRepository _farmRepository;
    private IVariableRatePrescriptionValidator _coreValidator;

    public PrescriptionValidatorService_Desktop(
        IServiceProvider serviceProvider,
        ISwatMapStatusChecker swatMapStatusChecker,
        IFieldRepository fieldRepository,
        IFarmRepository farmRepository,
        IVariableRatePrescriptionValidator coreValidator)
    {
        this._serviceProvider = serviceProvider;
        this._swatMapStatusChecker = swatMapStatusChecker;
        this._fieldRepository = fieldRepository;
        this._farmRepository = farmRepository;
        this._coreValidator = coreValidator;
    }

    /// <summary>
    /// Runs the full prescription validation:
    ///   1. Generates the current map bitmap and fresh default zone acres via FieldVR_DefaultAcresAndMap_Generator
    ///   2. Resolves the VR Default Map FileReference to a local file path and compares it to the generated bitmap
    ///   3. Loads the current default Rx zone acres from the database
    ///   4. Resolves the Rx Source Map FileReference (for Rx vs SWAT MAP comparison)
    ///   5. Checks whether the field has been SWAT Mapped
    ///   6. Delegates to IVariableRatePrescriptionValidator for the shared validation logic
    /// </summary>
    public async Task<PrescriptionValidationResultDto> ValidateAsync(PrescriptionValidationRequestDesktopDto request)
    {
        CropRecordsClientDB.Field field = (CropRecordsClientDB.Field)this._fieldRepository.GetByID(request.FieldId);
        CropRecordsClientDB.Farm_Desktop farm = (CropRecordsClientDB.Farm_Desktop)this._farmRepository.GetByID(request.FarmId);

        // The generator is resolved per call and then bound to this field and farm, so its state
        // is never shared between validations.
        FieldVR_DefaultAcresAndMap_Generator generator =
            this._serviceProvider.GetRequiredService<FieldVR_DefaultAcresAndMap_Generator>();
        generator.SetFarmAndField(field, farm);
        // Generates the non-legacy bitmap; the legacy form is generated only inside the comparison
        // fallback.
        var (bitmapSuccess, bitmap) = await generator.GenerateMapBitmap(false);

        // The bitmap is disposed when validation finishes, and both map comparisons reuse it.
        using (bitmap)
        {
            CropRecordsPCL.GIS.SurferGrid.SpecificGrids.SwatMapGridAcresStats? generatedZoneAcres = null;
            // When default generation fails, the generated acres stay null and the core validator
            // receives null.
            if (await generator.GenerateDefaultAcresAndMap())
                generatedZoneAcres = generator.ZoneAcres;

            // Resolve the VR Default Map FileReference to a local file path
            string vrDefaultMapFilePath = ResolveLocalPath(request.VrDefaultMapFileReference);

            // Compare the generator-produced bitmap against the persisted VR Default map image data.
            bool vrDefaultMapMatches = true;
            // With no local VR Default file, the map is treated as matching and produces no error.
            if (!string.IsNullOrEmpty(vrDefaultMapFilePath))
                vrDefaultMapMatches = await CompareMapWithLegacyFallback(generator, bitmapSuccess, bitmap, vrDefaultMapFilePath);

            // Fetch the current saved VR Default zone acres (for comparison against generated)
            double[]? vrDefaultZoneAcres = null;
            var vrDefault = CropRecordsClientDB.FieldManager.FieldVRDefault(field);
            // Saved default acres are read only for a stored record holding V1 prescription data;
            // anything else leaves them null.
            if (vrDefault.ExistsInDatabase)
            {
                var vrDefaultPrescription = CropRecordsPCL.Models.Field.FieldVRDefault.IFieldVRDefault_Manager.GetPrescriptionData(vrDefault)
                    as CropRecordsPCL.Models.VariableRatePrescription_Data_V1;
                if (vrDefaultPrescription != null)
                    vrDefaultZoneAcres = vrDefaultPrescription.ZoneAcres;
            }

            // Resolve the Rx Source Map FileReference to a local file path
            // Only compared when the Rx has no MapSHA checksum
            bool rxBitmapFailed = false;
            string rxSourceMapFilePath = ResolveLocalPath(request.RxSourceMapFileReference);
            // The image comparison runs only when the prescription has no map checksum, so a
            // prescription that has one never raises a source-map mismatch here.
            if (!string.IsNullOrEmpty(rxSourceMapFilePath) &&
                string.IsNullOrEmpty(request.Prescription.GetMapSHA1Checksum()))
            {
                rxBitmapFailed = !await CompareMapWithLegacyFallback(generator, bitmapSuccess, bitmap, rxSourceMapFilePath);
            }

            // Check to see if the field has been SWAT Mapped
            bool hasBeenSwatMapped = await this._swatMapStatusChecker.HasFieldBeenSwatMapped(request.FieldId, farm.OwnedByCompanyID, request.FarmId);

            // Delegate all validation logic to the core validator
            var coreRequest = new PrescriptionValidationRequestDto
            {
                Prescription = request.Prescription,
                VrWarningsText = request.VrWarningsText,
                SwatMapSHA = request.SwatMapSHA,
                AcresUnit = field.AcresUnit,
                GeneratedZoneAcres = generatedZoneAcres,
                HasBeenSwatMapped = hasBeenSwatMapped,
                VrDefaultZoneAcres = vrDefaultZoneAcres,
                ValidateDefaultsOnly = request.ValidateDefaultsOnly
            };

            // Bitmap results are applied after the core validation because the Rx decision reads
            // HasAcresErrors from the core result.
            var result = await this._coreValidator.ValidateAllAsync(coreRequest);

            // Layer the bitmap comparison results on top of the core validator's output
            ApplyBitmapResults(result, vrDefaultMapMatches, rxBitmapFailed, hasBeenSwatMapped);

            return result;
        }
    }

    /// <summary>
    /// Layers the bitmap comparison results onto the core validator's output.
    /// A VR Default map mismatch is an error once the field has been SWAT Mapped.
    /// An Rx Source Map mismatch is only an error when acres also mismatch; otherwise it is a caution.
    /// </summary>
    public static void ApplyBitmapResults(PrescriptionValidationResultDto result, bool vrDefaultMapMatches, bool rxBitmapFailed, bool hasBeenSwatMapped)
    {
        // ── Default Map (an error when maps don't match and the field has been SWAT Mapped) ──
        if (!vrDefaultMapMatches && hasBeenSwatMapped)
        {
            result.HasDefaultMapErrors = true;
            // Appends on a new line to any existing default-map message instead of replacing it.
            result.DefaultMapErrorMessage = string.IsNullOrEmpty(result.DefaultMapErrorMessage)
                ? "Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed."
                : result.DefaultMapErrorMessage + Environment.NewLine +
                  "Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed.";
        }

        // ── Rx Source Map vs SWAT MAP (error if acres also differ, caution otherwise) ──
        if (rxBitmapFailed)
        {
            result.HasSourceMapWarning = true;

            if (result.HasAcresErrors)
            {
                // Bitmap mismatch + acres mismatch = hard error
                result.HasErrors = true;
                result.ErrorMessage = string.IsNullOrEmpty(result.ErrorMessage)
                    ? "Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed."
                    : result.ErrorMessage + Environment.NewLine +
                      "Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed.";
            }
            else
            {
                // Bitmap mismatch but acres match = soft warning
                result.HasCaution = true;
                // Overwrites any earlier caution message instead of appending to it.
                result.CautionMessage = "Rx Source Map does not match current selected SWAT MAP, but zone acres match.";
            }
        }
    }

    /// <summary>
    /// Resolves a FileReference to its local file path.
    /// For desktop FileReferences, delegates to FileReference_Manager.
    /// Returns an empty string if the reference is null or has no local file.
    /// </summary>
    private static string ResolveLocalPath(IFileReferenceProperties? fileRef)
    {
        // Anything that is not a desktop FileReference, including null, resolves to an empty path
        // and skips its comparison.
        if (fileRef is not CropRecordsClientDB.FileReference desktopRef)
            return string.Empty;

        return CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(desktopRef) ?? string.Empty;
    }

    /// <summary>
    /// Tries the current bitmap first, then a legacy-style bitmap, so images saved in the older
    /// rendering still match. A failed first generation returns false without trying the legacy
    /// form.
    /// </summary>
    private static async Task<bool> CompareMapWithLegacyFallback(FieldVR_DefaultAcresAndMap_Generator generator, bool bitmapSuccess, SKBitmap bitmap, string targetPath)
    {
        if (bitmapSuccess && VariableRateFileHelper.GeneratedBitmapMatchesRxImage(bitmap, targetPath))
            return true;

        if (!bitmapSuccess)
            return false;

        var (legacySuccess, legacyBitmap) = await generator.GenerateMapBitmap(true);
        // The legacy bitmap is generated for this check only and disposed here.
        using (legacyBitmap)
        {
            return legacySuccess && VariableRateFileHelper.GeneratedBitmapMatchesRxImage(legacyBitmap, targetPath);
        }
    }
}
