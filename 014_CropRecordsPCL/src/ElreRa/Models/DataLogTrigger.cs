/*
 * Maps one data log trigger to and from XML with XmlSerializer. Each property is a single-letter
 * attribute from A to L, and every value is kept as raw text. Each property starts as an empty
 * string and has a matching ShouldSerialize method, so when an object read from XML lacks some
 * attributes, those attributes stay absent on write instead of coming back as empty ones.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
/// <summary>
/// Has no child elements; it is reached through the DLT list of TaskItem.
/// </summary>
public class DataLogTrigger
{
    [XmlAttribute("A")]
    public string DataLogDdi { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string DataLogMethod { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string DataLogDistanceInterval { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string DataLogTimeInterval { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string DataLogThresholdMinimum { get; set; } = string.Empty;

    [XmlAttribute("F")]
    public string DataLogThresholdMaximum { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string DataLogThresholdChange { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string DeviceElementIdRef { get; set; } = string.Empty;

    [XmlAttribute("I")]
    public string ValuePresentationIdRef { get; set; } = string.Empty;

    [XmlAttribute("J")]
    public string DataLogPgn { get; set; } = string.Empty;

    [XmlAttribute("K")]
    public string DataLogPgnStartBit { get; set; } = string.Empty;

    [XmlAttribute("L")]
    public string DataLogPgnStopBit { get; set; } = string.Empty;


    /// <summary>
    /// XmlSerializer finds these methods by naming convention and calls each one before writing its
    /// attribute. A false result, given for null or empty text, drops the attribute, so clearing a
    /// property is how to remove it from output.
    /// </summary>
    public bool ShouldSerializeDataLogDdi() => !string.IsNullOrEmpty(DataLogDdi);
    public bool ShouldSerializeDataLogMethod() => !string.IsNullOrEmpty(DataLogMethod);
    public bool ShouldSerializeDataLogDistanceInterval() => !string.IsNullOrEmpty(DataLogDistanceInterval);
    public bool ShouldSerializeDataLogTimeInterval() => !string.IsNullOrEmpty(DataLogTimeInterval);
    public bool ShouldSerializeDataLogThresholdMinimum() => !string.IsNullOrEmpty(DataLogThresholdMinimum);
    public bool ShouldSerializeDataLogThresholdMaximum() => !string.IsNullOrEmpty(DataLogThresholdMaximum);
    public bool ShouldSerializeDataLogThresholdChange() => !string.IsNullOrEmpty(DataLogThresholdChange);
    public bool ShouldSerializeDeviceElementIdRef() => !string.IsNullOrEmpty(DeviceElementIdRef);
    public bool ShouldSerializeValuePresentationIdRef() => !string.IsNullOrEmpty(ValuePresentationIdRef);
    public bool ShouldSerializeDataLogPgn() => !string.IsNullOrEmpty(DataLogPgn);
    public bool ShouldSerializeDataLogPgnStartBit() => !string.IsNullOrEmpty(DataLogPgnStartBit);
    public bool ShouldSerializeDataLogPgnStopBit() => !string.IsNullOrEmpty(DataLogPgnStopBit);
}
