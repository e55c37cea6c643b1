/*
 * Lists a variety's fields: two read-only display strings, crop and variety Guids, a description
 * and an Obsolete flag.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropVarietyProperties
    {
        string CropAndVarietyString { get; }
        string CropAndVarietyString2 { get; }
        System.Guid CropID { get; set; }
        System.Guid CropVarietyID { get; set; }
        System.String Description { get; set; }
        System.Boolean Obsolete { get; set; }
    }
}
