using System;
using System.Xml.Serialization;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// Wrapper list used to hydrate organizations together with their farms.
    /// </summary>
    public class JDOrganizations
    {
        public List<JDOrganizationFull> Organizations { get; set; }
        //  there's one value in links I could include but I don't want to have to wrap up this process of downloading this to:
        //      https://th-user-datastore.deere.com/organizations/all

        public JDOrganizations()
        {
            // Starts empty rather than null, so callers can add to it or loop over it without a
            // null check.
            Organizations = new List<JDOrganizationFull>();
        }

    }

    public class JDOrganizationFull
    {
        public string? Name { get; set; }
        public string? Type { get; set; }
        public bool Member { get; set; }
        public string? OrgID { get; set; }
        public List<JDFarmFull> Farms { get; set; }

        public JDOrganizationFull()
        {
            // Starts empty so that an organization without farms still loops over cleanly.
            Farms = new List<JDFarmFull>();
        }

    }

    public class JDFarmFull
    {
        public string? Name { get; set; }
        public string? FarmID { get; set; }

        public JDFarmFull()
        {
        }

    }
}
