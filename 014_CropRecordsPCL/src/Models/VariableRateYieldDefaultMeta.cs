using NLog;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A data transfer object (DTO) for <see cref="VariableRateYieldDefault_Metadata"/> data
    /// </summary>
    public class VariableRateYieldDefaultDto : IVariableRateYieldDefaultProperties
    {

        #region Implementation of IVariableRateYieldDefaultProperties

        public System.Guid ContactID { get; set; }
        public string Description { get; set; }
        public long SortOrder { get; set; }
        public System.Guid VariableRateYieldDefaultID { get; set; }
        public string YieldDefaultJSON { get; set; }
        public string YieldDefaultVersion { get; set; }
        public bool Deleted { get; set; }

        #endregion Implementation of IVariableRateYieldDefaultProperties

        /// <summary>
        /// Gives the same values as the InitializeNew extension, but returns a new object instead
        /// of filling an existing one.
        /// </summary>
        public static VariableRateYieldDefaultDto InitializeNew()
        {
            var yieldDefaultJSON = new VariableRateYieldDefault_Data_V1();
            return new VariableRateYieldDefaultDto()
            {
                ContactID = System.Guid.Empty,
                Description = string.Empty,
                SortOrder = 0,
                VariableRateYieldDefaultID = System.Guid.Empty,
                YieldDefaultJSON = yieldDefaultJSON.ToJson(),
                YieldDefaultVersion = yieldDefaultJSON.YieldDefaultVersion,
                Deleted = false
            };
        }

    }

    /// <summary>
    /// Extension methods used to translate a <see cref="IVariableRateYieldDefaultProperties"/> source object to a data transfer object (DTO) <see cref="VariableRateYieldDefaultDto"/>.
    /// </summary>
    public static class VariableRateYieldDefaultExtensions
    {
        /// <summary>
        /// Creates a data transfer object (<see cref="VariableRateYieldDefaultDto"/>) from the source <see cref="IVariableRateYieldDefaultProperties"/>.
        /// </summary>
        /// <param name="source">The source object to copy properties from.</param>
        /// <returns>A <see cref="VariableRateYieldDefaultDto"/> with properties copied from the source.></returns>
        public static VariableRateYieldDefaultDto ToDto(this IVariableRateYieldDefaultProperties source)
        {
            return new VariableRateYieldDefaultDto()
            {
                ContactID = source.ContactID,
                Description = source.Description,
                SortOrder = source.SortOrder,
                VariableRateYieldDefaultID = source.VariableRateYieldDefaultID,
                YieldDefaultJSON = source.YieldDefaultJSON,
                YieldDefaultVersion = source.YieldDefaultVersion,
                Deleted = source.Deleted
            };
        }

        public static void FromDto(this IVariableRateYieldDefaultProperties target, IVariableRateYieldDefaultProperties source, bool includeId = false )
        {
            // Every field except the ID is always copied onto the target.
            target.ContactID = source.ContactID;
            target.Description = source.Description;
            target.SortOrder = source.SortOrder;
            target.YieldDefaultJSON = source.YieldDefaultJSON;
            target.YieldDefaultVersion = source.YieldDefaultVersion;
            target.Deleted = source.Deleted;
            // The ID is copied only when asked, so by default the target keeps its own identity.
            if (includeId )
            {
                target.VariableRateYieldDefaultID = source.VariableRateYieldDefaultID;
            }
        }

        public static bool ValidateData(this IVariableRateYieldDefaultProperties source)
        {
            // The record is valid only when ToData returns an object. Bad JSON, an unknown version
            // and a thrown exception all give null and so fail.
            var result = source.ToData();
            return result != null;
        }

        public static IVariableRateYieldDefault_Data ToData (this IVariableRateYieldDefaultProperties source)
        {
            try
            {
                VariableRateYieldDefault_Data_V1 result;
                // A null version falls to the default case, like any unknown string.
                switch (source.YieldDefaultVersion)
                {
                    case "1.0.0.0":
                        result = VariableRateYieldDefault_Data_V1_Manager.FromJson(source.YieldDefaultJSON);
                        break;
                    // An empty version means no stored data, so a fresh object with ten zero goals
                    // is returned and the JSON is not read.
                    case "":
                        result = new VariableRateYieldDefault_Data_V1();
                        break;
                    default:
                        result = null;
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                // The error is logged and the method returns null instead of rethrowing.
                LogManager.GetCurrentClassLogger().Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Fills the given DTO in place and returns that same instance, so the call can be chained.
        /// </summary>
        public static VariableRateYieldDefaultDto InitializeNew(this VariableRateYieldDefaultDto dto)
        {
            var yieldDefaultJSON = new VariableRateYieldDefault_Data_V1();
            dto.ContactID = System.Guid.Empty;
            dto.Description =string.Empty;
            dto.SortOrder = 0;
            dto.VariableRateYieldDefaultID = System.Guid.Empty;
            dto.YieldDefaultJSON = yieldDefaultJSON.ToJson();
            dto.YieldDefaultVersion = yieldDefaultJSON.YieldDefaultVersion;
            dto.Deleted = false;
            return dto;
        }

        public static List<double> GetYieldGoalValues(this IVariableRateYieldDefault_Data data)
        {
            if( data is null)
            {
                return null;
            }

            if ( data.YieldDefaultVersion == "1.0.0.0" )
            {
                // ToList returns a new list, so changes to it do not reach the data's YieldGoals
                // array.
                return (data as VariableRateYieldDefault_Data_V1).YieldGoals.ToList();
            }
            // Any other version gives null instead of an empty list.
            return null;
        }

    }
}
