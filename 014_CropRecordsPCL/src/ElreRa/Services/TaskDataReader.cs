using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ElreRa;
using ElreRa.Models;

namespace ElreRa.Services
{
    /// <summary>
    /// Reads TaskData XML files and associated external files
    /// </summary>
    public class TaskDataReader
    {
        /// <summary>
        /// Reads a TaskData XML file from the specified path
        /// </summary>
        /// <param name="filePath">Path to the TaskData XML file (typically TASKDATA.XML)</param>
        /// <returns>Deserialized TaskData instance</returns>
        public TaskData ReadTaskData(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"TaskData file not found: {filePath}");
            }

            var serializer = new XmlSerializer(typeof(TaskData));

            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Deserialize throws on malformed XML; the null check only covers a root that
                // deserializes to nothing.
                var taskData = (TaskData?)serializer.Deserialize(fileStream);
                if (taskData == null)
                {
                    throw new InvalidOperationException("Failed to deserialize TaskData XML");
                }

                return taskData;
            }
        }

        /// <summary>
        /// Reads a TaskData XML from a stream
        /// </summary>
        /// <param name="stream">Stream containing TaskData XML</param>
        /// <returns>Deserialized TaskData instance</returns>
        public TaskData ReadTaskData(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(TaskData));

            // The stream is read from its current position and is left open for the caller to
            // dispose.
            var taskData = (TaskData?)serializer.Deserialize(stream);
            if (taskData == null)
            {
                throw new InvalidOperationException("Failed to deserialize TaskData XML");
            }

            return taskData;
        }

        /// <summary>
        /// Reads an external file container XML file
        /// </summary>
        /// <param name="filePath">Path to the external file XML (.XML)</param>
        /// <returns>Deserialized ExternalFileContainer instance</returns>
        public ExternalFileContainer ReadExternalFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"External file not found: {filePath}");
            }

            var serializer = new XmlSerializer(typeof(ExternalFileContainer));

            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                var container = (ExternalFileContainer?)serializer.Deserialize(fileStream);
                if (container == null)
                {
                    throw new InvalidOperationException("Failed to deserialize external file XML");
                }

                return container;
            }
        }

        /// <summary>
        /// Reads an external file container from a stream
        /// </summary>
        /// <param name="stream">Stream containing external file XML</param>
        /// <returns>Deserialized ExternalFileContainer instance</returns>
        public ExternalFileContainer ReadExternalFile(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ExternalFileContainer));

            var container = (ExternalFileContainer?)serializer.Deserialize(stream);
            if (container == null)
            {
                throw new InvalidOperationException("Failed to deserialize external file XML");
            }

            return container;
        }

        /// <summary>
        /// Reads a grid data file as binary
        /// </summary>
        /// <param name="filePath">Path to the grid data file (.BIN)</param>
        /// <returns>Raw binary data of the grid</returns>
        public byte[] ReadGridFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Grid file not found: {filePath}");
            }

            return File.ReadAllBytes(filePath);
        }

        /// <summary>
        /// Asynchronously reads a grid data file as binary
        /// </summary>
        /// <param name="filePath">Path to the grid data file (.BIN)</param>
        /// <returns>Raw binary data of the grid</returns>
        public async Task<byte[]> ReadGridFileAsync(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Grid file not found: {filePath}");
            }

            return await File.ReadAllBytesAsync(filePath);
        }

        /// <summary>
        /// Reads a complete TaskData package including all external files and grids
        /// </summary>
        /// <param name="directoryPath">Directory containing TASKDATA.XML and related files</param>
        /// <returns>Complete TaskData package</returns>
        public TaskDataPackage ReadTaskDataPackage(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                throw new DirectoryNotFoundException($"TaskData directory not found: {directoryPath}");
            }

            // Read main TaskData file
            var taskDataPath = Path.Combine(directoryPath, "TASKDATA.XML");
            var taskData = ReadTaskData(taskDataPath);

            // Read external files referenced in TaskData
            var externalFiles = new Dictionary<string, ExternalFileContainer>();
            var gridFiles = new Dictionary<string, byte[]>();

            // Read external file references
            foreach (var externalRef in taskData.ExternalFileReferences)
            {
                // A reference that has both a .xml and a .bin file only loads the XML, because the
                // .bin check sits in the else branch.
                var externalFilePath = Path.Combine(directoryPath, externalRef.Filename + ".xml");
                if (!File.Exists(externalFilePath))
                {
                    externalFilePath = Path.Combine(directoryPath, externalRef.Filename + ".XML");
                }
                var binaryFilePath = Path.Combine(directoryPath, externalRef.Filename + ".bin");
                if (!File.Exists(binaryFilePath))
                {
                    binaryFilePath = Path.Combine(directoryPath, externalRef.Filename + ".BIN");
                }

                if (File.Exists(externalFilePath))
                {
                    // Keys keep the lowercase extension so the writer can combine them straight
                    // into output file names.
                    externalFiles[externalRef.Filename + ".xml"] = ReadExternalFile(externalFilePath);
                }
                else if (File.Exists(binaryFilePath))
                {
                    // Binary files read here are stored raw with no parsed counterpart, so they
                    // never appear in ParsedGridFiles.
                    gridFiles[externalRef.Filename + ".bin"] = ReadGridFile(binaryFilePath);
                }
            }

            // Read grid files referenced in task grids
            var parsedGridFiles = new Dictionary<string, GridData>();
            
            foreach (var task in taskData.Tasks)
            {
                foreach (var grid in task.Grids)
                {
                    if (!string.IsNullOrEmpty(grid.Filename))
                    {
                        var gridPath = Path.Combine(directoryPath, grid.Filename + ".bin");
                        if (!File.Exists(gridPath))
                        {
                            gridPath = Path.Combine(directoryPath, grid.Filename + ".BIN");
                        }
                        // A grid already loaded raw through an external reference is skipped, so
                        // the first loader of a filename wins and that grid is not parsed.
                        if (File.Exists(gridPath) && !gridFiles.ContainsKey(grid.Filename + ".bin"))
                        {
                            // Use GridFileReader to parse the grid with proper characteristics
                            var gridReader = new GridFileReader();
                            // Grid metadata from the task supplies the cell type, origin, cell
                            // size and cell counts used to decode the bytes.
                            var gridData = gridReader.ReadGridFile(gridPath, grid);
                            // RawData and the parsed entry share one key, so writing the package
                            // back reproduces the same .bin file.
                            gridFiles[grid.Filename + ".bin"] = gridData.RawData;
                            parsedGridFiles[grid.Filename + ".bin"] = gridData;
                        }
                    }
                }
            }

            // Missing external or grid files are skipped silently; only a missing TASKDATA.XML or
            // directory throws.
            return new TaskDataPackage
            {
                TaskData = taskData,
                ExternalFiles = externalFiles,
                GridFiles = gridFiles,
                ParsedGridFiles = parsedGridFiles
            };
        }
    }
}
