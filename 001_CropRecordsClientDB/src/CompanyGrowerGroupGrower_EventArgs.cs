/*
 * Carries the three IDs of a grower group membership row as event data.
 */
using CropRecordsClientDB.Sync;

namespace CropRecordsClientDB;

public class CompanyGrowerGroupGrower_EventArgs : CR_EventArgs
{
    public Guid CompanyGrowerGroupGrowerID = Guid.Empty;
    public Guid CompanyGrowerGroupID = Guid.Empty;
    public Guid GrowerID = Guid.Empty;
}
