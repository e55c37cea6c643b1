/*
 * Adds persistence, a logo reference, per-farm responsibility lookups and ordering through
 * IComparable to the company properties.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface ICompany : ICompanyProperties, IComparable<ICompany>
    {
        string FullName { get; }

        bool ExistsInDatabase { get; set; }


        IFileReference ILogoFileReference { get; set; }

        /// <summary>
        /// Both lookups are scoped to one farm and season. The next one also filters by a
        /// responsibility string and returns a list.
        /// </summary>
        ICompanyFarmResponsibilityNote IGetCompanyFarmResponsibilityNotes(IFarm farm, string season);

        List<ICompanyFarmResponsibility> IGetResponsibilities(IFarm farm, string season, string responsibility);

        ICompanyDefaultMapBuilder DefaultMapBuilder();

        /// <summary>
        /// Save reports success as a bool.
        /// </summary>
        bool Save();

    }
}
