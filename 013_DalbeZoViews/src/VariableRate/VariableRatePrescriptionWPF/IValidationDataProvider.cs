/*
 * Gathers what variable rate prescription validation works on: zones, products, five operation and
 * five product name slots, machine controller type, prescription file name, warnings text, notes,
 * mod names, expected zone acres and area unit. Most of these are get-only, while each has a
 * settable warning flag or ValidationAlertStatus beside it, along with export caution, lockout,
 * file sync and default acres/map error members. The implementer holds all of this state, so
 * setting a status here changes what later readers of the same object see.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

public interface IValidationDataProvider
{
    // Data
    bool IsInitialized { get; }
    /// <summary>
    /// Zones may be null and, unlike most data members, has a setter.
    /// </summary>
    BindingList<VariableRatePrescriptionWPFView_Zone_ViewModel>? Zones { get; set; }
    VRMRProduct[] Products { get; }
    string? Operation1 { get; }
    string? Operation2 { get; }
    string? Operation3 { get; }
    string? Operation4 { get; }
    string? Operation5 { get; }
    string? Product1 { get; }
    string? Product2 { get; }
    string? Product3 { get; }
    string? Product4 { get; }
    string? Product5 { get; }
    /// <summary>
    /// One warning flag per operation slot, matching Operation1 to Operation5.
    /// </summary>
    bool Operation1ShowWarning { get; set; }
    bool Operation2ShowWarning { get; set; }
    bool Operation3ShowWarning { get; set; }
    bool Operation4ShowWarning { get; set; }
    bool Operation5ShowWarning { get; set; }
    /// <summary>
    /// One alert status per product slot, matching Product1 to Product5.
    /// </summary>
    VariableRatePrescriptionValidator.ValidationAlertStatus Product1AlertStatus { get; set; }
    VariableRatePrescriptionValidator.ValidationAlertStatus Product2AlertStatus { get; set; }
    VariableRatePrescriptionValidator.ValidationAlertStatus Product3AlertStatus { get; set; }
    VariableRatePrescriptionValidator.ValidationAlertStatus Product4AlertStatus { get; set; }
    VariableRatePrescriptionValidator.ValidationAlertStatus Product5AlertStatus { get; set; }
    /// <summary>
    /// Caution and lockout are separate flags, so both can be set at once.
    /// </summary>
    bool ExportCaution { get; set; }
    bool ExportLockout { get; set; }
    string? MachineControllerType { get; }
    VariableRatePrescriptionValidator.ValidationAlertStatus MachineControllerAlertStatus { get; set; }
    string? PrescriptionFileName { get; }
    VariableRatePrescriptionValidator.ValidationAlertStatus PrescriptionFileNameAlertStatus { get; set; }
    bool IsFileSynced { get; set; }
    /// <summary>
    /// The error flag and its message are set independently; nothing here ties one to the other.
    /// </summary>
    bool DefaultAcresAndMapError { get; set; }
    string? DefaultAcresAndMapErrorMessage { get; set; }
    VariableRatePrescriptionValidator.ValidationAlertStatus VRPrescriptionWarningsAlertStatus { get; set; }
    string? VariableRatePrescriptionWarnings { get; }
    string? Notes { get; }
    VariableRatePrescriptionValidator.ValidationAlertStatus NotesAlertStatus { get; set; }
    List<string> ModNames { get; }
    VariableRatePrescriptionValidator.ValidationAlertStatus ModNamesAlertStatus { get; set; }
    /// <summary>
    /// Expected acreage per zone, kept beside AreaUnit.
    /// </summary>
    double[] ExpectedZoneAcres { get; }
    string AreaUnit { get; }
}
