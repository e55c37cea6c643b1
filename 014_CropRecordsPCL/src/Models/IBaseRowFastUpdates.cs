/*
 * Removes duplicate fast-update entries in place, where a duplicate shares both table name and row
 * id, for two update element types that use identical logic. Each pass walks the list from the
 * end, so the last occurrence of each key survives and earlier ones are removed and logged as
 * errors. Removing at the current index while walking backward leaves the indices still to be
 * visited unchanged.
 */
using NLog;

namespace CropRecordsPCL.Models;

public class IBaseRowFastUpdateListDeDuplicator
{
    public static void DeDuplicate(List<IBaseRow_FastUpdate> fastUpdates)
    {
        if (fastUpdates == null || fastUpdates.Count == 0)
        {
            return;
        }

        var map = new Dictionary<(string tableName, Guid rowId), int>();

        // Example: keys A, B, A at indices 0, 1, 2 keep A at 2 and B at 1, and A at 0 is removed.
        for (var i = fastUpdates.Count - 1; i >= 0; --i)
        {
            var item = fastUpdates[i];
            var key = (item.TableName, item.UniqueRowID);
            if (map.ContainsKey(key))
            {
                fastUpdates.RemoveAt(i);
                NLog.LogManager.GetCurrentClassLogger().Error($"IBaseRowFastUpdateListDeDuplicator->DeDuplicate Removed duplicate entry from fastUpdates list tablename={item.TableName} uniqueRowID={item.UniqueRowID}");
                continue;
            }

            map[key] = i;
        }
    }
}

public class IBaseRowFastUpdateListDeDuplicator2
{
    public static void DeDuplicate(List<IBaseRow_FastUpdate3> fastUpdates)
    {
        if (fastUpdates == null || fastUpdates.Count == 0)
        {
            return;
        }

        var map = new Dictionary<(string tableName, Guid rowId), int>();

        for (var i = fastUpdates.Count - 1; i >= 0; --i)
        {
            var item = fastUpdates[i];
            var key = (item.TableName, item.UniqueRowID);
            if (map.ContainsKey(key))
            {
                fastUpdates.RemoveAt(i);
                NLog.LogManager.GetCurrentClassLogger().Error($"IBaseRowFastUpdateListDeDuplicator2->DeDuplicate Removed duplicate entry from fastUpdates list tablename={item.TableName} uniqueRowID={item.UniqueRowID}");
                continue;
            }

            map[key] = i;
        }
    }
}
