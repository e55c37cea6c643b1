/*
 * Pairs a note with its farm contact and contact, with each type constrained to the matching
 * properties interface so implementers choose the concrete classes.
 */
namespace CropRecordsPCL.Models
{
    public interface INoteWithContact<TNote,TFarmContact,TContact>
        where TNote : INoteProperties
        where TFarmContact : IFarmContactProperties
        where TContact : IContactProperties
    {
        TNote Note { get; set; }
        TFarmContact FarmContact { get; set; }
        TContact Contact { get; set; }
    }
}
