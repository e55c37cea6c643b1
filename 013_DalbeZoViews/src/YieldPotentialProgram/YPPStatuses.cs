/*
 * Defines the report status values and turns a status string into one of them, or null.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using ReactiveUI;
using System;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public static class YPPStatuses
    {
        public enum StatusOptions
        {
            Complete,
            Partial,
            Incomplete
        }

        /// <summary>
        /// Case-sensitive and also accepts numeric text: "Partial" and "1" both give Partial, while
        /// "partial" or null gives null.
        /// </summary>
        public static StatusOptions? ParseStatus(string reportStatus)
        {
            if (Enum.TryParse(reportStatus, out StatusOptions status))
            {
                return status;
            }
            return null;
        }
    }
}
