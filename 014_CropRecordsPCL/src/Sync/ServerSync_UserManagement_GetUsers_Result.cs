/*
 * Defines user-management types: contact and user rows of a user listing, each ordered through
 * CompareTo, a save-user request that writes only the fields a caller has set, and a save result
 * with one flag. In the request, each optional value sits in a private string that starts as the
 * shared sentinel stringplaceholder. Getters turn the sentinel into an empty string or false, and
 * setters overwrite it. A matching ShouldSerializeX method, which Json.NET finds by name, keeps
 * the value out of the JSON while the field still holds the sentinel; members without such a
 * method are always written.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Contact row of a user listing. Instances order by first name, then last name, then company
    /// name; the IDs and CompanyType never affect the order.
    /// </summary>
    public class ServerSync_UserManagement_GetUsers_Result_User_Contact_V1 : IComparable<ServerSync_UserManagement_GetUsers_Result_User_Contact_V1>
    {
        /// <summary>
        /// Compares each name with string.CompareTo, which is culture-sensitive, and returns the
        /// first non-zero result. Example: Ann Lee against Ann Moss ties on first name, then the
        /// last names give a negative value, so Ann Lee sorts first. Two contacts with the same
        /// three names compare as 0 even if their ContactIDs differ.
        /// </summary>
        public int CompareTo(ServerSync_UserManagement_GetUsers_Result_User_Contact_V1 other)
        {
            int f = this.FirstName.CompareTo(other.FirstName);
            if (f != 0)
            {
                return f;
            }

            int l = this.LastName.CompareTo(other.LastName);
            if (l != 0)
            {
                return l;
            }

            int c = this.CompanyName.CompareTo(other.CompanyName);
            if (c != 0)
            {
                return c;
            }

            // Reached only when all three names compare equal.
            return 0;
        }

        public System.Guid ContactID { get; set; } = Guid.Empty;
        public System.Guid CompanyID { get; set; } = Guid.Empty;
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public string CompanyType { get; set; } = "";
    }

    /// <summary>
    /// User row of a listing, with its contacts. Rows order by user name, then administrators
    /// before others, then enabled accounts before disabled ones.
    /// </summary>
    public class ServerSync_UserManagement_GetUsers_Result_User_V1 : IComparable<ServerSync_UserManagement_GetUsers_Result_User_V1>
    {
        /// <summary>
        /// Each tie-breaker runs only when the earlier ones tie. Example: for two rows named bob
        /// where only this one is an administrator, the result is -1, so the administrator sorts
        /// first. If both are administrators and only this one is disabled, the result is 1 and it
        /// sorts after the enabled one. UserID and Contacts are ignored.
        /// </summary>
        public int CompareTo(ServerSync_UserManagement_GetUsers_Result_User_V1 other)
        {
            int u = this.UserName.CompareTo(other.UserName);
            if (u != 0)
            {
                return u;
            }

            if (this.IsAdministrator != other.IsAdministrator)
            {
                if (this.IsAdministrator) return -1;
                else return 1;
            }

            // The sign is the reverse of the administrator check: here the flagged row, the
            // disabled one, goes after.
            if (this.AccountDisabled != other.AccountDisabled)
            {
                if (this.AccountDisabled) return 1;
                else return -1;
            }

            return 0;
        }

        public System.Guid UserID { get; set; } = Guid.Empty;
        public string UserName { get; set; } = "";
        public bool IsAdministrator { get; set; } = false;
        public bool AccountDisabled { get; set; } = false;
        /// <summary>
        /// Starts empty rather than null; CompareTo does not look at it.
        /// </summary>
        public List<ServerSync_UserManagement_GetUsers_Result_User_Contact_V1> Contacts { get; set; } = new List<ServerSync_UserManagement_GetUsers_Result_User_Contact_V1>();
    }


    /// <summary>
    /// Partial-update request in which a field the caller never touched is left out of the JSON, so
    /// an omitted field differs from one sent as empty or false. The class has no JsonObject
    /// attribute, so Json.NET uses its default of writing every public instance property; the
    /// JsonProperty marks do not narrow that, and the static sentinel is not written. Only the
    /// ShouldSerializeX methods decide which fields drop out.
    /// </summary>
    public class UserManagement_SaveUserData_Request_V1
    {
        /// <summary>
        /// Starting value of every backing field below. A field counts as unset exactly while it
        /// equals this string. The check is plain string equality, made fresh on each get and on
        /// each ShouldSerialize call.
        /// </summary>
        public static string stringplaceholder = "ęęęęęęęęęę";

        public UserManagement_SaveUserData_Request_V1()
        {

        }



        /// <summary>
        /// Boolean view of a string field: the sentinel reads as false, and otherwise only the
        /// exact text "true" reads as true. Setting either value replaces the sentinel, so
        /// AccountDisabled = false is still sent, while a request that never set it omits the
        /// property.
        /// </summary>
        [JsonProperty]
        public bool AccountDisabled
        {
            get
            {
                if (this.acccountDisabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this.acccountDisabled == "true");
            }
            set
            {
                this.acccountDisabled = value ? "true" : "false";
            }
        }

        /// <summary>
        /// Json.NET calls this before writing AccountDisabled, matching it by the ShouldSerialize
        /// prefix plus the property name; a false return drops the property from the output.
        /// </summary>
        public bool ShouldSerializeAccountDisabled()
        {
            return this.acccountDisabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        /// <summary>
        /// Holds "true", "false" or the sentinel, since the setter writes only the first two.
        /// </summary>
        private string acccountDisabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// All string fields share one pattern: the getter maps the sentinel to an empty string and
        /// otherwise returns the stored value as it is. So DeletionStatus = "" reads the same as
        /// never setting it, yet it is serialized, because ShouldSerializeDeletionStatus checks
        /// only for the sentinel.
        /// </summary>
        [JsonProperty]
        public string DeletionStatus
        {
            get
            {
                return this.deletionStatus == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.deletionStatus;
            }
            set
            {
                // Stores the value without checks, so assigning the sentinel text itself makes the
                // field count as unset again.
                this.deletionStatus = value;
            }
        }

        public bool ShouldSerializeDeletionStatus()
        {
            return this.deletionStatus != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string deletionStatus = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Example: on a new request UserTimeZone reads "" and is omitted; after a zone name is
        /// assigned, it reads that name and is written. The text is passed through as given and is
        /// not checked here.
        /// </summary>
        [JsonProperty]
        public string UserTimeZone
        {
            get
            {
                return this.userTimeZone == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.userTimeZone;
            }
            set
            {
                this.userTimeZone = value;
            }
        }

        public bool ShouldSerializeUserTimeZone()
        {
            return this.userTimeZone != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string userTimeZone = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Example: setting only FirstName on a new request yields JSON with FirstName, UserID,
        /// ContactID, UserSettingsToAdd and UserSettingsToRemove. Those last four have no
        /// ShouldSerialize gate, and every other gated field still holds the sentinel.
        /// </summary>
        [JsonProperty]
        public string FirstName
        {
            get
            {
                return this.firstName == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.firstName;
            }
            set
            {
                this.firstName = value;
            }
        }

        /// <summary>
        /// Null is not the sentinel, so FirstName = null counts as set and the getter returns null;
        /// under its default null handling Json.NET then writes a JSON null.
        /// </summary>
        public bool ShouldSerializeFirstName()
        {
            return this.firstName != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string firstName = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Gated on its own, so a last name can be sent without a first name, and the reverse.
        /// </summary>
        [JsonProperty]
        public string LastName
        {
            get
            {
                return this.lastName == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.lastName;
            }
            set
            {
                this.lastName = value;
            }
        }

        public bool ShouldSerializeLastName()
        {
            return this.lastName != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string lastName = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// The four phone fields, HomePhone, BusinessPhone, Cellular and Fax, each have their own
        /// sentinel gate and store free text with no format check.
        /// </summary>
        [JsonProperty]
        public string HomePhone
        {
            get
            {
                return this.homePhone == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.homePhone;
            }
            set
            {
                this.homePhone = value;
            }
        }

        public bool ShouldSerializeHomePhone()
        {
            return this.homePhone != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string homePhone = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string BusinessPhone
        {
            get
            {
                return this.businessPhone == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.businessPhone;
            }
            set
            {
                this.businessPhone = value;
            }
        }

        public bool ShouldSerializeBusinessPhone()
        {
            return this.businessPhone != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string businessPhone = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string Cellular
        {
            get
            {
                return this.cellular == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.cellular;
            }
            set
            {
                this.cellular = value;
            }
        }

        public bool ShouldSerializeCellular()
        {
            return this.cellular != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string cellular = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string Fax
        {
            get
            {
                return this.fax == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.fax;
            }
            set
            {
                this.fax = value;
            }
        }

        public bool ShouldSerializeFax()
        {
            return this.fax != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string fax = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// The two address lines are gated separately: setting AddressLine2 to "" while
        /// AddressLine1 stays unset sends only AddressLine2, with an empty value.
        /// </summary>
        [JsonProperty]
        public string AddressLine1
        {
            get
            {
                return this.addressLine1 == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.addressLine1;
            }
            set
            {
                this.addressLine1 = value;
            }
        }

        public bool ShouldSerializeAddressLine1()
        {
            return this.addressLine1 != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string addressLine1 = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string AddressLine2
        {
            get
            {
                return this.addressLine2 == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.addressLine2;
            }
            set
            {
                this.addressLine2 = value;
            }
        }

        public bool ShouldSerializeAddressLine2()
        {
            return this.addressLine2 != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string addressLine2 = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// City, Province and PostalCode follow the same string pattern; each is omitted until
        /// assigned, independently of the address lines.
        /// </summary>
        [JsonProperty]
        public string City
        {
            get
            {
                return this.city == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.city;
            }
            set
            {
                this.city = value;
            }
        }

        public bool ShouldSerializeCity()
        {
            return this.city != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string city = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string Province
        {
            get
            {
                return this.province == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.province;
            }
            set
            {
                this.province = value;
            }
        }

        public bool ShouldSerializeProvince()
        {
            return this.province != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string province = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string PostalCode
        {
            get
            {
                return this.postalCode == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.postalCode;
            }
            set
            {
                this.postalCode = value;
            }
        }

        public bool ShouldSerializePostalCode()
        {
            return this.postalCode != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string postalCode = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Email and Email2 are separate fields: setting Email2 does not cause Email to be written,
        /// and neither value is checked for form.
        /// </summary>
        [JsonProperty]
        public string Email
        {
            get
            {
                return this.email == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.email;
            }
            set
            {
                this.email = value;
            }
        }

        public bool ShouldSerializeEmail()
        {
            return this.email != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string email = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string Email2
        {
            get
            {
                return this.email2 == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.email2;
            }
            set
            {
                this.email2 = value;
            }
        }

        public bool ShouldSerializeEmail2()
        {
            return this.email2 != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string email2 = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Same boolean pattern as AccountDisabled. Reading false cannot tell unset from explicitly
        /// false; only ShouldSerializeIsAdministrator shows which. When Json.NET reads a request, a
        /// property absent from the JSON keeps its sentinel because its setter is never called,
        /// while a property that is present passes through the setter and becomes "true" or
        /// "false".
        /// </summary>
        [JsonProperty]
        public bool IsAdministrator
        {
            get
            {
                if (this.isAdministrator == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this.isAdministrator == "true");
            }
            set
            {
                this.isAdministrator = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeIsAdministrator()
        {
            return this.isAdministrator != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string isAdministrator = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// This class treats the three Admin permission fields as opaque strings: it neither parses
        /// nor validates them, and each is sent only once assigned, even as an empty string.
        /// </summary>
        [JsonProperty]
        public string AdminCropPermissions
        {
            get
            {
                return this.adminCropPermissions == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.adminCropPermissions;
            }
            set
            {
                this.adminCropPermissions = value;
            }
        }

        public bool ShouldSerializeAdminCropPermissions()
        {
            return this.adminCropPermissions != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string adminCropPermissions = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string AdminWeedPermissions
        {
            get
            {
                return this.adminWeedPermissions == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.adminWeedPermissions;
            }
            set
            {
                this.adminWeedPermissions = value;
            }
        }

        public bool ShouldSerializeAdminWeedPermissions()
        {
            return this.adminWeedPermissions != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string adminWeedPermissions = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public string AdminHerbicidePermissions
        {
            get
            {
                return this.adminHerbicidePermissions == UserManagement_SaveUserData_Request_V1.stringplaceholder ? "" : this.adminHerbicidePermissions;
            }
            set
            {
                this.adminHerbicidePermissions = value;
            }
        }

        public bool ShouldSerializeAdminHerbicidePermissions()
        {
            return this.adminHerbicidePermissions != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }



        private string adminHerbicidePermissions = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// The flags from here down use the boolean pattern, each with its own backing field, so
        /// any mix of them can be sent in one request.
        /// </summary>
        [JsonProperty]
        public bool IsSwatMapGenerationEnabled
        {
            get
            {
                if (this.isSwatMapGenerationEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this.isSwatMapGenerationEnabled == "true");
            }
            set
            {
                this.isSwatMapGenerationEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeIsSwatMapGenerationEnabled()
        {
            return this.isSwatMapGenerationEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }

        private string isSwatMapGenerationEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;



        /// <summary>
        /// Example: setting this flag to true stores "true", so the getter returns true and the
        /// matching ShouldSerialize method returns true, and the flag is written as true.
        /// </summary>
        [JsonProperty]
        public bool IsQualeVexEnabled
        {
            get
            {
                if (this.isQualeVexEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this.isQualeVexEnabled == "true");
            }
            set
            {
                this.isQualeVexEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeIsQualeVexEnabled()
        {
            return this.isQualeVexEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }

        private string isQualeVexEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;


        /// <summary>
        /// From here on the backing fields carry an underscore prefix; apart from the naming they
        /// work like the earlier ones.
        /// </summary>
        [JsonProperty]
        public bool IsSwatMapBuilderEnabled
        {
            get
            {
                if (this._isSwatMapBuilderEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._isSwatMapBuilderEnabled == "true");
            }
            set
            {
                this._isSwatMapBuilderEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeIsSwatMapBuilderEnabled()
        {
            return this._isSwatMapBuilderEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }

        private string _isSwatMapBuilderEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;


        [JsonProperty]
        public bool IsBeldavioEmployee
        {
            get
            {
                if (this._isBeldavioEmployee == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._isBeldavioEmployee == "true");
            }
            set
            {
                this._isBeldavioEmployee = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeIsBeldavioEmployee()
        {
            return this._isBeldavioEmployee != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }

        private string _isBeldavioEmployee = UserManagement_SaveUserData_Request_V1.stringplaceholder;



        /// <summary>
        /// This flag is gated separately from the one it sits beside, so setting one leaves the
        /// other unset and out of the JSON.
        /// </summary>
        [JsonProperty]
        public bool QualeVexShowAllMaps
        {
            get
            {
                if (this._qualeVexShowAllMaps == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._qualeVexShowAllMaps == "true");
            }
            set
            {
                this._qualeVexShowAllMaps = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeQualeVexShowAllMaps()
        {
            return this._qualeVexShowAllMaps != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }

        private string _qualeVexShowAllMaps = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// This flag and the next are independent; neither implies the other in this class.
        /// </summary>
        [JsonProperty]
        public bool YPPAdmin
        {
            get
            {
                if (this._yppAdmin == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._yppAdmin == "true");
            }
            set
            {
                this._yppAdmin = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeYPPAdmin()
        {
            return this._yppAdmin != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }
        private string _yppAdmin = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        [JsonProperty]
        public bool YPPEditingEnabled
        {
            get
            {
                if (this._yppEditingEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._yppEditingEnabled == "true");
            }
            set
            {
                this._yppEditingEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeYPPEditingEnabled()
        {
            return this._yppEditingEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }
        private string _yppEditingEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// Reads true only for the exact text "true", which the setter stores for a true value.
        /// </summary>
        [JsonProperty]
        public bool ElnoRexMachineLearningEditingEnabled
        {
            get
            {
                if (this._elnoRexMachineLearningEditingEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._elnoRexMachineLearningEditingEnabled == "true");
            }
            set
            {
                this._elnoRexMachineLearningEditingEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeElnoRexMachineLearningEditingEnabled()
        {
            return this._elnoRexMachineLearningEditingEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }
        private string _elnoRexMachineLearningEditingEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// The last of the boolean flags, with the same handling of unset, true and false as
        /// AccountDisabled.
        /// </summary>
        [JsonProperty]
        public bool RxExportEnabled
        {
            get
            {
                if (this._rxExportEnabled == UserManagement_SaveUserData_Request_V1.stringplaceholder)
                {
                    return false;
                }
                return (this._rxExportEnabled == "true");
            }
            set
            {
                this._rxExportEnabled = value ? "true" : "false";
            }
        }

        public bool ShouldSerializeRxExportEnabled()
        {
            return this._rxExportEnabled != UserManagement_SaveUserData_Request_V1.stringplaceholder;
        }
        private string _rxExportEnabled = UserManagement_SaveUserData_Request_V1.stringplaceholder;

        /// <summary>
        /// No sentinel here: UserID and ContactID are always written, as Guid.Empty when the caller
        /// has not set them.
        /// </summary>
        [JsonProperty]
        public System.Guid UserID { get; set; } = Guid.Empty;
        [JsonProperty]
        public System.Guid ContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// The settings lists start as empty lists and are always written, so an untouched list is
        /// sent as [].
        /// </summary>
        [JsonProperty]
        public List<string> UserSettingsToAdd { get; set; } = new List<string>();
        [JsonProperty]
        public List<string> UserSettingsToRemove { get; set; } = new List<string>();
    }

    /// <summary>
    /// Opt-in result with one flag; Success is false unless set.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UserManagement_SaveUserData_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
    }

}
