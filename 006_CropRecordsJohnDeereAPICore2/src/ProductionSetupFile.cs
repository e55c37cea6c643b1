/*
 * Request body for creating a setup file. JDSetupFile wraps one JDSetupFileRequest under
 * setupFileRequest. The request holds plain string lists (fields, varieties, chemicals,
 * boundaries, tankMixes) alongside manual-entry lists built from the nested types. A manual client
 * entry nests farms, and each farm nests fields. A tank mix points to a carrier and component
 * chemicals, each paired with a JDSetupFileRate of value and unitId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    public class JDSetupFileField
    {
        public string? fieldId { get; set; }
        public string? fieldName { get; set; }
        
    }
    public class JDSetupFileFarm
    {
        public string? farmId { get; set; }
        public string? farmName { get; set; }
        /// <summary>
        /// Not initialized, so a farm built without fields serializes fields as null rather than as
        /// an empty list.
        /// </summary>
        public List<JDSetupFileField> fields { get; set; }
        
    }
    public class JDSetupFileRequestManualEntryClientFarmField
    {
        public string? clientId { get; set; }
        public string? clientName { get; set; }
        /// <summary>
        /// Like a farm's fields, farms stays null unless set.
        /// </summary>
        public List<JDSetupFileFarm> farms { get; set; }
        
    }
    public class JDSetupFileRequestManualEntryVariety
    {
        public string? varietyId { get; set; }
        public string? varietyName { get; set; }
        public string? cropName { get; set; }
        public string? companyName { get; set; }

    }
    public class JDSetupFileRequestManualEntryChemical
    {
        public string chemicalName { get; set; }
        public string? chemicalTypeName { get; set; }  // same structure but contains synthetic, biological, etc type info not the chemical number
        public string materialClassification { get; set; }  // same structure but contains synthetic, biological, etc type info not the chemical number
        public string chemicalId { get; set; }
        public string? companyName { get; set; }
        public string agencyRegistrationId { get; set; }
    }
    public class JDSetupFileRate
    {
        /// <summary>
        /// Amount of the chemical or mix; unitId names its unit, and the two are read together.
        /// </summary>
        public double value { get; set; }
        public string unitId { get; set; }
        
    }
    public class JDSetupFileCarrier
    {
        public string chemicalName { get; set; }
        public JDSetupFileRate rate { get; set; }
        
    }
    public class JDSetupFileRequestManualEntryTankMix
    {
        public JDSetupFileRate rate { get; set; }
        public string tankMixName { get; set; }
        /// <summary>
        /// carrier is nullable and components may be null, so a mix can be sent with only a rate
        /// and a name.
        /// </summary>
        public JDSetupFileCarrier? carrier { get; set; }
        public List<JDSetupFileCarrier>? components { get; set; }
        
    }
    public class JDSetupFileRequest
    {
        public string? contributionDefinitionId { get; set; }
        public string? profileName { get; set; }
        public string? fileName { get; set; }
        public string? display { get; set; }
        public bool autoCorrect { get; set; }
        /// <summary>
        /// Every list starts empty, so an untouched list is written as [] instead of null;
        /// assigning null to one of the nullable lists overrides that.
        /// </summary>
        public List<string>? fields { get; set; } = new List<string>();
        public List<JDSetupFileRequestManualEntryClientFarmField>? manualEntryClientFarmFields { get; set; } = new List<JDSetupFileRequestManualEntryClientFarmField>();
        public List<string>? varieties { get; set; } = new List<string>();
        public List<JDSetupFileRequestManualEntryVariety>? manualEntryVarieties { get; set; } = new List<JDSetupFileRequestManualEntryVariety>();
        public List<string> chemicals { get; set; } = new List<string>();
        public List<JDSetupFileRequestManualEntryChemical> manualEntryChemicals { get; set; } = new List<JDSetupFileRequestManualEntryChemical>();
        public List<string> boundaries { get; set; } = new List<string>();
        public List<string> tankMixes { get; set; } = new List<string>();
        public List<JDSetupFileRequestManualEntryTankMix> manualEntryTankMixes { get; set; } = new List<JDSetupFileRequestManualEntryTankMix>();
        
    }

    public class JDSetupFile
    {
        public JDSetupFileRequest setupFileRequest { get; set; }
        /// <summary>
        /// The constructor creates the inner request, so setupFileRequest is non-null unless it is
        /// later replaced.
        /// </summary>
        public JDSetupFile()
        {
            setupFileRequest = new JDSetupFileRequest();
        }
    }
}
