/*
 * Adds bool-returning load, save and delete calls to soil test field area data.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ISoilTestFieldArea : ISoilTestFieldAreaProperties
    {
        bool Delete();
        bool Load(Guid SoilTestFieldAreaIDToLoad);
        bool Save();
    }
}
