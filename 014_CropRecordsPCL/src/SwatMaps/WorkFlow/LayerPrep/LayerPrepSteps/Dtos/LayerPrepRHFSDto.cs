/*
 * Groups the grid entries of one remove, homogenize, fill and save chain. Each entry starts as a
 * new LayerPrepGridDto, so the chain steps can read IsChecked, EntryValue and Grid from an entry
 * that is never null unless it is reassigned.
 */
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos
{
    public class LayerPrepRHFSDto
    {
        public LayerPrepGridDto Remove { get; set; }= new LayerPrepGridDto();
        public LayerPrepGridDto RemoveHomogenize { get; set; } = new LayerPrepGridDto();
        public LayerPrepGridDto RemoveHomogenizeFill { get; set; } = new LayerPrepGridDto();
        public LayerPrepGridDto HomogenizeFillFill { get; set; } = new LayerPrepGridDto();
        public LayerPrepGridDto HomogenizeFillSave { get; set; } = new LayerPrepGridDto();
    }
}
