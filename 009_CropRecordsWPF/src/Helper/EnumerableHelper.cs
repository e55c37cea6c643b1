using System;
using System.Collections.Generic;

namespace CropRecordsWPF.Helper
{
    /// <summary>
    /// ForEach for any sequence (ObservableCollection, BindingList and the like), as List has it.
    /// </summary>
    public static class EnumerableHelper
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
