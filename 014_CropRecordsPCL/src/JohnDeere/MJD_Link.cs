/*
 * Plain data holder with three public string fields: Rel, Uri and Followable.
 */
using System;
using CropRecordsPCL.Models;
using Newtonsoft.Json;



namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Link
    {
        public string Rel;
        public string Uri;
        public string Followable;
    }
}
