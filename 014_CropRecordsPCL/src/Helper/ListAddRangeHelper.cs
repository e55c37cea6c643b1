/*
 * Appends to a list only those items of itemsToAdd that it does not already hold, by T's default
 * equality. Repeats inside itemsToAdd are added once, a null itemsToAdd does nothing, and the new
 * items come in HashSet order.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Helper;

public static class ListAddRangeHelper
{
    public static void AddRangeIfNotAlreadyInList<T>(this List<T> list, List<T> itemsToAdd)
    {
        if (itemsToAdd == null)
        {
            return;
        }

        HashSet<T> itemsToAddSet = new(itemsToAdd);
        itemsToAddSet.ExceptWith(list);
        list.AddRange(itemsToAddSet);
    }
}
