/*
 * Declares the nested shape of a measurement definition inside a machine measurement report, as
 * Newtonsoft binds it from the JSON names in the attributes. The root type at the bottom gathers
 * the others: bucket definitions with their range list, the axes group, the aggregation,
 * measurement and representation types, and a localized representation label. None of these types
 * has a constructor. So any object or list missing from the JSON stays null, and numeric or
 * boolean members missing from it keep their zero or false defaults.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// One bucket of a definition: a value range from MinimumValue to MaximumValue, with a
    /// description and an order number kept as text rather than parsed.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitionsBucketDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("description")]
        public string Description { get; set; }
        /// <summary>
        /// Bound as a non-nullable double, so a JSON null here makes Newtonsoft fail instead of
        /// yielding a value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("minimumValue")]
        public double MinimumValue { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("maximumValue")]
        public double MaximumValue { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("rangeIndicator")]
        public bool RangeIndicator { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("sequenceNumber")]
        public string SequenceNumber { get; set; }
    }

    /// <summary>
    /// This class has no members, so Newtonsoft drops every member of the JSON "otherAttributes"
    /// object. Only an empty instance is left when that object is present.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitionsOtherAttributes
    {
    }

    /// <summary>
    /// Wraps the bucket list together with a count that is kept as a string, not as the int used by
    /// the outer report's Total.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitions
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("bucketDefinitions")]
        public List<JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitionsBucketDefinition> BucketDefinitions { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public string Total { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("otherAttributes")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitionsOtherAttributes OtherAttributes { get; set; }
    }

    /// <summary>
    /// An axes group label with a numeric priority; Priority reads 0 when the member is absent from
    /// the JSON.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionAxesGroup
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("priority")]
        public int Priority { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// The aggregation, representation and axes group types share a value-plus-id shape, while the
    /// measurement type below carries a value only.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionAggregationType
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
    }

    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionMeasurementType
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
    }

    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionRepresentationType
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Carries only a localized text for the representation, under the JSON name
    /// representationTypeLocalized.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionMeasurementRepresentationType
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("representationTypeLocalized")]
        public string RepresentationTypeLocalized { get; set; }
    }

    /// <summary>
    /// The root definition object, reached through a report value's MachineMeasurementDefinition
    /// property. It ties together the nested types above by holding one instance of each, plus
    /// plain text members such as name, unit of measure and id.
    /// </summary>
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("bucketDefinitions")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionBucketDefinitions
            BucketDefinitions { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("axesGroup")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionAxesGroup
            AxesGroup { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("aggregationType")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionAggregationType
            AggregationType { get; set; }
        /// <summary>
        /// The unit of measure is plain text, and nothing here converts or checks it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("unitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("measurementType")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionMeasurementType
            MeasurementType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("representationType")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionRepresentationType
            RepresentationType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("measurementImplementationId")]
        public string MeasurementImplementationId { get; set; }
        /// <summary>
        /// The visibility flag is kept as a string rather than a bool like RangeIndicator.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("uiVisibleIndicator")]
        public string UiVisibleIndicator { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("measurementRepresentationType")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinitionMeasurementRepresentationType
            MeasurementRepresentationType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }
    }
}
