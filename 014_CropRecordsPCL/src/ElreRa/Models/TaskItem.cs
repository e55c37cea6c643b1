/*
 * Maps one TSK task. Id, name, customer, farm and partfield references, status and two treatment
 * zone codes are attributes, followed by six lists of child elements for times, log triggers,
 * comments, device allocations, grids and treatment zones.
 */
using System.Xml.Serialization;

namespace ElreRa.Models;
public class TaskItem
{
    /// <summary>
    /// TaskId has no ShouldSerialize method, so it is written even when empty; all other attributes
    /// are dropped when null or empty.
    /// </summary>
    [XmlAttribute("A")]
    public string TaskId { get; set; } = string.Empty;

    [XmlAttribute("B")]
    public string TaskDesignator { get; set; } = string.Empty;

    [XmlAttribute("C")]
    public string CustomerId { get; set; } = string.Empty;

    [XmlAttribute("D")]
    public string FarmId { get; set; } = string.Empty;

    [XmlAttribute("E")]
    public string PartfieldId { get; set; } = string.Empty;

    [XmlAttribute("G")]
    public string TaskStatus { get; set; } = string.Empty;

    [XmlAttribute("H")]
    public string DefaultTreatmentZoneCode { get; set; } = string.Empty;

    [XmlAttribute("J")]
    public string OutOfFieldTreatmentZoneCode { get; set; } = string.Empty;

    /// <summary>
    /// Lists are written in declaration order, TIM first and TZN last, each as repeated elements
    /// without a wrapper.
    /// </summary>
    [XmlElement("TIM")]
    public List<Time> Times { get; set; } = new();

    [XmlElement("DLT")]
    public List<DataLogTrigger> DataLogTriggers { get; set; } = new();

    [XmlElement("CAN")]
    public List<CommentAllocation> CommentAllocations { get; set; } = new();

    [XmlElement("DAN")]
    public List<DeviceAllocation> DeviceAllocations { get; set; } = new();

    [XmlElement("GRD")]
    public List<TaskDataGrid> Grids { get; set; } = new();

    [XmlElement("TZN")]
    public List<TreatmentZone> TreatmentZones { get; set; } = new();

    public bool ShouldSerializeTaskDesignator() => !string.IsNullOrEmpty(TaskDesignator);
    public bool ShouldSerializeCustomerId() => !string.IsNullOrEmpty(CustomerId);
    public bool ShouldSerializeFarmId() => !string.IsNullOrEmpty(FarmId);
    public bool ShouldSerializePartfieldId() => !string.IsNullOrEmpty(PartfieldId);
    public bool ShouldSerializeTaskStatus() => !string.IsNullOrEmpty(TaskStatus);
    public bool ShouldSerializeDefaultTreatmentZoneCode() => !string.IsNullOrEmpty(DefaultTreatmentZoneCode);
    public bool ShouldSerializeOutOfFieldTreatmentZoneCode() => !string.IsNullOrEmpty(OutOfFieldTreatmentZoneCode);

}
