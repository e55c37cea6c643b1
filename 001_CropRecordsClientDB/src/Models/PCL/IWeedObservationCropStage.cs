namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A crop stage of a weed observation.
    /// </summary>
    public interface IWeedObservationCropStage
    {
        string CropStage { get; set; }
    }
}
