using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System;
using CropRecordsPCL.Models.Notes.Note;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Repository for notes. It works on the property interface, so any implementation can be
    /// stored.
    /// </summary>
    public interface INoteRepository
    {
        INoteProperties CreateNew();
        /// <summary>
        /// Save and Update are separate calls, so callers must know whether the note already
        /// exists.
        /// </summary>
        bool Save(INoteProperties note);
        bool Update(INoteProperties note);
        INoteProperties GetByID(Guid noteID);

        /// <summary>
        /// The farm queries are async and take a token so long reads can be cancelled.
        /// </summary>
        Task<IEnumerable<INoteProperties>> FarmNotes(IFarmProperties farm, CancellationToken cancellationToken);

        /// <summary>
        /// Returns each note paired with its farm contact and contact details, without file data.
        /// </summary>
        Task<IEnumerable<INoteWithContactProperties>> FarmNotesWithContacts(IFarmProperties farm, CancellationToken cancellationToken);
        /// <summary>
        /// Gets all the notes for a given farm.
        /// Includes:
        /// <list type="bullet">
        /// <item> the contact details associated with the note </item>
        /// <item> the file details associated with the note </item>
        /// </list>
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        Task<IEnumerable<NoteWithContactAndFileDto>> FarmNotesWithContactsAndFiles(IFarmProperties farm, CancellationToken cancellationToken, DateTime? dateFrom = null, DateTime? dateTo = null);
    }
}
