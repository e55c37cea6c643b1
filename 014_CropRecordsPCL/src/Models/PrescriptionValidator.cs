/*
 * Validates a variable-rate prescription request and folds every check into one result carrying
 * error, caution and default-map flags and messages. ValidateAllAsync resolves the prescription
 * data, runs the field checks unless only defaults are requested, and always runs the map and
 * acres checks. Each check writes into a fresh per-call ValidationState. BuildResult then reads
 * only that state and the data's products and mods, and applies precedence rules between errors
 * and cautions. All work is synchronous, and the result is returned as an already completed task.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

namespace CropRecordsPCL.Models
{
    public record RateDeviation(
        double Rate,
        double DeviationPercentage,
        bool ExceedsCautionThreshold);

    /// <summary>
    /// Request DTO carrying pre-computed values needed to validate a prescription.
    /// </summary>
    public class PrescriptionValidationRequestDto
    {
        public required VariableRatePrescriptionDto Prescription { get; init; }

        /// <summary>
        /// Only checked by ValidateVrWarnings, so it is ignored when ValidateDefaultsOnly is set.
        /// </summary>
        public required string VrWarningsText { get; init; }

        /// <summary>
        /// Used both to pick the acres tolerance buffer for the per-zone default check and by the
        /// overall zone acres validation.
        /// </summary>
        public required string AcresUnit { get; init; }

        /// <summary>SHA1 checksum of the currently selected SWAT MAP file.</summary>
        public string SwatMapSHA { get; init; } = string.Empty;

        /// <summary>Generated zone acres from the SWAT MAP grid.</summary>
        public SwatMapGridAcresStats? GeneratedZoneAcres { get; init; }

        /// <summary>
        /// Stored VR default zone acres (10 values). Pass null when defaults do not apply.
        /// </summary>
        public double[]? VrDefaultZoneAcres { get; init; }

        /// <summary>
        /// When false, acres, default-acres and source-map problems are not reported as errors, and
        /// a not-mapped caution replaces any other caution text.
        /// </summary>
        public bool HasBeenSwatMapped { get; init; } = true;

        /// <summary>
        /// Skips the file name, controller, notes, layer, warning text and mod name checks. The map
        /// and acres checks still run, and an applied mod still adds its caution.
        /// </summary>
        public bool ValidateDefaultsOnly { get; init; }
    }

    public class PrescriptionValidationResultDto
    {
        public bool HasErrors { get; set; }
        public bool HasCaution { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
        public bool HasDefaultMapErrors { get; set; }
        public string DefaultMapErrorMessage { get; set; } = string.Empty;
        public bool HasDefaultAcresErrors { get; set; }
        public string CautionMessage { get; set; } = string.Empty;
        public bool HasSourceMapWarning { get; set; }
        public bool HasAcresErrors { get; set; }
        public bool HasBeenSwatMapped { get; set; } = true;
        public SwatMapGridAcresStats? GeneratedZoneAcres { get; set; }
    }

    [SRDITransientAsInterfaces]
    public class PrescriptionValidator : IVariableRatePrescriptionValidator
    {
        /// <summary>
        /// Per-call scratch state; validity flags start true, so a check that is skipped counts as
        /// passed.
        /// </summary>
        private sealed class ValidationState
        {
            public bool PrescriptionFileNameIsValid = true;
            public bool MachineControllerNameIsValid = true;
            public bool NotesAreValid = true;
            public bool LayersAreValid = true;
            public bool VrWarningTextIsValid = true;
            public bool ModsAreValid = true;
            public string PrescriptionErrorMessage = string.Empty;
            public string MachineControllerErrorMessage = string.Empty;
            public string NotesErrorMessage = string.Empty;
            public string LayerErrorMessage = string.Empty;
            public string VrWarningsErrorMessage = string.Empty;
            public string ModNamesErrorMessage = string.Empty;
            public bool MapIsValid = true;
            public bool HasDefaultAcresErrors;
            public bool AcresAreValid = true;
            public bool HasSourceMapWarning;
            public bool HasBeenSwatMapped = true;
            public string MapErrorMessage = string.Empty;
            public string AcresErrorMessage = string.Empty;
            public SwatMapGridAcresStats? GeneratedZoneAcres;
        }

        /// <summary>
        /// Order matters only in that BuildResult must run last, because it reads every flag the
        /// two check steps set.
        /// </summary>
        public Task<PrescriptionValidationResultDto> ValidateAllAsync(PrescriptionValidationRequestDto request)
        {
            var state = new ValidationState();

            // If ToData returns null or another type, the `as` cast yields null and an empty data
            // object is validated instead.
            var resolvedData = request.Prescription.ToData() as VariableRatePrescription_Data_V1
                               ?? new VariableRatePrescription_Data_V1();

            if (!request.ValidateDefaultsOnly)
            {
                ValidatePrescriptionFields(request, resolvedData, state);
            }

            ValidateMapAndAcres(request, resolvedData, state);

            return Task.FromResult(BuildResult(resolvedData, state));
        }

        private static void ValidatePrescriptionFields(
            PrescriptionValidationRequestDto request,
            VariableRatePrescription_Data_V1 data,
            ValidationState state)
        {
            (state.PrescriptionFileNameIsValid, state.PrescriptionErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateFileName(request.Prescription.PrescriptionFileName);

            (state.MachineControllerNameIsValid, state.MachineControllerErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateMachineController(request.Prescription.MachineControllerType);

            (state.NotesAreValid, state.NotesErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateNotes(request.Prescription.Notes);

            (state.LayersAreValid, state.LayerErrorMessage) = data.Products!.ValidateAllLayers();

            (state.VrWarningTextIsValid, state.VrWarningsErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateVrWarnings(request.VrWarningsText);

            // Null when the prescription has no mods, and that null is passed on unchanged.
            var modNames = data.Mods?.Select(m => m.Name);
            (state.ModsAreValid, state.ModNamesErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateModNames(modNames);
        }

        private static void ValidateMapAndAcres(
            PrescriptionValidationRequestDto request,
            VariableRatePrescription_Data_V1 data,
            ValidationState state)
        {
            state.GeneratedZoneAcres = request.GeneratedZoneAcres;
            state.HasBeenSwatMapped = request.HasBeenSwatMapped;

            // Independent of the zone acres check below; it compares stored defaults, not the
            // prescription's own acres.
            state.HasDefaultAcresErrors = ValidateDefaultAcres(request);

            (state.AcresAreValid, state.AcresErrorMessage) =
                VariableRatePrescriptionValidationRules.ValidateZoneAcres(
                    data.ZoneAcres, request.GeneratedZoneAcres, request.AcresUnit);

            ValidateRxSourceMap(request, state);
        }

        private static void ValidateRxSourceMap(
            PrescriptionValidationRequestDto request,
            ValidationState state)
        {
            // A prescription with no recorded map checksum skips the source-map comparison
            // entirely.
            var rxSha1Checksum = request.Prescription.GetMapSHA1Checksum();
            if (string.IsNullOrEmpty(rxSha1Checksum))
            {
                return;
            }

            // Exact ordinal string comparison; any difference, including case, counts as a
            // mismatch.
            if (request.SwatMapSHA == rxSha1Checksum)
            {
                return;
            }

            state.MapIsValid = false;
            state.MapErrorMessage = "Rx Source Map does not match current selected SWAT MAP. " +
                                    "Please update Rx, and VR Defaults if needed.";
            // BuildResult turns this warning into a caution or an error depending on whether zone
            // acres are valid.
            state.HasSourceMapWarning = true;
        }

        /// <summary>
        /// Returns true when any zone's stored default differs from the generated acres beyond the
        /// unit's tolerance. Returns false, meaning no error, when either side is missing.
        /// </summary>
        private static bool ValidateDefaultAcres(PrescriptionValidationRequestDto request)
        {
            if (request.GeneratedZoneAcres == null || request.VrDefaultZoneAcres == null)
            {
                return false;
            }

            var tolerance = VariableRatePrescriptionValidationRules.GetAcresToleranceBuffer(request.AcresUnit);
            // Zones are 1-based, so generated[0] holds zone 1 and lines up with
            // VrDefaultZoneAcres[0].
            var generated = Enumerable.Range(1, 10)
                .Select(z => request.GeneratedZoneAcres.GetAcresAtZone(z))
                .ToArray();

            return VariableRatePrescriptionValidationRules
                .ValidateZoneAcresPerZone(request.VrDefaultZoneAcres, generated, tolerance)
                .Any(r => !r.IsValid);
        }

        private static PrescriptionValidationResultDto BuildResult(
            VariableRatePrescription_Data_V1 data,
            ValidationState state)
        {
            var errors = new StringBuilder();
            var hasCaution = false;
            var cautionMessage = string.Empty;

            if (!state.PrescriptionFileNameIsValid) errors.AppendLine(state.PrescriptionErrorMessage);
            if (!state.MachineControllerNameIsValid) errors.AppendLine(state.MachineControllerErrorMessage);
            if (!state.NotesAreValid) errors.AppendLine(state.NotesErrorMessage);
            if (!state.LayersAreValid) errors.AppendLine(state.LayerErrorMessage);
            if (!state.VrWarningTextIsValid) errors.AppendLine(state.VrWarningsErrorMessage);

            var defaultMapError = new StringBuilder();
            // Default-acres problems go into a separate message and never set HasErrors.
            if (state.HasDefaultAcresErrors && state.HasBeenSwatMapped)
            {
                defaultMapError.AppendLine(
                    "VR Default zone acres do not match the selected SWAT MAP. Please edit the Default map and Acres.");
            }

            var hasMapError = false;
            // A map mismatch is only a caution when the acres still agree. For example, a changed
            // checksum with valid acres gives a caution, while the same mismatch with invalid
            // acres adds the map error followed by the acres error.
            if (state.HasSourceMapWarning && state.HasBeenSwatMapped)
            {
                if (state.AcresAreValid)
                {
                    hasCaution = true;
                    cautionMessage = "Rx Source Map does not match current selected SWAT MAP, but zone acres match.";
                }
                else
                {
                    hasMapError = true;
                    errors.AppendLine(state.MapErrorMessage);
                }
            }

            if (!state.AcresAreValid && state.HasBeenSwatMapped)
            {
                errors.AppendLine(state.AcresErrorMessage);
            }

            if (!state.ModsAreValid) errors.AppendLine(state.ModNamesErrorMessage);

            // Each message was added with AppendLine, so the final trailing newline is removed to
            // leave lines separated but not terminated.
            if (errors.Length > 0 &&
                errors.ToString().EndsWith(Environment.NewLine))
            {
                errors.Length -= Environment.NewLine.Length;
            }

            if (defaultMapError.Length > 0 &&
                defaultMapError.ToString().EndsWith(Environment.NewLine))
            {
                defaultMapError.Length -= Environment.NewLine.Length;
            }

            // Rebuilt from the flags rather than from the message length, so a failing check with
            // an empty message still counts as an error.
            var hasErrors = !state.PrescriptionFileNameIsValid ||
                            !state.MachineControllerNameIsValid ||
                            !state.NotesAreValid ||
                            !state.LayersAreValid ||
                            !state.VrWarningTextIsValid ||
                            hasMapError ||
                            (state is { AcresAreValid: false, HasBeenSwatMapped: true }) ||
                            !state.ModsAreValid;

            // A layer caution is only consulted when nothing more serious, including a source-map
            // caution, was found.
            if (!hasErrors && !hasCaution)
            {
                var layersCaution = data.Products!.AnyLayersHaveCaution();
                if (layersCaution.Length > 0)
                {
                    hasCaution = true;
                    cautionMessage = layersCaution;
                }
            }

            // Replaces any caution text set earlier, so an unmapped field always shows this
            // message.
            if (!state.HasBeenSwatMapped)
            {
                hasCaution = true;
                cautionMessage = "Field has not been SWAT Mapped, Rx Export disabled";
            }

            // The mod notice is appended rather than replacing text. For example, an unmapped
            // field with mods yields the not-mapped text, a newline, then the mod text.
            if (data.Mods is { Length: > 0 })
            {
                if (hasCaution && !string.IsNullOrEmpty(cautionMessage))
                {
                    cautionMessage += Environment.NewLine;
                }
                hasCaution = true;
                cautionMessage += "Prescription has a Mod applied.";
            }

            // HasAcresErrors reflects the raw acres check even for unmapped fields, whereas
            // HasErrors counts acres only when mapped.
            return new PrescriptionValidationResultDto
            {
                HasErrors = hasErrors,
                HasCaution = hasCaution,
                HasDefaultAcresErrors = state.HasDefaultAcresErrors,
                HasDefaultMapErrors = defaultMapError.Length > 0,
                HasSourceMapWarning = state.HasSourceMapWarning,
                HasAcresErrors = !state.AcresAreValid,
                ErrorMessage = errors.Length == 0 ? string.Empty : errors.ToString(),
                DefaultMapErrorMessage = defaultMapError.Length == 0 ? string.Empty : defaultMapError.ToString(),
                CautionMessage = cautionMessage,
                HasBeenSwatMapped = state.HasBeenSwatMapped,
                GeneratedZoneAcres = state.GeneratedZoneAcres
            };
        }
    }
}
