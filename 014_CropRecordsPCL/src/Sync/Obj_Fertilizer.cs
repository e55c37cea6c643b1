/*
 * Five successive versions of the JSON sync record for a fertilizer. Each is a standalone class
 * that repeats the earlier fields and adds those its summary names. Only JsonProperty members are
 * serialized, and RowID aliases FertilizerID without being serialized. From V2 onward the
 * constructor sets every text field to an empty string, so JSON lacking a field leaves "" there.
 * V1's empty constructor leaves those fields null.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// V1 - initial.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Fertilizer_V1 : ISyncObject
    {
        /// <summary>
        /// RowID reads and writes FertilizerID and carries no JsonProperty, so it never appears in
        /// the JSON.
        /// </summary>
        public Guid RowID { get => FertilizerID; set => FertilizerID = value; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        [JsonProperty] public string? FertilizerName { get; set; }
        [JsonProperty] public string? Description { get; set; }
        /// <summary>
        /// N, P, K and S are strings in this version and in every later one.
        /// </summary>
        [JsonProperty] public string? N { get; set; }
        [JsonProperty] public string? P { get; set; }
        [JsonProperty] public string? K { get; set; }
        [JsonProperty] public string? S { get; set; }
        [JsonProperty] public string? GallonsUSPerTonne { get; set; }
        /// <summary>
        /// Defaults to false. The flag is carried as data only, and nothing in these classes
        /// filters on it.
        /// </summary>
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// The empty constructor leaves FertilizerID at Guid.Empty and every string null. Code
        /// reading V1 records must therefore handle null text, unlike V2 and later.
        /// </summary>
        public Obj_Fertilizer_V1()
        {
        }
    }

    /// <summary>
    /// V2 - added Liquid.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Fertilizer_V2 : ISyncObject
    {
        public Guid RowID { get => FertilizerID; set => FertilizerID = value; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        [JsonProperty] public string? FertilizerName { get; set; }
        [JsonProperty] public string? Description { get; set; }
        [JsonProperty] public string? N { get; set; }
        [JsonProperty] public string? P { get; set; }
        [JsonProperty] public string? K { get; set; }
        [JsonProperty] public string? S { get; set; }
        [JsonProperty] public string? GallonsUSPerTonne { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        /// <summary>
        /// Defaults to false, both from the constructor and when the JSON lacks the key.
        /// </summary>
        [JsonProperty] public bool Liquid { get; set; }

        /// <summary>
        /// From here on, every string property starts as an empty string. A new or partly
        /// deserialized record therefore has null text only where the JSON holds an explicit null.
        /// </summary>
        public Obj_Fertilizer_V2()
        {
            FertilizerID = Guid.Empty;
            FertilizerName = "";
            Description = "";
            N = "";
            P = "";
            K = "";
            S = "";
            GallonsUSPerTonne = "";
            Obsolete = false;
            Liquid = false;
        }
    }

    /// <summary>
    /// V3 - added ColDescLine1, ColDescLine2, DefaultUnits, VRShortName.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Fertilizer_V3 : ISyncObject
    {
        public Guid RowID { get => FertilizerID; set => FertilizerID = value; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        [JsonProperty] public string? FertilizerName { get; set; }
        [JsonProperty] public string? Description { get; set; }
        [JsonProperty] public string? N { get; set; }
        [JsonProperty] public string? P { get; set; }
        [JsonProperty] public string? K { get; set; }
        [JsonProperty] public string? S { get; set; }
        [JsonProperty] public string? GallonsUSPerTonne { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public bool Liquid { get; set; }
        [JsonProperty] public string? ColDescLine1 { get; set; }
        [JsonProperty] public string? ColDescLine2 { get; set; }
        [JsonProperty] public string? DefaultUnits { get; set; }
        [JsonProperty] public string? VRShortName { get; set; }

        /// <summary>
        /// Repeats the V2 setup and sets each of the four new text fields to an empty string.
        /// </summary>
        public Obj_Fertilizer_V3()
        {
            FertilizerID = Guid.Empty;
            FertilizerName = "";
            Description = "";
            N = "";
            P = "";
            K = "";
            S = "";
            GallonsUSPerTonne = "";
            Obsolete = false;
            Liquid = false;
            ColDescLine1 = "";
            ColDescLine2 = "";
            DefaultUnits = "";
            VRShortName = "";
        }
    }

    /// <summary>
    /// V4 - added elements (Cu, B, Zn, Mn, Fe, Mg, Ca) and Packaging.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Fertilizer_V4 : ISyncObject
    {
        public Guid RowID { get => FertilizerID; set => FertilizerID = value; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        [JsonProperty] public string? FertilizerName { get; set; }
        [JsonProperty] public string? Description { get; set; }
        [JsonProperty] public string? N { get; set; }
        [JsonProperty] public string? P { get; set; }
        [JsonProperty] public string? K { get; set; }
        [JsonProperty] public string? S { get; set; }
        /// <summary>
        /// Cu through Ca are doubles, unlike the string-typed N, P, K and S above. They default to
        /// 0 rather than to an empty string.
        /// </summary>
        [JsonProperty] public double Cu { get; set; }
        [JsonProperty] public double B { get; set; }
        [JsonProperty] public double Zn { get; set; }
        [JsonProperty] public double Mn { get; set; }
        [JsonProperty] public double Fe { get; set; }
        [JsonProperty] public double Mg { get; set; }
        [JsonProperty] public double Ca { get; set; }
        [JsonProperty] public string? GallonsUSPerTonne { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public bool Liquid { get; set; }
        [JsonProperty] public string? ColDescLine1 { get; set; }
        [JsonProperty] public string? ColDescLine2 { get; set; }
        [JsonProperty] public string? DefaultUnits { get; set; }
        [JsonProperty] public string? VRShortName { get; set; }
        [JsonProperty] public string? Packaging { get; set; }

        /// <summary>
        /// Sets the strings and flags as V3 does, plus Packaging. It does not touch the seven
        /// double fields, so they stay at 0.
        /// </summary>
        public Obj_Fertilizer_V4()
        {
            FertilizerID = Guid.Empty;
            FertilizerName = "";
            Description = "";
            N = "";
            P = "";
            K = "";
            S = "";
            GallonsUSPerTonne = "";
            Obsolete = false;
            Liquid = false;
            ColDescLine1 = "";
            ColDescLine2 = "";
            DefaultUnits = "";
            VRShortName = "";
            Packaging = "";
        }
    }

    /// <summary>
    /// V5 - added DefaultUnitsMetric.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Fertilizer_V5 : ISyncObject
    {
        public Guid RowID { get => FertilizerID; set => FertilizerID = value; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        [JsonProperty] public string? FertilizerName { get; set; }
        [JsonProperty] public string? Description { get; set; }
        [JsonProperty] public string? N { get; set; }
        [JsonProperty] public string? P { get; set; }
        [JsonProperty] public string? K { get; set; }
        [JsonProperty] public string? S { get; set; }
        [JsonProperty] public double Cu { get; set; }
        [JsonProperty] public double B { get; set; }
        [JsonProperty] public double Zn { get; set; }
        [JsonProperty] public double Mn { get; set; }
        [JsonProperty] public double Fe { get; set; }
        [JsonProperty] public double Mg { get; set; }
        [JsonProperty] public double Ca { get; set; }
        [JsonProperty] public string? GallonsUSPerTonne { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public bool Liquid { get; set; }
        [JsonProperty] public string? ColDescLine1 { get; set; }
        [JsonProperty] public string? ColDescLine2 { get; set; }
        [JsonProperty] public string? DefaultUnits { get; set; }
        /// <summary>
        /// Kept separate from DefaultUnits. This record neither derives one from the other nor
        /// keeps the two in step.
        /// </summary>
        [JsonProperty] public string? DefaultUnitsMetric { get; set; }
        [JsonProperty] public string? VRShortName { get; set; }
        [JsonProperty] public string? Packaging { get; set; }

        /// <summary>
        /// Same setup as V4, with DefaultUnitsMetric also set to an empty string. The changed
        /// member order does not matter when reading JSON, since Newtonsoft.Json matches properties
        /// by name.
        /// </summary>
        public Obj_Fertilizer_V5()
        {
            FertilizerID = Guid.Empty;
            FertilizerName = "";
            Description = "";
            N = "";
            P = "";
            K = "";
            S = "";
            GallonsUSPerTonne = "";
            Obsolete = false;
            Liquid = false;
            ColDescLine1 = "";
            ColDescLine2 = "";
            DefaultUnits = "";
            DefaultUnitsMetric = "";
            VRShortName = "";
            Packaging = "";
        }
    }
}
