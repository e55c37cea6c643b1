/*
 * Builds an in-memory task-data model and package from farm, field and product rate grids, then
 * hands them to TaskDataWriter to write into a destination folder. ExportSingleFieldPrescription
 * validates the input, then CreateTaskData builds the reference list and one task per field, while
 * CreateTaskDataPackage builds the matching XML containers and binary zone grids. The two builders
 * share no state. They stay consistent only because each walks farms, fields and distinct product
 * names in the same order and numbers them with the same counters, so file names such as PFD00000
 * or GRD00000 line up with the IDs and grid references in the tasks. Fields may be resampled to a
 * fixed or custom grid first, and ResampleField runs separately in both builders with the same
 * args.
 */
using ElreRa.Models;
using ElreRa.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ElreRa.Services
{
    public static class CNH_TaskData_Exporter
    {
        /// <summary>
        /// Throws ArgumentException when ValidateArgs rejects the input. Any exception raised while
        /// building or writing is caught, printed to the console and reported as false, so callers
        /// must check the return value rather than rely on an exception.
        /// </summary>
        public static bool ExportSingleFieldPrescription(CNH_Args args, string destinationFolderPath)
        {
            if (!ValidateArgs(args))
                throw new ArgumentException("ExportSingleFieldPrescription args not valid");

            try
            {
                // Task data is built first because CreateTaskDataPackage stores it as the
                // package's TaskData; the package then adds the external XML containers and grid
                // binaries that the references point to.
                var taskData = CreateTaskData(args);
                var package = CreateTaskDataPackage(taskData, args);
                var writer = new TaskDataWriter();
                writer.WriteTaskDataPackage(package, destinationFolderPath);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error exporting prescription: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Produces the task-data root: header values, the list of external file references, and
        /// one task per field across all farms. Reference file names use zero-based five-digit
        /// counters (FRM00000), while element IDs use one-based counters (FRM1), so file FRM00000
        /// holds the farm with ID FRM1; CreateTaskDataPackage relies on the same mapping.
        /// </summary>
        private static TaskData CreateTaskData(CNH_Args args)
        {
            var taskData = new TaskData
            {
                VersionMajor = "1",
                VersionMinor = "0",
                ManagementSoftwareManufacturer = "JALMEDOR",
                ManagementSoftwareVersion = "1.0.0.0",
                DataTransferOrigin = "1"
            };

            // Add fixed reference files
            taskData.ExternalFileReferences.AddRange(new[]
            {
                new ExternalFileReference { Filename = "CTP00000", Preserve = "1" },
                new ExternalFileReference { Filename = "CTR00000", Preserve = "1" },
                new ExternalFileReference { Filename = "PGP00000", Preserve = "1" },
                new ExternalFileReference { Filename = "WKR00000", Preserve = "1" }
            });

            // Add farm references
            for (int i = 0; i < args.Farms.Count; i++)
            {
                // For two farms this adds FRM00000 and FRM00001, matching the FRM{i:D5}.xml keys
                // written in CreateTaskDataPackage.
                taskData.ExternalFileReferences.Add(new ExternalFileReference
                {
                    Filename = $"FRM{i:D5}",
                    Preserve = "1"
                });
            }

            // Partfield numbering is global, not per farm: farms with 2 and 1 fields give
            // PFD00000, PFD00001 and PFD00002.
            var partfieldCount = 0;
            foreach (var farm in args.Farms)
            {
                foreach (var field in farm.Fields)
                {
                    taskData.ExternalFileReferences.Add(new ExternalFileReference
                    {
                        Filename = $"PFD{partfieldCount:D5}",
                        Preserve = "1"
                    });
                    partfieldCount++;
                }
            }

            // Add product references and count
            var allProducts = args.Farms
                .SelectMany(f => f.Fields)
                .SelectMany(field => field.Products)
                .Select(p => p.ProductName)
                .Distinct()
                .ToList();

            // Product files are numbered by position in the distinct name list, so a name used on
            // several fields gets only one PDT file.
            for (int i = 0; i < allProducts.Count; i++)
            {
                taskData.ExternalFileReferences.Add(new ExternalFileReference
                {
                    Filename = $"PDT{i:D5}",
                    Preserve = "1"
                });
            }

            // Create one task per field
            var taskId = 1;
            var gridCount = 0;
            // Reset so task PartfieldId values follow the same farm-then-field order as the
            // references above: the field at zero-based overall position n gets PFD{n+1}, which
            // lives in file PFD{n:D5}.
            partfieldCount = 0;
            foreach (var farm in args.Farms)
            {
                // Finds the index of the first farm whose name equals the current farm's name and
                // uses it for the FarmId reference; the break after the fields loop makes each
                // farm's fields appear once even when later farms share the name.
                for (var i = 0; i < args.Farms.Count; i++)
                {
                    if (args.Farms[i].FarmName != farm.FarmName)
                        continue;

                    foreach (var originalField in farm.Fields)
                    {
                        // Apply resampling if enabled
                        var field = ResampleField(originalField, args);

                        // Codes 253 and 254 here are the codes of the first two TreatmentZone
                        // entries added below; the grid's own zone code is 1, which matches the
                        // third zone that carries the product rates.
                        var task = new TaskItem
                        {
                            TaskId = $"TSK{taskId}",
                            TaskDesignator = "Application Maps",
                            CustomerId = "CTR1",
                            FarmId = $"FRM{i + 1}",
                            PartfieldId = $"PFD{partfieldCount + 1}",
                            TaskStatus = "1",
                            DefaultTreatmentZoneCode = "253",
                            OutOfFieldTreatmentZoneCode = "254"
                        };

                        // Add time element
                        task.Times.Add(new Time
                        {
                            Duration = "1",
                            Start = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"),
                            Stop = DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ss"),
                            Type = "1"
                        });

                        // Add grid element only if field has products
                        if (field.Products.Any())
                        {
                            // The grid origin is the field's minimum-north, minimum-east corner
                            // converted from UTM metres to latitude and longitude. The east cell
                            // size is converted at that latitude, because a metre spans more
                            // degrees of longitude the farther the field lies from the equator.
                            var (wgsLat, wgsLon) = TransformCoordinatesToWGS84(field.MinimumNorthCoordinate, field.MinimumEastCoordinate, field.UTMZone, field.IsNorthernHemisphere);
                            var northDeg = ConvertCellSizeToDecimalDegrees(field.CellSizeNorth, isNorth: true, wgsLat);
                            var eastDeg = ConvertCellSizeToDecimalDegrees(field.CellSizeEast, isNorth: false, wgsLat);

                            // Column and row counts come from the possibly resampled field, so
                            // they match the dimensions of the GRD binary that
                            // CreateTaskDataPackage builds from its own ResampleField call on the
                            // same field.
                            var grid = new TaskDataGrid
                            {
                                GridMinimumNorthPosition = wgsLat.ToString("F8", CultureInfo.InvariantCulture),
                                GridMinimumEastPosition = wgsLon.ToString("F8", CultureInfo.InvariantCulture),
                                GridCellNorthSize = northDeg.ToString("F8", CultureInfo.InvariantCulture),
                                GridCellEastSize = eastDeg.ToString("F8", CultureInfo.InvariantCulture),
                                GridMaximumColumn = field.CellsEastCount.ToString(),
                                GridMaximumRow = field.CellsNorthCount.ToString(),
                                Filename = $"GRD{gridCount:D5}",
                                GridType = "1",
                                TreatmentZoneCode = "1"  // Match the Default DataVariable TreatmentZoneCode
                            };
                            task.Grids.Add(grid);
                            // Incremented only for fields with products, exactly as the grid-file
                            // loop in CreateTaskDataPackage does, so GRD00000 in a task refers to
                            // the first field with products in farm-then-field order. ValidateArgs
                            // requires products on every field, so in practice each field gets a
                            // grid.
                            gridCount++;
                        }

                        // Add treatment zones
                        var outOfFieldZone = new TreatmentZone
                        {
                            TreatmentZoneCode = "253",
                            TreatmentZoneDesignator = "Out of field"
                        };
                        task.TreatmentZones.Add(outOfFieldZone);

                        var defaultZone = new TreatmentZone
                        {
                            TreatmentZoneCode = "254",
                            TreatmentZoneDesignator = "Default"
                        };
                        task.TreatmentZones.Add(defaultZone);

                        // Add Default DataVariable zone
                        var defaultDataVariableZone = new TreatmentZone
                        {
                            TreatmentZoneCode = "1",
                            TreatmentZoneDesignator = ""
                        };

                        // Add ProcessDataVariable elements to the zone
                        foreach (var product in field.Products)
                        {
                            // One process data variable per product on the field, carrying the
                            // mean of that product's positive cell rates times 100, truncated to
                            // an integer: an average of 1.257 becomes "125".
                            var avgRate = CalculateAverageRate(product.ProductValues);
                            // ProductIdRef resolves through the same distinct name list used for
                            // the PDT references; resampled products keep their names, so the name
                            // is always found.
                            defaultDataVariableZone.ProcessDataVariables.Add(new ProcessDataVariable
                            {
                                ProcessDataDdi = "0007",
                                ProcessDataValue = ((int)(avgRate * 100)).ToString(),
                                ProductIdRef = GetProductId(product.ProductName, allProducts)
                            });
                        }

                        // The zone byte 1 written by CreateZoneBasedGridFile and the grid's
                        // TreatmentZoneCode both name this zone, which holds the per-product
                        // rates.
                        task.TreatmentZones.Add(defaultDataVariableZone);

                        // taskId and partfieldCount advance together once per field, so TSK1 pairs
                        // with PFD1, TSK2 with PFD2 and so on.
                        taskData.Tasks.Add(task);
                        taskId++;
                        partfieldCount++;
                    }
                    break;
                }
            }

            return taskData;
        }

        /// <summary>
        /// Treats UTM northing and easting as arc lengths on a sphere of radius 6375585.7452 m.
        /// Latitude is northing divided by the radius, in radians. Longitude is offset from the
        /// zone's central meridian by the easting offset divided by radius times cos(latitude). For
        /// zone 33 the central meridian is (32 * 6 - 180) + 3 = 15 degrees. Northing 5,000,000 in
        /// the north gives about 44.93 degrees, and easting 600,000 then gives about 15 + 1.27 =
        /// 16.27 degrees.
        /// </summary>
        private static (double lat, double lon) TransformCoordinatesToWGS84(double northing, double easting, int utmZone, bool isNorthernHemisphere)
        {
            // Calculate central meridian for the UTM zone
            double centralMeridian = ((utmZone - 1) * 6 - 180) + 3;  
            
            // Calculate relative easting from the central meridian
            double relativeEasting = easting - 500000; // 500,000 is the value of false easting in UTM

            // Calculate latitude (northing)
            double lat = isNorthernHemisphere ? northing : northing - 10000000; // 10,000,000 is the value of false northing for southern hemisphere
            // A southern-hemisphere northing first has 10,000,000 m removed, so latitude comes out
            // negative: 9,000,000 becomes -1,000,000 m, about -8.99 degrees.
            lat = lat / 6375585.7452 * 180 / Math.PI; // Convert from meters to degrees

            // Calculate longitude using the relative easting
            double lon = centralMeridian + (relativeEasting / (6375585.7452 * Math.Cos(lat * Math.PI / 180))) * 180 / Math.PI;

            // Ensure values are in valid WGS84 range
            lat = Math.Max(-90, Math.Min(90, lat));
            // The clamp also bounds longitude near the poles, where cos(latitude) nears zero and
            // the division can grow very large.
            lon = Math.Max(-180, Math.Min(180, lon));

            return (lat, lon);
        }

        /// <summary>
        /// Encodes one field's zone map as raw bytes for a GRD .bin file. ProductValues are indexed
        /// [north, east], so each product array must be at least CellsNorthCount by CellsEastCount;
        /// ValidateArgs checks this and ResampleField keeps it.
        /// </summary>
        private static byte[] CreateZoneBasedGridFile(CNH_Field field)
        {
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);

            // Write grid data row by row
            for (var north = 0; north < field.CellsNorthCount; north++)
            {
                for (var east = 0; east < field.CellsEastCount; east++)
                {
                    byte zone;
                    // A cell is zone 1 when any product has a positive rate there, and zone 253
                    // otherwise. Each cell is written as a 1-byte zone code, row by row
                    // from the minimum-north row and east-major inside each row, so the file is
                    // CellsNorthCount * CellsEastCount bytes long.
                    if (field.Products.Any(p => p.ProductValues[north, east] > 0))
                        zone = 1;  // Inside field - has products
                    else
                        zone = 253;  // Outside field

                    writer.Write(zone);
                }
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Builds the file contents that match the references from CreateTaskData. These are four
        /// fixed single-entry XML containers keyed by file name, one container per farm, partfield
        /// and distinct product, and one zone grid binary per field with products. The fixed IDs
        /// CTP1, CTR1 and PGP1 are the ones the farms, partfields, products and tasks refer to.
        /// </summary>
        private static TaskDataPackage CreateTaskDataPackage(TaskData taskData, CNH_Args args)
        {
            var package = new TaskDataPackage { TaskData = taskData };

            // Add required reference files with correct filenames
            package.ExternalFiles["CTP00000.xml"] = new ExternalFileContainer
            {
                CropTypes = [new CropType { CropTypeId = "CTP1", CropTypeDesignator = args.CropType }]
            };

            package.ExternalFiles["CTR00000.xml"] = new ExternalFileContainer
            {
                Customers = [new Customer { CustomerId = "CTR1", CustomerLastName = args.CustomerName }]
            };

            package.ExternalFiles["PGP00000.xml"] = new ExternalFileContainer
            {
                ProductGroups = [new ProductGroup { ProductGroupId = "PGP1", ProductGroupDesignator = args.ProductGroup }]
            };

            package.ExternalFiles["WKR00000.xml"] = new ExternalFileContainer
            {
                Workers = [new Worker { WorkerId = "WKR1", WorkerLastName = args.Worker }]
            };

            // Create farms with proper IDs
            for (int i = 0; i < args.Farms.Count; i++)
            {
                var farm = args.Farms[i];
                package.ExternalFiles[$"FRM{i:D5}.xml"] = new ExternalFileContainer
                {
                    Farms =
                    [
                        new Farm
                        {
                            // File index i is zero-based and the FarmId is i + 1, matching the
                            // FarmId values given to tasks.
                            FarmId = $"FRM{i + 1}",
                            FarmDesignator = farm.FarmName,
                            CustomerIdRef = "CTR1"
                        }
                    ]
                };
            }

            // Add partfields for all fields, using field index for PFD numbering
            var partfieldCount = 0;
            foreach (var farm in args.Farms)
            {
                // Same first-matching-name search as in CreateTaskData, so each partfield's
                // FarmIdRef equals the FarmId of the task built for the same field.
                for (var i = 0; i < args.Farms.Count; i++)
                {
                    if (args.Farms[i].FarmName != farm.FarmName)
                        continue;

                    foreach (var field in farm.Fields)
                    {
                        package.ExternalFiles[$"PFD{partfieldCount:D5}.xml"] = new ExternalFileContainer
                        {
                            Partfields =
                            [
                                new Partfield
                                {
                                    // PartfieldArea is the constant "1000" for every field,
                                    // whatever its cell counts or sizes.
                                    PartfieldId = $"PFD{partfieldCount + 1}",
                                    PartfieldDesignator = field.FieldName,
                                    FarmIdRef = $"FRM{i + 1}",
                                    CropTypeIdRef = "CTP1",
                                    PartfieldArea = "1000",
                                    CustomerIdRef = "CTR1"
                                }
                            ]
                        };
                        partfieldCount++;
                    }
                    break;
                }
            }

            // Add products using indexed filenames
            var uniqueProducts = args.Farms
                .SelectMany(f => f.Fields)
                .SelectMany(field => field.Products)
                .Select(p => p.ProductName)
                .Distinct()
                .ToList();

            // Runs the same distinct-name query over the same farms as CreateTaskData, so the i-th
            // name goes to PDT{i:D5}.xml with ID PDT{i+1}, which is what GetProductId returns for
            // it.
            for (int i = 0; i < uniqueProducts.Count; i++)
            {
                package.ExternalFiles[$"PDT{i:D5}.xml"] = new ExternalFileContainer
                {
                    Products =
                    [
                        new Product
                        {
                            ProductId = $"PDT{i + 1}",
                            ProductDesignator = uniqueProducts[i],
                            ProductGroupIdRef = "PGP1"
                        }
                    ]
                };
            }

            // Create zone-based grid files for fields with products
            var gridCount = 0;
            // Walks farms and fields in the same order as CreateTaskData and counts only fields
            // with products, so each GRD key matches the Filename on the corresponding task grid.
            foreach (var farm in args.Farms)
            {
                foreach (var originalField in farm.Fields)
                {
                    if (originalField.Products.Any())
                    {
                        // Apply resampling if enabled
                        var field = ResampleField(originalField, args);

                        // The field is resampled again here rather than reused from
                        // CreateTaskData; with the same args it gets the same dimensions, so the
                        // byte count equals GridMaximumRow times GridMaximumColumn on the matching
                        // task grid.
                        var gridFile = CreateZoneBasedGridFile(field);
                        package.GridFiles[$"GRD{gridCount:D5}.bin"] = gridFile;
                        gridCount++;
                    }
                }
            }

            return package;
        }

        // Helper method to resample the grid
        private static CNH_Field ResampleField(CNH_Field originalField, CNH_Args args)
        {
            // If resampling is disabled or no target resolution is specified, return the original field
            if (!args.EnableGridResampling && !args.UseAGCOResolution)
                return originalField;

            // Determine target resolution
            uint targetWidth, targetHeight;

            // This flag takes precedence over any custom size and applies even when
            // EnableGridResampling is false.
            if (args.UseAGCOResolution)
            {
                // AGCO resolution: 275x147 cells
                targetWidth = 147;
                // The fixed size is 147 columns east by 275 rows north.
                targetHeight = 275;
            }
            else if (args.TargetGridWidth.HasValue && args.TargetGridHeight.HasValue)
            {
                // Custom resolution
                targetWidth = args.TargetGridWidth.Value;
                // Custom resampling needs both dimensions; if either is missing, the field is
                // exported unchanged.
                targetHeight = args.TargetGridHeight.Value;
            }
            else
            {
                // Reached when EnableGridResampling is set without both target dimensions.
                return originalField; // No valid resampling parameters
            }

            // If the original field already matches the target resolution, return it unchanged
            if (targetWidth == originalField.CellsEastCount && targetHeight == originalField.CellsNorthCount)
                return originalField;

            // Create a new field with the target resolution
            var resampledField = new CNH_Field
            {
                FieldName = originalField.FieldName,
                MinimumNorthCoordinate = originalField.MinimumNorthCoordinate,
                MinimumEastCoordinate = originalField.MinimumEastCoordinate,
                CellsNorthCount = targetHeight,
                CellsEastCount = targetWidth,
                UTMZone = originalField.UTMZone,
                IsNorthernHemisphere = originalField.IsNorthernHemisphere,
                Products = new List<CNH_Product>()
            };

            // Calculate new cell sizes
            // Maintain the same physical area by scaling cell sizes inversely to grid dimensions
            var fieldWidthMeters = originalField.CellsEastCount * originalField.CellSizeEast;
            // The overall extent stays the same and the cell sizes absorb the change: 100 columns
            // of 2 m resampled to 147 columns gives 200 / 147 ≈ 1.36 m per cell.
            var fieldHeightMeters = originalField.CellsNorthCount * originalField.CellSizeNorth;

            resampledField.CellSizeEast = fieldWidthMeters / targetWidth;
            resampledField.CellSizeNorth = fieldHeightMeters / targetHeight;

            // Process each product in the field
            foreach (var originalProduct in originalField.Products)
            {
                // Each product grid is resampled on its own, using the original dimensions as the
                // source; Products on the new field is a new list, so the original field is left
                // unchanged.
                var resampledProduct = new CNH_Product { ProductName = originalProduct.ProductName, ProductValues = ResampleProductValues(originalProduct.ProductValues, originalField.CellsNorthCount, originalField.CellsEastCount, targetHeight, targetWidth) };

                resampledField.Products.Add(resampledProduct);
            }

            return resampledField;
        }

        //Resample product values to a new grid dimension
        private static float[,] ResampleProductValues(float[,] originalValues, uint originalHeight, uint originalWidth, uint targetHeight, uint targetWidth)
        {
            // Each target cell maps back to an inclusive range of source rows and columns and
            // takes the mean of the positive values in that range, or 0 if there are none. With 10
            // source rows and 4 target rows the scale is 2.5, so target row 0 covers source rows 0
            // to 2, row 1 covers 2 to 5, row 2 covers 5 to 7 and row 3 covers 7 to 9; neighbouring
            // ranges share a boundary row.
            var resampledValues = new float[(int)targetHeight, (int)targetWidth];

            // Calculate scaling factors
            var scaleHeight = (float)originalHeight / targetHeight;
            var scaleWidth = (float)originalWidth / targetWidth;

            // Resample by averaging the non-zero cells covered in the original grid
            for (var row = 0; row < targetHeight; row++)
            {
                for (var col = 0; col < targetWidth; col++)
                {
                    // Calculate the covered range in the original grid
                    var row0 = (int)(row * scaleHeight);
                    // The upper bound is clamped to the last source index. When upsampling 2
                    // source rows to 4 target rows, target row 0 covers source row 0, row 1 covers
                    // rows 0 to 1, and rows 2 and 3 both cover row 1.
                    var row1 = (int)Math.Min((row + 1) * scaleHeight, originalHeight - 1);
                    var col0 = (int)(col * scaleWidth);
                    var col1 = (int)Math.Min((col + 1) * scaleWidth, originalWidth - 1);

                    // Average only the non-zero values
                    // For application maps, we want to preserve areas that have an application
                    // rather than averaging them with empty cells
                    float sum = 0;
                    var count = 0;

                    for (var rowIdx = row0; rowIdx <= row1; rowIdx++)
                    {
                        for (var colIdx = col0; colIdx <= col1; colIdx++)
                        {
                            if (rowIdx < originalHeight && colIdx < originalWidth)
                            {
                                float value = originalValues[rowIdx, colIdx];
                                // Zero and negative rates are skipped, so a target cell that
                                // overlaps 3.0, 0 and 5.0 gets 4.0 rather than about 2.67.
                                if (value > 0)
                                {
                                    sum += value;
                                    count++;
                                }
                            }
                        }
                    }

                    // Use the average if we found a non-zero value, otherwise use 0
                    resampledValues[row, col] = count > 0 ? sum / count : 0;
                }
            }

            return resampledValues;
        }

        // Convert cell size from meters to decimal degrees.
        // This is an approximation for the conversion
        private static double ConvertCellSizeToDecimalDegrees(float cellSizeMeters, bool isNorth, double latitude = 0)
        {
            // Latitude degrees use a fixed 111,320 m per degree; longitude degrees divide by that
            // figure times cos(latitude). Both results are clamped to [0.0001, 1], so a 10 m north
            // cell (about 0.0000898 degrees) is reported as 0.0001, while a 10 m east cell at 45
            // degrees gives about 0.000127.
            if (isNorth)
            {
                // 1 degree of latitude is approximately 111.32 km at the equator
                var degrees = cellSizeMeters / 111320.0;
                return Math.Min(1.0, Math.Max(0.0001, degrees));
            }
            else
            {
                // Longitude degrees vary based on latitude
                // 1 degree of longitude = 111.32 km * cos(latitude)
                var degreeDistanceAtLatitude = 111320.0 * Math.Cos(Math.Abs(latitude) * Math.PI / 180.0);
                var degrees = cellSizeMeters / degreeDistanceAtLatitude;
                // The clamp also limits the result near the poles, where cos(latitude) approaches
                // zero and the raw size would become very large.
                return Math.Min(1.0, Math.Max(0.0001, degrees));
            }
        }

        // Calculate average non-zero rate from product values
        private static float CalculateAverageRate(float[,] values)
        {
            // Averages only positive cells so that empty cells do not dilute the rate: values 0, 2
            // and 4 give 3. An all-zero or empty grid gives 0.
            float sum = 0;
            var count = 0;

            for (var row = 0; row < values.GetLength(0); row++)
            {
                for (var col = 0; col < values.GetLength(1); col++)
                {
                    if (values[row, col] > 0)
                    {
                        sum += values[row, col];
                        count++;
                    }
                }
            }

            return count > 0 ? sum / count : 0;
        }


        /// <summary>
        /// Product IDs are one-based positions in the distinct product name list, matching the PDT
        /// IDs written by CreateTaskDataPackage; IndexOf returns the first matching entry.
        /// </summary>
        private static string GetProductId(string productName, List<string> uniqueProducts)
        {
            var index = uniqueProducts.IndexOf(productName);
            return $"PDT{index + 1}";
        }

        /// <summary>
        /// Returns false on the first rule broken, without saying which one. Every farm needs a
        /// non-blank name and at least one field. Every field needs a non-blank name, nonzero cell
        /// counts, positive cell sizes and at least one product.
        /// </summary>
        public static bool ValidateArgs(CNH_Args args)
        {
            if (args == null)
                return false;

            if (string.IsNullOrWhiteSpace(args.CropType) ||
                string.IsNullOrWhiteSpace(args.CustomerName) ||
                string.IsNullOrWhiteSpace(args.ProductGroup) ||
                string.IsNullOrWhiteSpace(args.Worker))
                return false;

            // An empty farm list is rejected, so an accepted export always has at least one farm,
            // one field and one product.
            if (args.Farms == null || args.Farms.Count == 0)
                return false;

            foreach (var farm in args.Farms)
            {
                if (string.IsNullOrWhiteSpace(farm.FarmName))
                    return false;

                if (farm.Fields == null || farm.Fields.Count == 0)
                    return false;

                foreach (var field in farm.Fields)
                {
                    if (string.IsNullOrWhiteSpace(field.FieldName))
                        return false;

                    if (field.CellsNorthCount == 0 || field.CellsEastCount == 0)
                        return false;

                    if (field.CellSizeNorth <= 0 || field.CellSizeEast <= 0)
                        return false;

                    if (field.Products == null || field.Products.Count == 0)
                        return false;

                    foreach (var product in field.Products)
                    {
                        if (string.IsNullOrWhiteSpace(product.ProductName))
                            return false;

                        // Each product grid must be exactly [CellsNorthCount, CellsEastCount],
                        // because the zone grid writer and the resampler index product values by
                        // these counts.
                        if (product.ProductValues == null ||
                            product.ProductValues.GetLength(0) != field.CellsNorthCount ||
                            product.ProductValues.GetLength(1) != field.CellsEastCount)
                            return false;
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Holds all inputs for one export. UseAGCOResolution takes precedence over
    /// EnableGridResampling. Custom resampling uses TargetGridWidth as the east cell count and
    /// TargetGridHeight as the north cell count, and applies only when both are set. The four
    /// strings must be non-blank to pass ValidateArgs.
    /// </summary>
    public class CNH_Args
    {
        public bool EnableGridResampling { get; set; }
        public uint? TargetGridWidth { get; set; }
        public uint? TargetGridHeight { get; set; }
        public bool UseAGCOResolution { get; set; }
        public string CropType { get; set; } = "";
        public string CustomerName { get; set; } = "";
        public List<CNH_Farm> Farms { get; set; } = new List<CNH_Farm>();
        public string ProductGroup { get; set; } = "";
        public string Worker { get; set; } = "";
    }

    /// <summary>
    /// A farm's position in Farms sets its FRM file index and ID, and its fields are exported in
    /// list order.
    /// </summary>
    public class CNH_Farm
    {
        public string FarmName { get; set; } = "";
        public List<CNH_Field> Fields { get; set; } = new List<CNH_Field>();
    }

    /// <summary>
    /// Coordinates are the UTM northing and easting, in metres, of the grid's minimum corner, read
    /// with UTMZone and IsNorthernHemisphere; cell sizes are metres per cell. Product grids are
    /// indexed [north row, east column].
    /// </summary>
    public class CNH_Field
    {
        public double MinimumNorthCoordinate { get; set; }
        public double MinimumEastCoordinate { get; set; }
        public uint CellsNorthCount { get; set; }
        public uint CellsEastCount { get; set; }
        public float CellSizeNorth { get; set; }
        public float CellSizeEast { get; set; }
        public int UTMZone { get; set; }
        public bool IsNorthernHemisphere { get; set; }
        public string FieldName { get; set; } = "";
        public List<CNH_Product> Products { get; set; } = new List<CNH_Product>();
    }

    /// <summary>
    /// ProductValues is required, so every object initializer must set it; ValidateArgs also checks
    /// its shape against the owning field. Positive cells count as applied area both in rate
    /// averaging and in the zone grid.
    /// </summary>
    public class CNH_Product
    {
        public required float[,] ProductValues { get; set; }
        public string ProductName { get; set; } = "";
    }
}
