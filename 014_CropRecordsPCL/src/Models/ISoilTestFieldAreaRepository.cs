/*
 * Looks up a soil test field area, or only its ID, by name.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ISoilTestFieldAreaRepository
    {
        Guid GetSoilTestFieldAreaIDByName(string fieldArea);
        ISoilTestFieldArea GetSoilTestFieldAreaByName(string fieldArea);
    }
}
