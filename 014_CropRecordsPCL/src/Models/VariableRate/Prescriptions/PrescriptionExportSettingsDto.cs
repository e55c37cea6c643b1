/*
 * Carries the choices for exporting a prescription: the target controller, optional export and
 * shapefile formats, how zone rates are interpolated, a polygon cap and an operation type.
 */
using CropRecordsPCL.Models.MachineControllerType;
using NetTopologySuite.Geometries;
using static CropRecordsPCL.SwatConstants.MachineControllers.ExportFormats;
using static CropRecordsPCL.SwatConstants.MachineControllers.InterpolationOptions;
using static CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats;

namespace CropRecordsPCL.Models.VariableRate.Prescriptions;

public class PrescriptionExportSettingsDto
{
  public IMachineControllerTypeProperties Controller { get; set; }

  public ExportFormat? ExportFormat { get; set; }

  public ShapefileFormat? ShapefileFormat { get; set; }

  /// <summary>
  /// Interpolated and Uninterpolated force that method on every layer; Custom, or any other value,
  /// lets each layer's own Interpolated flag decide.
  /// </summary>
  public InterpolationOption InterpolationOption { get; set; }

  public int MaxPolygons { get; set; }

  public string OperationType { get; set; } = string.Empty;
}
