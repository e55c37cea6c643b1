/*
 * Defines two small XML-mapped records whose string properties are one-letter attributes. The
 * first holds start, stop, duration and type values, and the second holds coded comment references
 * or free comment text. All values are kept as raw strings, so no parsing or validation happens
 * here.
 */
using System;
using System.Xml.Serialization;

namespace ElreRa.Models
{
    public class AllocationStamp
    {
        [XmlAttribute("A")]
        public string Start { get; set; } = string.Empty;

        [XmlAttribute("B")]
        public string Stop { get; set; } = string.Empty;

        [XmlAttribute("C")]
        public string Duration { get; set; } = string.Empty;

        [XmlAttribute("D")]
        public string Type { get; set; } = string.Empty;

        /// <summary>
        /// XmlSerializer checks these before writing each attribute, so any of the four values left
        /// null or empty is omitted from the element.
        /// </summary>
        public bool ShouldSerializeStart() => !string.IsNullOrEmpty(Start);
        public bool ShouldSerializeStop() => !string.IsNullOrEmpty(Stop);
        public bool ShouldSerializeDuration() => !string.IsNullOrEmpty(Duration);
        public bool ShouldSerializeType() => !string.IsNullOrEmpty(Type);
    }

    public class CommentAllocation
    {
        [XmlAttribute("A")]
        public string CodedCommentIdRef { get; set; } = string.Empty;

        [XmlAttribute("B")]
        public string CodedCommentListValueIdRef { get; set; } = string.Empty;

        [XmlAttribute("C")]
        public string FreeCommentText { get; set; } = string.Empty;

        public bool ShouldSerializeCodedCommentIdRef() => !string.IsNullOrEmpty(CodedCommentIdRef);
        public bool ShouldSerializeCodedCommentListValueIdRef() => !string.IsNullOrEmpty(CodedCommentListValueIdRef);
        public bool ShouldSerializeFreeCommentText() => !string.IsNullOrEmpty(FreeCommentText);
    }
}
