/*
 * Adds a write-access check for GPSLocation rows that returns false for any location and any
 * UserID.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class GPSLocation_Manager
    {
        public static bool UserHasWriteAccess(this GPSLocation gpslocation, Guid UserID)
        {
            return false;
        }
    }

}
