/*
 * Declares GrainMoveResult as a class with no members or behavior.
 */
namespace CropRecordsPCL.Models.Inventory;

public class GrainMoveResult { }
