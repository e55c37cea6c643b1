/*
 * Event arguments that add a seasonal charge's ids, season and type to CR_EventArgs. The ids
 * default to Guid.Empty and the strings to empty.
 */
using System;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class SeasonalCharge_EventArgs : CR_EventArgs
    {                              
        public  Guid SeasonalChargeID =  Guid.Empty;
        public  Guid CompanyID =  Guid.Empty;
        public  Guid GrowerID =  Guid.Empty;
        public string Season = "";
        public string SeasonalChargeType = "";

    }




}
