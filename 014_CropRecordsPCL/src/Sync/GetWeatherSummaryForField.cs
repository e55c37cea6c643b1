/*
 * Request and reply shapes for editing a living report field. They carry no Newtonsoft attributes,
 * so every public property serializes.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    //START ServerSync_EditLivingReportField
    
     public class ServerSync_EditLivingReportField_Request_DTO
     {  	
        public Guid FieldID { get; set; }

        public Guid FarmID { get; set; }

        public Guid CompanyID { get; set; }

        /// <summary>
        /// These nullable values can be left null, which stays distinct from 0 or false. StartDate
        /// and EndDate are not nullable and default to DateTime.MinValue.
        /// </summary>
        public double? AnnualAcres { get; set; }
        public double? SpringSwatMapArea { get; set; }
        public double? FallSwatMapArea { get; set; }

        public bool? Active { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }

     public class ServerSync_EditLivingReportField_Result_DTO
     {
         public bool Success { get; set; }
         public Guid FieldID { get; set; }
     }
     //END ServerSync_EditLivingReportField
}
