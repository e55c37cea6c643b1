/*
 * A saveable link between a company and an address record, marked as default or not.
 */
namespace CropRecordsPCL.Models
{
    public interface ICompanyAddress
    {
        Guid AddressID { get; set; }

        Guid CompanyAddressID { get; set; }

        Guid CompanyID { get; set; }

        bool DefaultAddress { get; set; }

        string Description { get; set; }

        void Delete();

        /// <summary>
        /// This overload lets the caller choose whether the delete adds a revision entry.
        /// </summary>
        void Delete(bool AddRevision);

        bool Load(Guid CompanyAddressIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
