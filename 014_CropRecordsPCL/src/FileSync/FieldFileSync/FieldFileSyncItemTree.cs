/*
 * Turns a flat list of file-sync history records into a tree of items linked by file path.
 * SetItems clears and refills FileLookUp, keyed by full path, and DirLookUp, which maps a parent
 * path to its sorted children. It then takes the roots, collapses single-directory chains, and
 * attaches directory children and companion files. Map and ForEach read the tree through Roots, so
 * they return nothing until SetItems has run.
 */
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.TD;
using static CropRecordsPCL.FileSync.FieldFileSync.FieldFileSync;

namespace CropRecordsPCL.FileSync.FieldFileSync
{
    public class FieldFileSyncItemTree
    {
        // Internal key is the first parent which is defined by files that have no ancestors
        private const string InternalRootPath = "";

        public FieldFileSyncItemTree(Configuration config)
        {
            Config = config;
            FileLookUp = new Dictionary<string, FieldFileSyncItem>();
            DirLookUp = new Dictionary<string, SortedSet<FieldFileSyncItem>>();
            Roots = Array.Empty<FieldFileSyncItem>();
        }
        private Configuration Config { get; }
        public Dictionary<string, FieldFileSyncItem> FileLookUp { get; }
        public Dictionary<string, SortedSet<FieldFileSyncItem>> DirLookUp { get; }
        public IEnumerable<FieldFileSyncItem> Roots { get; private set; }

        /// <summary>
        /// Wraps each record in a new FieldFileSyncItem and builds the tree from those items; the
        /// optional action runs on each filled item after its children.
        /// </summary>
        public void SetItems(IEnumerable<FileSyncTopicHistoryDto> dtos, Action<FieldFileSyncItem> action = null)
        {
            SetItems(dtos.Select(dto => new FieldFileSyncItem(dto)), action);
        }

        /// <summary>
        /// Replaces any earlier tree: both lookups are cleared first, so items from a previous call
        /// never mix with the new set.
        /// </summary>
        public void SetItems(IEnumerable<FieldFileSyncItem> items, Action<FieldFileSyncItem> action = null)
        {
            DirLookUp.Clear();
            FileLookUp.Clear();

            foreach (FieldFileSyncItem item in items)
            {
                AddItem(item);
            }

            //Get the entire set of roots
            Roots = GetDirectoryContent(InternalRootPath);

            //Bring the structure down until there is a fork
            SimplifyRoots();

            FillTree(action);
        }

        private void AddItem(FieldFileSyncItem item)
        {
            IFileSyncTopicHistoryProperties props = item.Data;
            // A configured root directory is filed under the internal root key instead of under
            // its real parent, which is what makes it a root later.
            bool isRootDir = Config.RootDirectories.Contains(props.FilePath);

            //Add file look up
            FileLookUp[item.Data.FilePath] = item;

            // Removes a separator plus the file name to get the parent key. For example, FilePath
            // "a/b/c.txt" with FileName "c.txt" gives a length of 6 and the key "a/b". The path
            // must end in one separator followed by FileName.
            int indexOf = props.FileName.Length + 1;
            string parentKey = isRootDir ? InternalRootPath : props.FilePath[..^indexOf];
            DirLookUp.TryGetValue(parentKey, out var parentSet);
            // A missing key leaves parentSet null, so a new set is made; the SortedSet ignores an
            // item that compares equal to one already present.
            if (parentSet == null)
            {
                //New parent directory
                parentSet = new SortedSet<FieldFileSyncItem>();
            }
            //Add this item as a child of the parent
            parentSet.Add(item);

            //Ensure the parent is added to the DirLookups since it might be a new set
            DirLookUp[parentKey] = parentSet;
        }

        private void SimplifyRoots()
        {
            List<FieldFileSyncItem> possibleRoots = Roots.ToList();

            // Descends while a level holds exactly one directory. For example, [Farm] containing
            // [Field1] containing [a, b] ends with roots [a, b]. The loop stops at an empty level,
            // at several items or at a lone file.
            while (possibleRoots.Count == 1 && possibleRoots.ElementAt(0).Data.IsDirectory)
            {
                possibleRoots = GetDirectoryContent(possibleRoots.ElementAt(0).Data).ToList();
            }
            Roots = possibleRoots.AsEnumerable();
        }

        public IEnumerable<T> Map<T>(Func<FieldFileSyncItem, T> mapTo, Action<T, IEnumerable<T>> setChildren)
        {
            return MapRecursive(Roots, mapTo, setChildren);
        }

        /// <summary>
        /// Maps every item on this level first, then hands each mapped node its recursively mapped
        /// children, and returns this level in input order.
        /// </summary>
        private IEnumerable<T> MapRecursive<T>(IEnumerable<FieldFileSyncItem> items, Func<FieldFileSyncItem, T> mapTo, Action<T, IEnumerable<T>> setChildren)
        {
            List<FieldFileSyncItem> itemList = items.ToList();
            List<T> mappedItems = itemList.Select(mapTo).ToList();

            for (int i = 0; i < mappedItems.Count; i++)
            {
                FieldFileSyncItem item = itemList[i];
                T mapped = mappedItems[i];
                //Recursively map children
                setChildren(mapped, MapRecursive(item.Children, mapTo, setChildren));
            }

            return mappedItems;
        }

        public void ForEach(Action<FieldFileSyncItem> action)
        {
            foreach (FieldFileSyncItem root in Roots)
            {
                ForEachRecurse(root, action);
            }
        }

        private void ForEachRecurse(FieldFileSyncItem item, Action<FieldFileSyncItem> action)
        {
            foreach (FieldFileSyncItem child in item.Children)
            {
                ForEachRecurse(child, action);
            }
            //Action after recursing children to start at leaf nodes first
            action(item);
        }

        private void FillTree(Action<FieldFileSyncItem> action = null)
        {
            ForEach(item =>
            {
                FillTreeRecursive(item, action);
            });
        }

        private void FillTreeRecursive(FieldFileSyncItem item, Action<FieldFileSyncItem> action = null)
        {
            if (TDExtensionHelper.IsCompanionFileType(item.Data.FileName))
            {
                //Don't fill companion files with tree data, keep them empty
                return;
            }

            // A directory takes its children from DirLookUp and a file gets its companion list; no
            // item receives both.
            if (item.Data.IsDirectory)
            {
                item.Children = GetDirectoryContent(item.Data);
            }
            else
            {
                item.CompanionFiles = TryToGetCompanionFiles(item);
            }

            //Recurse directory content if these are any
            foreach (FieldFileSyncItem child in item.Children)
            {
                FillTreeRecursive(child, action);
            }

            // The action runs after all children are filled, so callers see each item with its
            // subtree already complete.
            if (action != null)
            {
                action(item);
            }
        }

        private IEnumerable<FieldFileSyncItem> GetDirectoryContent(IFileSyncTopicHistoryProperties dir)
        {
            if (!dir.IsDirectory)
            {
                return Array.Empty<FieldFileSyncItem>();
            }
            return GetDirectoryContent(dir.FilePath);
        }

        /// <summary>
        /// Returns a new set on every call, so callers can change it without touching DirLookUp; an
        /// unknown path gives an empty set, not null.
        /// </summary>
        private IEnumerable<FieldFileSyncItem> GetDirectoryContent(string path)
        {
            DirLookUp.TryGetValue(path, out var result);
            if (result == null)
            {
                return new HashSet<FieldFileSyncItem>();
            }
            return result.ToHashSet();
        }

        private FieldFileSyncItem GetFile(string path)
        {
            FileLookUp.TryGetValue(path, out var result);
            return result;
        }

        /// <summary>
        /// Looks up each required companion path; found files are returned, and each missing one
        /// adds an error naming only its file name.
        /// </summary>
        private IEnumerable<FieldFileSyncItem> TryToGetCompanionFiles(FieldFileSyncItem item)
        {
            List<FieldFileSyncItem> result = new();
            foreach (string path in TDExtensionHelper.GetRequiredFileSetPaths(item.Data.FilePath))
            {
                FieldFileSyncItem companion = GetFile(path);
                if (companion == null)
                {
                    string fileName = System.IO.Path.GetFileName(path);
                    item.Errors.Add(new FileSyncItemError() { Message = $"Missing companion file: {fileName}" });
                }
                else
                {
                    result.Add(companion);
                }
            }
            return result;
        }
    }
}
