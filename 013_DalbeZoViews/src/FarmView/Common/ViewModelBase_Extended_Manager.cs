using System;
using System.ComponentModel;
using System.Linq;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Keeps a list of row view models in step with the change events of their rows. A view model
    /// is made for a row with CreateFromID and is found again by its ID.
    /// </summary>
    public static class ViewModelBase_Extended_Manager
    {
        /// <summary>
        /// Adds a view model for a new row, unless the list already shows that row.
        /// </summary>
        public static void AddNewItem<T>(BindingList<T> list, DBInfo dbinfo, Guid id) where T : ViewModelBase, new()
        {
            if (list.Any(item => item.ID == id))
            {
                return;
            }

            T item = new T();
            item.CreateFromID(dbinfo, id);
            list.Add(item);
        }

        /// <summary>
        /// A created row is added, an updated row refreshed and a deleted row removed.
        /// </summary>
        public static void UpdateBindingListFromArgs<T>(BindingList<T> list, DBInfo dbinfo, CR_EventArgs args, Guid id) where T : ViewModelBase, new()
        {
            UpdateBindingListFromArgs(list, dbinfo, args, id, true, false, true);
        }

        /// <summary>
        /// For lists that show only some rows: addAllowed says a created row belongs in the list,
        /// remove takes the row out (whatever the event), and keepPresent adds an updated row that
        /// now belongs but is not shown yet. A deleted row always leaves.
        /// </summary>
        public static void UpdateBindingListFromArgs<T>(BindingList<T> list, DBInfo dbinfo, CR_EventArgs args, Guid id, bool addAllowed, bool remove, bool keepPresent) where T : ViewModelBase, new()
        {
            if (remove || args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                foreach (T item in list.Where(item => item.ID == id).ToList())
                {
                    list.Remove(item);
                    item.Dispose();
                }
                return;
            }

            T present = list.FirstOrDefault(item => item.ID == id);
            if (present != null)
            {
                present.Refresh();
            }
            else if ((args.EventTypeVerb == CREventTypeVerb.Create && addAllowed) || (args.EventTypeVerb == CREventTypeVerb.Update && keepPresent))
            {
                AddNewItem(list, dbinfo, id);
            }
        }
    }
}
