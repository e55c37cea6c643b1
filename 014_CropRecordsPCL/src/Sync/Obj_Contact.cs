/*
 * Two versions of a contact sync record, V1 and V2, which are identical except that V2 adds
 * JobTitle. Both are serialized by Json.NET in opt-in mode, so only [JsonProperty] members appear
 * in the JSON. RowID only aliases ContactID and is never written. Each constructor sets every
 * string to empty and every Guid to Guid.Empty, so a freshly built or partially deserialized
 * contact carries "" instead of null for missing text.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// The V1 layout has sixteen serialized properties.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Contact_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// This property is not serialized. Its get and set pass straight through to ContactID, so
        /// the two always hold the same Guid.
        /// </summary>
        public Guid RowID { get { return ContactID; } set { ContactID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid ContactID { get; set; }

        [JsonProperty]
        public string FirstName { get; set; }

        [JsonProperty]
        public string LastName { get; set; }

        [JsonProperty]
        public string HomePhone { get; set; }

        [JsonProperty]
        public string BusinessPhone { get; set; }

        [JsonProperty]
        public string Cellular { get; set; }

        [JsonProperty]
        public string Fax { get; set; }

        [JsonProperty]
        public string AddressLine1 { get; set; }

        [JsonProperty]
        public string AddressLine2 { get; set; }

        [JsonProperty]
        public string City { get; set; }

        [JsonProperty]
        public string Province { get; set; }

        [JsonProperty]
        public string PostalCode { get; set; }

        [JsonProperty]
        public string Email { get; set; }

        [JsonProperty]
        public string Email2 { get; set; }

        /// <summary>
        /// Links the contact to a user and to a company by Guid. Guid.Empty after construction
        /// means the link has not been set.
        /// </summary>
        [JsonProperty]
        public Guid UserID { get; set; }

        [JsonProperty]
        public Guid CompanyID { get; set; }

        #region Other Methods

        /// <summary>
        /// Json.NET runs this parameterless constructor before filling in properties, so any field
        /// missing from the incoming JSON keeps the default set here.
        /// </summary>
        public Obj_Contact_V1()
        {
            this.ContactID = Guid.Empty;
            this.FirstName = "";
            this.LastName = "";
            this.HomePhone = "";
            this.BusinessPhone = "";
            this.Cellular = "";
            this.Fax = "";
            this.AddressLine1 = "";
            this.AddressLine2 = "";
            this.City = "";
            this.Province = "";
            this.PostalCode = "";
            this.Email = "";
            this.Email2 = "";
            this.UserID = Guid.Empty;
            this.CompanyID = Guid.Empty;
        }

        #endregion Other Methods
    }


    /// <summary>
    /// The V2 layout has the V1 fields plus JobTitle, seventeen serialized properties in all.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Contact_V2 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// Same alias as in V1: not serialized, and it mirrors ContactID.
        /// </summary>
        public Guid RowID { get { return ContactID; } set { ContactID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid ContactID { get; set; }

        [JsonProperty]
        public string FirstName { get; set; }

        [JsonProperty]
        public string LastName { get; set; }

        [JsonProperty]
        public string HomePhone { get; set; }

        [JsonProperty]
        public string BusinessPhone { get; set; }

        [JsonProperty]
        public string Cellular { get; set; }

        [JsonProperty]
        public string Fax { get; set; }

        [JsonProperty]
        public string AddressLine1 { get; set; }

        [JsonProperty]
        public string AddressLine2 { get; set; }

        [JsonProperty]
        public string City { get; set; }

        [JsonProperty]
        public string Province { get; set; }

        [JsonProperty]
        public string PostalCode { get; set; }

        [JsonProperty]
        public string Email { get; set; }

        [JsonProperty]
        public string Email2 { get; set; }

        [JsonProperty]
        public Guid UserID { get; set; }

        [JsonProperty]
        public Guid CompanyID { get; set; }

        [JsonProperty]
        public string JobTitle { get; set; }

        #region Other Methods

        /// <summary>
        /// Sets the same defaults as the V1 constructor, with JobTitle added at the end.
        /// </summary>
        public Obj_Contact_V2()
        {
            this.ContactID = Guid.Empty;
            this.FirstName = "";
            this.LastName = "";
            this.HomePhone = "";
            this.BusinessPhone = "";
            this.Cellular = "";
            this.Fax = "";
            this.AddressLine1 = "";
            this.AddressLine2 = "";
            this.City = "";
            this.Province = "";
            this.PostalCode = "";
            this.Email = "";
            this.Email2 = "";
            this.UserID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            // string.Empty is the same value as the "" used for the other fields. JSON lacking
            // JobTitle, such as V1-shaped data read as V2, therefore ends with JobTitle empty
            // rather than null.
            this.JobTitle = string.Empty;
        }

        #endregion Other Methods
    }

}
