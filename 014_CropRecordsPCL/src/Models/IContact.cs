/*
 * Combines the contact properties with IComparable ordering, a derived FullName, a company link, a
 * logo lookup and an existence check.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IContact : IContactProperties, IComparable<IContact>
    {
        string FullName { get; }
        ICompany ICompany { get; set; }

        IFileReference ILogoFileReference();

        bool ExistsInDatabase { get; }
    }
}
