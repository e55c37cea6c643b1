using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CropRecordsWPF.Helper
{
    /// <summary>
    /// Sorts a BindingList in place (its items' own order, or the comparison given); the bound
    /// controls are told once, with a reset, when the sort is done.
    /// </summary>
    public static class BindingListHelper
    {
        public static void Sort<T>(BindingList<T> list)
        {
            Sort(list, Comparer<T>.Default.Compare);
        }

        public static void Sort<T>(BindingList<T> list, Comparison<T> comparison)
        {
            var sorted = list.ToList();
            sorted.Sort(comparison);

            var raiseListChangedEvents = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            list.Clear();
            foreach (var item in sorted)
                list.Add(item);
            list.RaiseListChangedEvents = raiseListChangedEvents;
            list.ResetBindings();
        }
    }
}
