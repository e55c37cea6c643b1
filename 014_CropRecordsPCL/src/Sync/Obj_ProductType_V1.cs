/*
 * Sync record naming one product type with a text sort order. Json.NET serializes only its
 * [JsonProperty] members, and RowID aliases ProductTypeID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_ProductType_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return ProductTypeID; } set { ProductTypeID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid ProductTypeID { get; set; }

        [JsonProperty]
        public string ProductTypeName { get; set; }

        /// <summary>
        /// The sort order is text, starting at "0".
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }

        #region Other Methods

        /// <summary>
        /// Starts with an empty ID and name. Values that are present in the JSON override them.
        /// </summary>
        public Obj_ProductType_V1()
        {
            this.ProductTypeID = Guid.Empty;
            this.ProductTypeName = "";
            this.SortOrder = "0";
        }


        #endregion Other Methods
    }

}
