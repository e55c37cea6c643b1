/*
 * Holds one soil test sample name for display in search results, with its field area, field and
 * farm names and a selection flag. The constructor starts strings empty, IDs as Guid.Empty and
 * selection off.
 */
using System;

namespace CropRecordsClientDB
{
    public class SoilTestSampleNameSearchResult
    {
        public string SoilTestSampleName { get; set; }
		
	    public Guid SoilTestSampleNameID { get; set; }

        public string SoilTestFieldArea { get; set; }
        public string FieldName { get; set; }

        public Guid FieldID { get; set; }

        public string FarmName { get; set; }

        public bool SoilTestSampleSelected { get; set; }

        public SoilTestSampleNameSearchResult()
        {
	        this.SoilTestSampleName = "";
            this.SoilTestSampleNameID = new Guid();
            this.SoilTestFieldArea = "";
            this.FieldName = "";
            this.FieldID = new Guid();
            this.FarmName="";
            this.SoilTestSampleSelected = false;
        }
    }
}
