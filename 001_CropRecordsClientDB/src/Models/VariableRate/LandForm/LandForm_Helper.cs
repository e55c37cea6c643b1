/*
 * Keeps a set of land form IDs stored as one comma-separated string. Entries are trimmed and
 * blanks dropped, and any changed list is written back sorted and joined with bare commas. Adding
 * an ID that is already present, or removing one that is absent, returns the input string
 * untouched, unsorted and untrimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB.Models.VariableRate.LandForm
{
    public static class LandForm_Helper
    {
        public static string AddLandFormID(string landformString, string id)
        {
            List<string> idlist = IDList(landformString);

            if (!idlist.Contains(id))
            {
                idlist.Add(id);
                // For example, AddLandFormID("c, a", "b") gives "a,b,c".
                return BackToString(idlist);
            }
            return landformString;
        }

        public static string RemoveLandFormID(string landformString, string id)
        {
            List<string> idlist = IDList(landformString);

            if (idlist.Contains(id))
            {
                idlist.Remove(id);
                return BackToString(idlist);
            }
            return landformString;
        }



        /// <summary>
        /// Takes ID List and separates into unseparated list
        /// </summary>
        /// <param name="landformString"></param>
        /// <returns></returns>
        private static List<string> IDList(string landformString)
        {
            List<string> idlist = new List<string>();

            // An empty input splits into one empty entry, which the check below removes, so ""
            // yields an empty list.
            List<string> str = landformString.Split(',').ToList();
            foreach (string st in str)
            {
                idlist.Add(st.Trim());
            }

            if (idlist.Contains(""))
            {
                idlist.Remove("");
            }

            return idlist;
        }

        private static List<string> IDListSorted(string landformString)
        {
            List<string> idlist = IDList(landformString);
            idlist.Sort();
            return idlist;
        }


        /// <summary>
        /// Sorts the given list in place with the default string comparer, then joins it with
        /// commas and no spaces.
        /// </summary>
        private static string BackToString(List<string> idList)
        {
            //Alphabetical sort
            idList.Sort();

            return String.Join(",", idList);
        }

    }










}
