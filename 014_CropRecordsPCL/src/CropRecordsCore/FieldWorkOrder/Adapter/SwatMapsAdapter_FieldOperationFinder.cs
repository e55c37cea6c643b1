/*
 * Extension methods that pick a work order's operations by subtype text, with one First and one
 * All lookup for each of the three SWAT map steps. The subtype strings must match the ones the
 * loader switches on and the step helpers create, or made steps would go unseen.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public static class SwatMapsAdapter_FieldOperationFinder
    {
        public static IFieldOperation GetFirstMadeBordersAndLayersFieldOperation(this IFieldWorkOrder job)
        {
            return job.GetFirstFieldOperationsOfType("Made Borders and Layers");
        }
        public static List<IFieldOperation> GetAllMadeBordersAndLayersFieldOperations(this IFieldWorkOrder job)
        {
            return job.GetAllFieldOperationsOfType("Made Borders and Layers");
        }

        public static IFieldOperation GetFirstMadeGTKMZsFieldOperation(this IFieldWorkOrder job)
        {
            return job.GetFirstFieldOperationsOfType("Made GT KMZs");
        }

        public static List<IFieldOperation> GetAllMadeGTKMZsFieldFieldOperations(this IFieldWorkOrder job)
        {
            return job.GetAllFieldOperationsOfType("Made GT KMZs");
        }

        public static IFieldOperation GetFirstMadeSwatMapsFieldOperation(this IFieldWorkOrder job)
        {
            return job.GetFirstFieldOperationsOfType("Made SWAT Maps");
        }

        public static List<IFieldOperation> GetAllMadeSwatMapsFieldOperations(this IFieldWorkOrder job)
        {
            return job.GetAllFieldOperationsOfType("Made SWAT Maps");
        }

        private static IFieldOperation GetFirstFieldOperationsOfType(this IFieldWorkOrder job, string fieldOperationSubType)
        {
            // FirstOrDefault gives null when no operation has the subtype, and callers use that
            // null to decide whether to add one.
            return job.IFieldOperations().FirstOrDefault(t => t.FieldOperationSubType == fieldOperationSubType);
        }

        private static List<IFieldOperation> GetAllFieldOperationsOfType(this IFieldWorkOrder job, string fieldOperationSubType)
        {
            // Gives an empty list rather than null when nothing matches, and applies no
            // deleted-job filter of its own.
            return job.IFieldOperations().Where(t => t.FieldOperationSubType == fieldOperationSubType).ToList();
        }
    }
}
