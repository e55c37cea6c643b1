/*
 * Reorders note categories and lists them by note type. MoveUp and MoveDown are extension methods
 * on NoteCategory. Each one fetches the ordered list of non-deleted categories of the same type
 * through NoteCategoriesOfType, finds the given category by id, swaps SortOrder values with its
 * neighbour and saves both rows. NoteCategoriesOfType queries only the ids and builds a
 * NoteCategory object from each one. In a swap, the selected category is the caller's own
 * instance, and the neighbour is a freshly built instance from the list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class NoteCategory_Manager
    {
        #region "move up down"
        /// <summary>
        /// Swaps this category with the one just before it in sort order. Returns false when the
        /// category is first in its list or is not among the non-deleted categories of its type;
        /// nothing is saved in that case.
        /// </summary>
        public static bool MoveUp(this NoteCategory noteCategory)
        {
            bool Success = false;
            var noteCategories = NoteCategory_Manager.NoteCategoriesOfType(noteCategory.DBInfo, noteCategory.NoteType);
            // Trails the loop by one item, so that when the match is reached it holds the
            // neighbour above.
            NoteCategory PreviousNoteCategory = null;
            foreach (var nc in noteCategories)
            {
                if (nc.NoteCategoryID == noteCategory.NoteCategoryID)
                {
                    // No predecessor means the category already sits at the top.
                    if (PreviousNoteCategory == null)
                    {
                        break;
                    }
                    else
                    {
                        var SortOrderOfPrevious = PreviousNoteCategory.SortOrder;
                        var SortOrderOfSelected = noteCategory.SortOrder;
                        // Equal sort orders would make a plain swap change nothing. Example: both
                        // are 5, so the selected value becomes 6; the category then gets 5 and the
                        // former predecessor gets 6, which puts the category first.
                        if (SortOrderOfPrevious == SortOrderOfSelected)
                        {
                            SortOrderOfSelected++;
                        }
                        // Example without a tie: predecessor 3, selected 7; afterwards the
                        // category has 3 and the predecessor has 7.
                        noteCategory.SortOrder = SortOrderOfPrevious;
                        PreviousNoteCategory.SortOrder = SortOrderOfSelected;
                        noteCategory.Save();
                        PreviousNoteCategory.Save();
                        Success = true;
                        break;
                    }
                }
                PreviousNoteCategory = nc;
            }
            return Success;
        }

        /// <summary>
        /// Swaps this category with the one right after it in sort order. Returns false, with
        /// nothing saved, when the category is last or is not found.
        /// </summary>
        public static bool MoveDown(this NoteCategory noteCategory)
        {
            bool Success = false;
            List<NoteCategory> noteCategories = NoteCategory_Manager.NoteCategoriesOfType(noteCategory.DBInfo, noteCategory.NoteType);
            // Set once the category has been passed, so the next iteration handles its successor.
            bool FoundCurrent = false;
            foreach (var nc in noteCategories)
            {
                if (FoundCurrent)
                {
                    var SortOrderOfNext = nc.SortOrder;
                    var SortOrderOfSelected = noteCategory.SortOrder;
                    // Tie example: both are 4, so the next value becomes 5; the successor takes 4
                    // and the category takes 5, which places the category after it.
                    if (SortOrderOfNext == SortOrderOfSelected)
                    {
                        SortOrderOfNext++;
                    }
                    nc.SortOrder = SortOrderOfSelected;
                    noteCategory.SortOrder = SortOrderOfNext;
                    nc.Save();
                    noteCategory.Save();
                    Success = true;
                    break;
                }


                // This check comes after the swap block, so the matching item is never treated as
                // its own successor.
                if (nc.NoteCategoryID == noteCategory.NoteCategoryID)
                {
                    FoundCurrent = true;
                }
            }
            return Success;
        }
        #endregion
        /// <summary>
        /// Returns the non-deleted categories of one note type in ascending sortorder. Any
        /// exception is logged and an empty list is returned, discarding rows already read, so a
        /// failure looks the same as a type with no categories.
        /// </summary>
        public static List<NoteCategory> NoteCategoriesOfType(DBInfo dbinfo, NoteType noteType)
        {
            var categories = new List<NoteCategory>();
            try
            {
                string CommandText = "SELECT notecategoryid " +
                               "FROM notecategories " +
                               "WHERE ((deleted=0)" +
                               "and (notetype=@notetype)) " +
                                "ORDER BY sortorder;";

                using (var conn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();

                    using (var comm = new System.Data.SQLite.SQLiteCommand(CommandText, conn))
                    {
                        comm.Parameters.AddWithValue("@notetype", noteType);

                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(comm, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        // The id is read through its string form; a value that is
                                        // not a valid Guid string throws, which sends the whole
                                        // call to the catch block.
                                        var guid = new Guid(row["notecategoryid"].ToString());
                                        categories.Add(new NoteCategory(dbinfo, guid));
                                    }
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                categories = new List<NoteCategory>();
            }
            return categories;
        }


        public static bool UserHasWriteAccess(this NoteCategory notecategory, Guid UserID)
        {
            return false;
        }
    }
}
