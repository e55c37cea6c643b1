using System;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// Organization without farms, for the lighter listing.
    /// </summary>
    public class JDOrganizationShort
    {
        public string? Name { get; set; }
        public string? Type { get; set; }
        public bool Member { get; set; }
        public string? OrgID { get; set; }
    }

    public class JDOrganizationsShort
    {
        public List<JDOrganizationShort> Organizations { get; set; }
        //  there's one value in links I could include but I don't want to have to wrap up this process of downloading this to:
        //      https://th-user-datastore.deere.com/organizations/all

        public JDOrganizationsShort()
        {
            // Starts empty so that an empty response still gives a usable list.
            Organizations = new List<JDOrganizationShort>();
        }

    }
}
