/*
 * Converts a file-system node into a FieldMaps3DFile, taking its name from the node's path.
 */
using System.IO;
using DalbeZo.Views.FieldFileSelector;

public static class FileSystemNodeExtensions
{
	public static FieldMaps3DFile ToFieldMaps3DFile(this FileSystemNode node)
	{
		return new FieldMaps3DFile
		{
			FileName = Path.GetFileName(node.FilePath),
			FilePath = node.FilePath,
			Opacity = node.Opacity
		};
	}
}
