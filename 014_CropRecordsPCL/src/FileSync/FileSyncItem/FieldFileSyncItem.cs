/*
 * Wraps one file sync topic history record as a tree node carrying its file bytes, child and
 * companion items, collected errors and layer display state. Sorting puts directories ahead of
 * files, then orders by file name with an ordinal, case-sensitive comparison. Equality and hashing
 * use only the history ID, so two items with the same ID count as equal even if their other data
 * differs. The byte content is exposed both as a stream and as a base64 data URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.TD;
using Newtonsoft.Json;
using File = System.IO.File;

namespace CropRecordsPCL.FileSync.FileSyncItem;

public class FieldFileSyncItem : IComparable<FieldFileSyncItem>, IEquatable<FieldFileSyncItem>
{
	public IEnumerable<FieldFileSyncItem> Children;
	
	public FieldFileSyncItem(FileSyncTopicHistoryDto data)
	{
		Data = data;
		// Collections and bytes start empty rather than null, so callers can enumerate them or
		// read Length without null checks.
		Children = Array.Empty<FieldFileSyncItem>();
		
		FileBytes = Array.Empty<byte>();
		CompanionFiles = Array.Empty<FieldFileSyncItem>();
		Errors = new List<FileSyncItemError>();
		// Computed once from the file name at construction; unlike IsSupported2d, it is not
		// re-evaluated later.
		IsSupported3d = TDExtensionHelper.IsSupportedFileType(data.FileName);
	}

	public IFileSyncTopicHistoryProperties Data { get; }
	
	[System.Text.Json.Serialization.JsonIgnore]
	[Newtonsoft.Json.JsonIgnore]
	public string DataUrl
	{
		get
		{
			// Returns null rather than a data URL with an empty payload when there is no content.
			// For example, the bytes {1,2,3} give "data:application/octet-stream;base64,AQID".
			if (FileBytes.Length == 0) return null;
			return "data:application/octet-stream;base64," + Convert.ToBase64String(FileBytes);
		}
	}
	
	public int LayerPosition { get; set; }
	public byte[] FileBytes { get; set; }
	
	public MemoryStream GetItemStream()
	{
		// The stream wraps the current FileBytes array; a fresh stream is made on every call.
		return new MemoryStream(FileBytes);
	}
	
	public bool IsHidden { get; set; }

	public IEnumerable<FieldFileSyncItem> CompanionFiles { get; set; }
	
	[System.Text.Json.Serialization.JsonIgnore]
	[Newtonsoft.Json.JsonIgnore]
	public List<FileSyncItemError> Errors { get; }
	
	public bool IsSupported3d { get; }
	
	public bool IsSupported2d
	{
		get
		{
			var type = GetFileType();
			return type is ".kml" or ".kmz" or ".shp";
		}
	}
	
	/// <summary>
	/// A negative layer position marks the item as locked; 0 and above are unlocked.
	/// </summary>
	public bool Locked => LayerPosition < 0;
	
	public string GetFileType()
	{
		return TDExtensionHelper.GetFileType(Data.FileName);
	}

	/// <summary>
	/// A null argument sorts before this item. Two directories, or two files, fall through to the
	/// name comparison.
	/// </summary>
	public int CompareTo(FieldFileSyncItem item)
	{
		//folders go to top
		if (item == null)
			return 1;
		if (this.Data.IsDirectory && !item.Data.IsDirectory)
			return -1;
		if (!this.Data.IsDirectory && item.Data.IsDirectory)
			return 1;

		return string.Compare(this.Data.FileName,
			item.Data.FileName, StringComparison.Ordinal);
	}

	public bool Equals(FieldFileSyncItem item)
	{
		if (item == null)
			return false;
		// Only the history ID decides equality, which matches GetHashCode below, so the two stay
		// consistent in hash-based collections.
		return this.Data.FileSyncTopicHistoryID == item.Data.FileSyncTopicHistoryID;
	}

	public override int GetHashCode()
	{
		return Data.FileSyncTopicHistoryID.GetHashCode();
	}
}
