/*
 * Response shapes that Newtonsoft.Json fills from the service's JSON: notification lists with
 * their minimized notifications, token and user details, machine lists and machine monitoring
 * readings. [JsonProperty] maps each wire name, including @type, onto a C# property, and a member
 * missing from the JSON keeps its constructor or initializer value. A machine entry carries two
 * forms of make and model. One is the raw equipmentMake and equipmentModel objects; the other is
 * the Make and Model properties, which, if never assigned, are built from those raw objects on
 * first read and then cached, so callers always read one uniform shape. Types with no members,
 * such as the OtherAttributes type, take in an object and keep none of its content.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    //actual json return form
    public class JSONResponseJDListOfNotificationsValueMinimizedNotification
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //MinimizedNotification
        /// <summary>
        /// Parsed with the shared link shape, so each detail entry binds only the fields that shape
        /// declares.
        /// </summary>
        [JsonProperty("additionalDetails")]
        public List<JSONResponseLink> AdditionalDetails { get; set; }
        [JsonProperty("notificationState")]
        public string NotificationState { get; set; }   //NonRead
        /// <summary>
        /// An int: a JSON null here makes Newtonsoft.Json throw instead of leaving zero.
        /// </summary>
        [JsonProperty("targetResourceOrgId")]
        public int TargetResourceOrgId { get; set; }
        /// <summary>
        /// Newtonsoft.Json parses the date text into a DateTime; its Kind depends on whether the
        /// text carries Z, an offset, or neither.
        /// </summary>
        [JsonProperty("dateCreated")]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Mapped as Id, but Newtonsoft.Json falls back to a case-insensitive match, so a lowercase
        /// id key binds here too.
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get; set; }  //customer ID??
        /// <summary>
        /// Nothing initializes these lists, so each stays null when its key is absent.
        /// </summary>
        [JsonProperty("links")]
        public List<JSONResponseLink> Links { get; set; }
    }
    //actual json return form
    public class JSONResponseJDCurrentTokenDetails
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //TokenDetail
        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }
        [JsonProperty("expirationDate")]
        public DateTime ExpirationDate { get; set; }
        [JsonProperty("id")]
        public string id { get; set; }  //customer ID??
        [JsonProperty("links")]
        public List<JSONResponseLink> Links { get; set; }
    }

    //actual json return form
    public class JSONResponseJDCurrentTokenUserDetails
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //UserDetail
        /// <summary>
        /// No defaults are set for the name fields, so each one stays null when its key is missing
        /// from the response.
        /// </summary>
        [JsonProperty("accountName")]
        public string AccountName { get; set; }
        [JsonProperty("givenName")]
        public string GivenName { get; set; }
        [JsonProperty("familyName")]
        public string FamilyName { get; set; }
        [JsonProperty("userType")]
        public string UserType { get; set; }  //the demo ost login is user type Owner  also MachineOwner
        /// <summary>
        /// These links use the followable link shape, unlike the plain links of the other
        /// responses.
        /// </summary>
        [JsonProperty("links")]
        public List<JSONResponseLinkFollowable> Links { get; set; }

    }

    //actual json return form
    public class JSONResponseJDListOfNotificationsValue
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //Notification
        /// <summary>
        /// Kept as a string, so only null or text bind; a JSON object or array in this slot makes
        /// deserialization fail.
        /// </summary>
        [JsonProperty("geometries")]
        public string Geometries { get; set; }  //as of 8/19/2020 this is null
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("severity")]
        public string Severity { get; set; }  //Low
        [JsonProperty("sourceEvent")]
        public string SourceEvent { get; set; }
        [JsonProperty("eventType")]
        public string EventType { get; set; } //DmsForceOffline
        /// <summary>
        /// Each minimized notification carries its own read state and target org, per the nested
        /// type above.
        /// </summary>
        [JsonProperty("minimizedNotifications")]
        public List<JSONResponseJDListOfNotificationsValueMinimizedNotification> MinimizedNotifications { get; set; }
        /// <summary>
        /// Null when the response sends null or omits the key, so callers must check before
        /// iterating.
        /// </summary>
        [JsonProperty("links")]
        public List<JSONResponseLink> Links { get; set; }  //as of 8/19/2020 this is null, but eventually want things like rcids in here so we can pull data from the main API only?

    }

    //actual json return form
    public class JSONResponseJDListOfNotifications
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        //these are parsed json definitions
        public List<JSONResponseLink> Links { get; set; }
        /// <summary>
        /// Total is taken as sent and is not checked against the number of entries in Values.
        /// </summary>
        public int Total { get; set; }
        public List<JSONResponseJDListOfNotificationsValue> Values { get; set; }
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesMachineCategoriesMachineCategory
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //MachineCategory
        [JsonProperty("name")]
        public string Name { get; set; }  
        /// <summary>
        /// The id is a resource address kept as text, not a number.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/classifications/3-89
        [JsonProperty("type")]
        public string Type { get; set; }  //Module
    }
    //actual json return form
    public class JSONResponseJDMachinesOtherAttributes
    {
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesMachineCategories
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //ArrayOfMachineCategoriesMachinecategory
        [JsonProperty("machineCategories")]
        public List<JSONResponseJDMachinesValuesMachineCategoriesMachineCategory> MachineCategories { get; set; }  
        [JsonProperty("otherAttributes")]
        public JSONResponseJDMachinesOtherAttributes OtherAttributes { get; set; }  
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesCategory
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //Category
        [JsonProperty("name")]
        public string Name { get; set; }  // 
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/classifications/3-2, 339-art153978
        [JsonProperty("type")]
        public string Type { get; set; }  //Category or Variety
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesMake
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //Make
        [JsonProperty("name")]
        public string Name { get; set; }  // 
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/classifications/3-2, 339-art153978
        [JsonProperty("type")]
        public string Type { get; set; }  //Category or Variety

        /// <summary>
        /// Runs before Newtonsoft.Json fills the object, so any field missing from the JSON keeps
        /// this message. The Make getter also calls this constructor: it keeps the messages when no
        /// equipmentMake arrived and overwrites all four fields when one did.
        /// </summary>
        public JSONResponseJDMachinesValuesMake()
        {
            AtType = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesMake in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Name = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesMake in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Id = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesMake in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Type = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesMake in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
        }
    }

    //this contains the real data, somehow disparate from the JSONResponseJDMachinesValuesMake standard object, so we make one from one type to another when we need to
    public class JSONResponseJDMachinesValuesEquipmentMake
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //EquipmentMake
        [JsonProperty("name")]
        public string Name { get; set; }  //Field1
        /// <summary>
        /// Certified has no counterpart in the Make shape and is dropped when the Make getter
        /// copies Name and Id.
        /// </summary>
        [JsonProperty("certified")]
        public bool Certified { get; set; }  //true
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/dmav2-orgs/13607-org/176-location/9710-fld/5111-fmis
        
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesEquipmentType
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //EquipmentType
        [JsonProperty("name")]
        public string Name { get; set; }  //Field1
        /// <summary>
        /// Typed Guid: text that does not parse as a GUID makes deserialization fail.
        /// </summary>
        [JsonProperty("GUID")]
        public Guid GUID { get; set; }  //0000017d-b62f-d6b7-adff-f72f9f500000
        [JsonProperty("category")]
        public string category { get; set; }  //Tractor
        [JsonProperty("certified")]
        public bool Certified { get; set; }  //true
        [JsonProperty("marketSegment")]
        public string MarketSegment { get; set; }  //0.45
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/dmav2-orgs/13607-org/176-location/9710-fld/5111-fmis


        
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesEquipmentApexType
    {
        /// <summary>
        /// Same fields as the equipment type, without certified and marketSegment.
        /// </summary>
        [JsonProperty("@type")]
        public string AtType { get; set; }  //EquipmentType
        [JsonProperty("name")]
        public string Name { get; set; }  //Field1
        [JsonProperty("GUID")]
        public Guid GUID { get; set; }  //0000017d-b62f-d6b7-adff-f72f9f500000
        [JsonProperty("category")]
        public string category { get; set; }  //Tractor
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/dmav2-orgs/13607-org/176-location/9710-fld/5111-fmis

        
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesEquipmentModel
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //EquipmentType
        [JsonProperty("name")]
        public string Name { get; set; }  //Field1
        [JsonProperty("GUID")]
        public Guid GUID { get; set; }  //0000017d-b62f-d6b7-adff-f72f9f500000
        [JsonProperty("certified")]
        public bool Certified { get; set; }  //true
        /// <summary>
        /// classification is not carried over by the Model getter; only Name and Id are copied.
        /// </summary>
        [JsonProperty("classification")]
        public string classification { get; set; }  //Large
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/dmav2-orgs/13607-org/176-location/9710-fld/5111-fmis


        
    }

    //this object is not like the version that is used for equipmentModel,
    //so it is transformed in code into this compatible format for unification
    public class JSONResponseJDMachinesValuesModel
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //EquipmentModel
        [JsonProperty("name")]
        public string Name { get; set; }  //8245R / 8310 / (probably multiple)
        [JsonProperty("id")]
        public string Id { get; set; }  //http://dataservices.deere.com/resources/dmav2-orgs/13607-org/176-location/9710-fld/5111-fmis
        [JsonProperty("type")]
        public string Type { get; set; }  //EquipmentModel / 

        /// <summary>
        /// Placeholders as for the make type: absent JSON fields keep this text, and the Model
        /// getter starts from it.
        /// </summary>
        public JSONResponseJDMachinesValuesModel()
        {
            AtType = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesModel in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Name = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesModel in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Id = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesModel in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
            Type = "UNDEFINED_BY_CONSTRUCTOR - The JSON Response from John Deere didn't include JSONResponseJDMachinesValuesModel in the response, so we are making up an empty one with this error message to help you, telling you it didn't exist.";
        }
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesDetailMachineCode
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //DetailMachineCode
        [JsonProperty("name")]
        public string Name { get; set; }  // TopCon System
        [JsonProperty("type")]
        public string Type { get; set; }  //Generic

    }

    //actual json return form
    public class JSONResponseJDMachinesValuesTerminals
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }  //ArrayOfTerminalsTerminal
        [JsonProperty("otherAttributes")]
        public JSONResponseJDMachinesOtherAttributes OtherAttributes { get; set; }  //this is a garbage object, it just has empty attribute
    }

    //actual json return form
    public class JSONResponseJDMachinesValuesDisplays
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //ArrayOfDisplaysDisplay
        [JsonProperty("otherAttributes")]
        public JSONResponseJDMachinesOtherAttributes OtherAttributes { get; set; }  //this is a garbage object, it just has empty attribute
    }

    //actual json return form
    public class JSONResponseJDMachinesValues
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //Connection

        /// <summary>
        /// Backing field for Make: null until the setter runs or the getter first builds a value.
        /// </summary>
        JSONResponseJDMachinesValuesMake _Make;
        [JsonProperty("make")]
        public JSONResponseJDMachinesValuesMake Make
        {
            get
            {
                // Built once and then cached, so the first read decides the result. If
                // EquipmentMake is still null at that moment, the placeholder stays even after
                // EquipmentMake is set later, unless Make is set to null again.
                if(_Make == null)
                {
                    //construct the normal make object from the equipmentMake object
                    if(EquipmentMake == null)
                    {
                        // No equipmentMake either: the placeholder with its explanatory text is
                        // cached and returned, so this getter never returns null.
                        _Make = new JSONResponseJDMachinesValuesMake();
                        return _Make;
                    }
                    else
                    {
                        // Example: an equipmentMake with Name "A" and Id "B" yields a Make with
                        // AtType MachineCategory, Name A, Id B and Type Make.
                        _Make = new JSONResponseJDMachinesValuesMake();
                        _Make.AtType = "MachineCategory";
                        _Make.Name = EquipmentMake.Name;
                        _Make.Id = EquipmentMake.Id;
                        _Make.Type = "Make";
                        return _Make;
                    }
                }
                return _Make;
            }
            set
            {
                // Assigning null clears the cache, so the next read rebuilds from EquipmentMake.
                _Make = value;
            }
        }  
        /// <summary>
        /// Backing field for Model, cached the same way as _Make.
        /// </summary>
        JSONResponseJDMachinesValuesModel _Model;
        [JsonProperty("model")]
        public JSONResponseJDMachinesValuesModel Model  //this information is named a little strangely among JohnDeere's schema definitions
        {
            get
            {
                // Same lazy pattern as Make, keyed on EquipmentModel; once built, the value is
                // reused.
                if(_Model == null)
                {
                    if(EquipmentModel == null)
                    {
                        // Without equipmentModel, the placeholder is cached and returned, so Model
                        // is never null from this getter.
                        _Model = new JSONResponseJDMachinesValuesModel();
                        return _Model;
                    }
                    // Example: an equipmentModel named "M1" gives a Model with Name M1, Type Model
                    // and AtType MachineCategory, the same AtType the Make getter writes.
                    _Model = new JSONResponseJDMachinesValuesModel();
                    _Model.AtType = "MachineCategory";
                    _Model.Name = EquipmentModel.Name;
                    _Model.Id = EquipmentModel.Id;
                    _Model.Type = "Model";
                    return _Model;
                }
                return _Model;
            }
            set
            {
                _Model = value;
            }
        }  
        JSONResponseJDMachinesValuesDetailMachineCode _DetailMachineCode;
        /// <summary>
        /// Unlike Make and Model, nothing is synthesized here: the getter returns the stored value,
        /// which is null when the JSON had no detailMachineCode.
        /// </summary>
        [JsonProperty("detailMachineCode")]
        public JSONResponseJDMachinesValuesDetailMachineCode DetailMachineCode
        {
            get
            {
                if(_DetailMachineCode == null)
                {
                    return null;
                }
                return _DetailMachineCode;
            }
            set
            {
                _DetailMachineCode = value;
            }
        }  

        /// <summary>
        /// These strings start empty, so an absent field reads as ""; an explicit JSON null still
        /// overwrites the default with null.
        /// </summary>
        [JsonProperty("visualizationCategory")]
        public string VisualizationCategory { get; set; } = "";
        [JsonProperty("productKey")]
        public string ProductKey { get; set; } = "";
        [JsonProperty("engineSerialNumber")]
        public string EngineSerialNumber { get; set; } = "";
        [JsonProperty("telematicsState")]
        public string TelematicsState { get; set; } = "";
        /// <summary>
        /// This GUID is a string, unlike the Guid-typed GUID of the equipment types, so any text
        /// binds.
        /// </summary>
        [JsonProperty("GUID")]
        public string GUID { get; set; } = "";
        [JsonProperty("contributionDefinitionID")]
        public string ContributionDefinitionID { get; set; } = "";
        [JsonProperty("modelYear")]
        public string ModelYear { get; set; } = "";
        [JsonProperty("id")]
        public string Id { get; set; } = "";
        [JsonProperty("vin")]
        public string Vin { get; set; } = "";
        [JsonProperty("name")]
        public string Name { get; set; } = "";

        /// <summary>
        /// Elements bind as Newtonsoft.Json token objects because the element type is object.
        /// </summary>
        [JsonProperty("capabilities")]
        public List<Object> Capabilities { get; set; }  //always empty it seems
        [JsonProperty("terminals")]
        public JSONResponseJDMachinesValuesTerminals Terminals { get; set; }  //always empty array thing it seems
        [JsonProperty("displays")]
        public JSONResponseJDMachinesValuesDisplays Displays { get; set; }  //always empty array thing it seems
        [JsonProperty("machineCategories")]
        public JSONResponseJDMachinesValuesMachineCategories MachineCategories { get; set; }  //this isn't the one that was described in the documentation
        [JsonProperty("category")]
        public JSONResponseJDMachinesValuesCategory Category { get; set; }  //tractor appears to be the category
        /// <summary>
        /// Raw make and model as sent; the Make and Model getters read these when those properties
        /// were never assigned.
        /// </summary>
        [JsonProperty("equipmentMake")]
        public JSONResponseJDMachinesValuesEquipmentMake EquipmentMake { get; set; }
        [JsonProperty("equipmentType")]
        public JSONResponseJDMachinesValuesEquipmentType EquipmentType { get; set; }
        [JsonProperty("equipmentApexType")]
        public JSONResponseJDMachinesValuesEquipmentApexType EquipmentApexType { get; set; }
        [JsonProperty("equipmentModel")]
        public JSONResponseJDMachinesValuesEquipmentModel EquipmentModel { get; set; }

        [JsonProperty("links")]
        public List<JSONResponseLink> Links { get; set; }
    }

    //actual json return form
    public class JSONResponseJDMachines
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        /// <summary>
        /// Each entry is one machine, with the lazy Make and Model described above.
        /// </summary>
        [JsonProperty("values")]
        public List<JSONResponseJDMachinesValues> Values { get; set; }
    }

    //actual json return form
    public class JSONResponseJDMachineMonitoringValuesReading
    {
        //https://developer.deere.com/#/resource-center/key-user-profile-concepts
        [JsonProperty("@type")]
        public string AtType { get; set; }  //Reading
        /// <summary>
        /// No JsonProperty on these two: Newtonsoft.Json binds valueAsDouble and unit by name,
        /// ignoring case. Example: valueAsDouble 72.5 with unit degF reads as 72.5 degrees
        /// Fahrenheit.
        /// </summary>
        public double valueAsDouble { get; set; }  //Value
        public string unit { get; set; }  //degF
    }
}
