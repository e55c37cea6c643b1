/*
 * Decides whether a relative path is excluded from sync. Filters whose pattern matches the path
 * are collected into a new list and sorted by ascending FilterPriority. The FilterType of the last
 * one decides the result.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.FileSync
{
    public static class IFileSyncFileFilter_Manager
    {
        #region Methods

        public static bool FileExcludedFromSync(List<IFileSyncFileFilter> fileFilters, FilePathApp relativePath)
        {
            var validfilters = FindMatchingFilters(fileFilters, relativePath);
            if (validfilters.Count > 0)
            {
                SortFiltersByPriority(validfilters);

                return validfilters[validfilters.Count - 1].FilterType == "Exclude";
            }

            return true;

        }

        static List<IFileSyncFileFilter> FindMatchingFilters(List<IFileSyncFileFilter> fileFilters, FilePathApp relativePath)
        {
            var retval = new List<IFileSyncFileFilter>();
            foreach (var f in fileFilters)
            {
                if (FilePaths_Helper.CheckIfPatternMatches(f.Filter, relativePath.ToString()))
                {
                    retval.Add(f);
                }
            }

            return retval;
        }

        /// <summary>
        /// Sorts in place. The list is the new one built by FindMatchingFilters, so the caller's
        /// filter list keeps its original order.
        /// </summary>
        static void SortFiltersByPriority(List<IFileSyncFileFilter> matchingfilters)
        {
            if (matchingfilters.Count > 1)
            {
                matchingfilters.Sort((filter1, filter2) =>
               {
                   return filter1.FilterPriority.CompareTo(filter2.FilterPriority);
               });
            }
        }
        #endregion
    }

}
