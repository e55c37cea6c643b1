namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A note with its farm contact and contact, each as its stored properties.
    /// </summary>
    public interface INoteWithContactProperties : INoteWithContact<INoteProperties, IFarmContactProperties, IContactProperties>
    {
    }
}
