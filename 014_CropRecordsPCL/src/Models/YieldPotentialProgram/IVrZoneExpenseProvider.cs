/*
 * Returns a double array of variable rate expense per acre for a crop planting and crop year.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram;

public interface IVrZoneExpenseProvider
{
    double[] GetVrExpensePerAcreByZone(ICropPlanting cropPlanting, int cropYear);
}
