using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using ElreRa;
using ElreRa.Models;

namespace ElreRa.Services
{
    /// <summary>
    /// Writes TaskData XML files and associated external files
    /// </summary>
    public class TaskDataWriter
    {
        /// <summary>
        /// Writes a TaskData instance to an XML file
        /// </summary>
        /// <param name="taskData">The TaskData instance to write</param>
        /// <param name="filePath">Output file path (typically TASKDATA.XML)</param>
        public void WriteTaskData(TaskData taskData, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            // An empty directory means a bare file name, which is written relative to the current
            // working directory.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var serializer = new XmlSerializer(typeof(TaskData));
            
            // Tab indentation, UTF-8 and an XML declaration are kept the same in all four writers
            // so every file in a package has one format.
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = System.Text.Encoding.UTF8,
                OmitXmlDeclaration = false
            };
            
            var ns = new XmlSerializerNamespaces();
            // Adding an empty prefix with an empty namespace suppresses the default xsi and xsd
            // declarations on the root element.
            ns.Add(string.Empty, string.Empty);

            using (var writer = XmlWriter.Create(filePath, settings))
            {
                serializer.Serialize(writer, taskData, ns);
            }
        }

        /// <summary>
        /// Writes a TaskData instance to a stream
        /// </summary>
        /// <param name="taskData">The TaskData instance to write</param>
        /// <param name="stream">Output stream</param>
        public void WriteTaskData(TaskData taskData, Stream stream)
        {
            var serializer = new XmlSerializer(typeof(TaskData));
            
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = System.Text.Encoding.UTF8,
                OmitXmlDeclaration = false
            };
            
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            // XmlWriter flushes into the stream on dispose; the stream position is left at the end
            // of the written XML.
            using (var writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, taskData, ns);
            }
        }

        /// <summary>
        /// Writes an external file container to an XML file
        /// </summary>
        /// <param name="externalFile">The external file container to write</param>
        /// <param name="filePath">Output file path (typically filename.XML)</param>
        public void WriteExternalFile(ExternalFileContainer externalFile, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var serializer = new XmlSerializer(typeof(ExternalFileContainer));
            
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = System.Text.Encoding.UTF8,
                OmitXmlDeclaration = false
            };
            
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            using (var writer = XmlWriter.Create(filePath, settings))
            {
                serializer.Serialize(writer, externalFile, ns);
            }
        }

        /// <summary>
        /// Writes an external file container to a stream
        /// </summary>
        /// <param name="externalFile">The external file container to write</param>
        /// <param name="stream">Output stream</param>
        public void WriteExternalFile(ExternalFileContainer externalFile, Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ExternalFileContainer));
            
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = System.Text.Encoding.UTF8,
                OmitXmlDeclaration = false
            };
            
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            using (var writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, externalFile, ns);
            }
        }

        /// <summary>
        /// Writes binary data to a file (for grid files)
        /// </summary>
        /// <param name="gridData">Binary grid data</param>
        /// <param name="filePath">Output file path</param>
        public void WriteGridFile(byte[] gridData, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // An existing file at the path is overwritten.
            File.WriteAllBytes(filePath, gridData);
        }

        /// <summary>
        /// Asynchronously writes binary data to a file (for grid files)
        /// </summary>
        /// <param name="gridData">Binary grid data</param>
        /// <param name="filePath">Output file path</param>
        public async Task WriteGridFileAsync(byte[] gridData, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            await File.WriteAllBytesAsync(filePath, gridData);
        }

        /// <summary>
        /// Writes a complete TaskData package including all external files and grids
        /// </summary>
        /// <param name="package">TaskData package to write</param>
        /// <param name="directoryPath">Output directory</param>
        public void WriteTaskDataPackage(TaskDataPackage package, string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // Write main TaskData file
            var taskDataPath = Path.Combine(directoryPath, "TASKDATA.XML");
            // The main file is written first; if it throws, no external or grid files are written.
            WriteTaskData(package.TaskData, taskDataPath);

            // Write external files
            foreach (var (filename, container) in package.ExternalFiles)
            {
                // Dictionary keys are used as file names as they stand, including their extension.
                var filePath = Path.Combine(directoryPath, filename);
                WriteExternalFile(container, filePath);
            }

            // Write grid files
            foreach (var (filename, data) in package.GridFiles)
            {
                var filePath = Path.Combine(directoryPath, filename);
                WriteGridFile(data, filePath);
            }
        }

        /// <summary>
        /// Asynchronously writes a complete TaskData package including all external files and grids
        /// </summary>
        /// <param name="package">TaskData package to write</param>
        /// <param name="directoryPath">Output directory</param>
        public async Task WriteTaskDataPackageAsync(TaskDataPackage package, string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // Write main TaskData file
            var taskDataPath = Path.Combine(directoryPath, "TASKDATA.XML");
            // The main file is written synchronously before any parallel work starts, so a failure
            // here leaves no partial set of side files.
            WriteTaskData(package.TaskData, taskDataPath);

            // Write external files and grid files concurrently
            var externalFileTasks = package.ExternalFiles.Select(kvp =>
            {
                var filePath = Path.Combine(directoryPath, kvp.Key);
                // XML serialization has no async form, so each external file runs on the thread
                // pool to overlap with the grid writes.
                return Task.Run(() => WriteExternalFile(kvp.Value, filePath));
            });

            var gridFileTasks = package.GridFiles.Select(kvp =>
            {
                var filePath = Path.Combine(directoryPath, kvp.Key);
                return WriteGridFileAsync(kvp.Value, filePath);
            });

            // The Select queries are deferred; the tasks start only when WhenAll enumerates them.
            // If any write fails, the others still run and the first exception is rethrown.
            await Task.WhenAll(externalFileTasks.Concat(gridFileTasks));
        }
    }
}
