/*
 * Copies field work order soil test data into a new FieldWorkOrderSoilTestDto, and back onto an
 * existing target, under the same includeId rule as the other mappers. The target's
 * FieldWorkOrderSoilTestID changes only when includeId is true, while FieldWorkOrderID is always
 * copied.
 */
namespace CropRecordsPCL.Models.SoilTest.FieldWorkOrderSoilTests;

public static class FieldWorkOrderSoilTestPropertiesExtensions
{
  public static FieldWorkOrderSoilTestDto ToDto(this IFieldWorkOrderSoilTestProperties source) =>
    new()
    {
      FieldWorkOrderID = source.FieldWorkOrderID,
      FieldWorkOrderSoilTestID = source.FieldWorkOrderSoilTestID,
      Package = source.Package,
      LabPriority = source.LabPriority,
      NumberOfDepths = source.NumberOfDepths,
      SampleType = source.SampleType,
      D1 = source.D1,
      D2 = source.D2,
      D3 = source.D3,
      D4 = source.D4,
      Lab = source.Lab,
      Settings = source.Settings
    };

  public static void FromDto(this IFieldWorkOrderSoilTestProperties target, IFieldWorkOrderSoilTestProperties source, bool includeId = false)
  {
    target.FieldWorkOrderID = source.FieldWorkOrderID;
    target.Package = source.Package;
    target.LabPriority = source.LabPriority;
    target.NumberOfDepths = source.NumberOfDepths;
    target.SampleType = source.SampleType;
    target.D1 = source.D1;
    target.D2 = source.D2;
    target.D3 = source.D3;
    target.D4 = source.D4;
    target.Lab = source.Lab;
    // A null Settings from the source becomes an empty collection, so this method never writes
    // null into the target's Settings.
    target.Settings = source.Settings ?? [];

    if (includeId)
    {
      target.FieldWorkOrderSoilTestID = source.FieldWorkOrderSoilTestID;
    }
  }
}
