/*
 * Contract for a stored file filter. It holds a filter string scoped by company, farm and field
 * IDs, along with a filter type, an enabled flag, a long priority and a description. It has its
 * own Save and Delete.
 */
using System.Threading.Tasks;
using SQLite;
using System;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncFileFilter
    {
        [PrimaryKey]
        [Column("FileSyncFileFilterID")]
        Guid FileSyncFileFilterID { get; set; }

        Guid CompanyID { get; set; }

        Guid FarmID { get; set; }

        Guid FieldID { get; set; }

        string Filter { get; set; }

        bool Enabled { get; set; }

        string FilterType { get; set; }

        long FilterPriority { get; set; }

        string Description { get; set; }

        [Ignore]
        bool ExistsInDatabase { get; set; }

        Task Save();

        Task Delete();
    }
}
