/*
 * A plain data holder for one crop planting: its identifiers (planting, contact, farm, field,
 * field region), acres, crop year, field name, two crop summary strings and separate nitrogen and
 * phosphate qualifications. It has no logic of its own.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    public class StewardshipCropPlanting
    {
	    /// <summary>
	    /// Does no setup, so the Guid members start as Guid.Empty and the strings start as null
	    /// until a caller sets them.
	    /// </summary>
	    public StewardshipCropPlanting()
	    {
	    }

	    public Guid CropPlantingId
	    {
		    get;
		    set;
	    }
	   
	    public StewardshipQualification NitrogenQualification
	    {
		    get;
		    set;
	    }

	    public StewardshipQualification PhosphateQualification
	    {
		    get;
		    set;
	    }

	    public Guid ContactId
	    {
		    get;
		    set;
	    }

	    public double Acres
	    {
		    get;
		    set;
	    }

	    public int CropYear
	    {
		    get;
		    set;
	    }

	    public Guid FarmId
	    {
		    get;
		    set;
	    }

	    public Guid FieldId
	    {
		    get;
		    set;
	    }

	    public Guid FieldRegionId
	    {
		    get;
		    set;
	    }

	    public string FieldName
	    {
		    get;
		    set;
	    }

	    public string DistinctCrops
	    {
		    get;
		    set;
	    }

	    public string DistinctCropGroups
	    {
		    get;
		    set;
	    }
	}
}
