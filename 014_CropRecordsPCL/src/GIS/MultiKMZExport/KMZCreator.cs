using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.ElnoRex;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using CropRecordsPCL.Helper;
using NLog;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
#nullable enable

	[SRDISingleton]
	public class KMZCreator
	{
		/// <summary>
		/// Supplies the daily temporary directory under which SaveKMZ makes its per-call working
		/// folder.
		/// </summary>
		readonly Models.ITempDirectoryPaths cbd;

		public KMZCreator(Models.ITempDirectoryPaths tempDirectoryPaths)
		{
			this.cbd = tempDirectoryPaths;
		}

		/// <summary>
		/// Runs the pipeline for one loaded grid. The grid's point fabric must already hold its UTM
		/// zone, because the pixel mapping calls its UTM conversions. The order of steps is: the
		/// extent, then the legend type, then any custom colour map, then pixel colouring with the
		/// legend's GridColorRange, and the legend bitmap last so that it reads the final
		/// ColorGroups.
		/// </summary>
		public static void CreateKmz(GrdFile grdFile,
									 string destinationPath,
									 bool overwrite,
									 string alternateFileName,
									 GridLegendSettings gridLegendSettings,
									 string mapSupplementaryText,
									 string forceColorLegend,
									 string legendTitle,
									 bool isUTMCorrect,
									 int theWrongUTMThatThisGridIsCalculatedIn,
									 List<ZoneStatistics>? swatStatistics)
		{
			var kml = CreateNewKmlFileWithDimensionsFromGrid(grdFile);
			var numcolors = GrdFile.howManyDiscreteColors(grdFile.ColorGroups);
			var IsThisATopographyModellerConcavePlanarConvexGrid = grdFile.IsThisATopographyModellerConcavePlanarConvexGrid();

			var legendType = LegendType_Factory.CreateLegendType(new CreateLegendTypeArgs
			{
				RasterFileSet = grdFile,
				LegendSettings = gridLegendSettings,
				MapSupplementaryText = mapSupplementaryText,
				FileName = grdFile.FileName,
				BaseFilename = grdFile.baseFilename,
				AlternateFileName = alternateFileName,
				ForceColorLegend = forceColorLegend,
				LegendTitle = legendTitle,
				Numcolors = numcolors,
				IsThisATopographyModellerConcavePlanarConvexGrid = IsThisATopographyModellerConcavePlanarConvexGrid
			});

			// Pixels are coloured after any custom colour map replaces ColorGroups, so the image
			// and the legend style share the same colours.
			if (gridLegendSettings.ColorMapMode == GridColorMapMode.UseCustomLimits)
			{
				grdFile.ColorGroups = GridColTabColorMap_ToListOfSKColorsConverter.ToListOfSKColors(GridColTabColorMap_Factory.GetGridColTabColorMap(gridLegendSettings.ColorMap));
			}

			// Fills kml.KmlSkImageData with one colour per pixel before CreateGroundOverlay asks
			// kml for its bitmap.
			LoadKMLImageData(grdFile, isUTMCorrect, theWrongUTMThatThisGridIsCalculatedIn, kml, legendType.GridColorRange);
			// This name is used for the document, the interface and the ground overlay's image
			// href, while alternateFileName is the name CreateKMZ passes to Save.
			var groundOverlayName = grdFile.DestinationFileName;
			var groundOverlay = CreateGroundOverlay(kml);

			var legendStyle = new LegendStyle()
			{
				ColorGroups = grdFile.ColorGroups,
				TextColor = SKColors.WhiteSmoke
			};
			var legend = LegendCreator.CreateLegendUsingSkiaSharp(legendType, grdFile, legendStyle);

			CreateKMZ(groundOverlay, legend, destinationPath, overwrite, alternateFileName, groundOverlayName, kml, swatStatistics);
		}

		/// <summary>
		/// Assembles the KML document around finished bitmaps and writes it through
		/// KMZInterface.Save. fileName and groundOverlayName each go through the KML file-name
		/// cleaner separately, the first for Save and the second for the overlay href, so the two
		/// results can differ.
		/// </summary>
		public static void CreateKMZ(SKBitmap groundOverlay, SKBitmap legend, string destinationPath, bool overwrite, string fileName, string groundOverlayName, KMLFile kml, List<ZoneStatistics>? swatStatistics)
		{
			var interfece = CreateKMZInterface(groundOverlayName, kml);
			var legendOverlay = CreateScreenOverlayForLegend();
			var copyrightOverlay = CreateScreenOverlayForCopyright();
			var clean = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(fileName);

			interfece.kmldoc.Document.ScreenOverlay = [
				legendOverlay,
				copyrightOverlay
			];

			AddGroundOverlayWithStatistics(groundOverlayName, interfece, kml, swatStatistics);
			interfece.kmldoc.Document.Placemark = GetKmlDocumentPlacemark(kml);
			interfece.PAM = SetupPam(kml);
			interfece.DestinationPath = destinationPath;
			interfece.Image = groundOverlay;
			interfece.SkiaSharpLegend = legend;
			interfece.SkiaSharpCopyrightLegend = CopyrightLegendCreator.CreateCopyrightLegendUsingSkiaSharp(SKColors.WhiteSmoke, 2024);

			interfece.Save(overwrite, clean);
		}

		private static SKBitmap CreateGroundOverlay(KMLFile kml)
		{
			// The bitmap has one pixel per grid node, using the counts set in
			// CreateNewKmlFileWithDimensionsFromGrid.
			return kml.CreateSKBitmap(kml.XpixelsCount, kml.YpixelsCount);
		}

		/// <summary>
		/// With null statistics, ExtendedData stays null and nothing extra is written. An empty
		/// list still creates the ExtendedData element.
		/// </summary>
		private static void AddGroundOverlayWithStatistics(string newFilename, KMZInterface kmzInterface, KMLFile kml, List<ZoneStatistics>? swatStatistics)
		{
			var acceptableFileName = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(newFilename);

			kmzInterface.kmldoc.Document.GroundOverlay = CreateKmlGroundOverlay(acceptableFileName, kml);

			if (swatStatistics != null)
			{
				var swatStatisticsXMLExtendedData = new kmlDocumentGroundOverlayExtendedData
				{
					SWATStatistics = swatStatistics
				};
				kmzInterface.kmldoc.Document.GroundOverlay.ExtendedData = swatStatisticsXMLExtendedData;
			}
		}

		/// <summary>
		/// The extent is the bounding box of the four grid corners, since a UTM-aligned grid is
		/// generally turned against lines of latitude and longitude. Example: corner longitudes
		/// -96.03, -95.98, -96.02 and -95.97 give West -96.03 and East -95.97. The pixel counts
		/// copy Nx and Ny.
		/// </summary>
		private static KMLFile CreateNewKmlFileWithDimensionsFromGrid(GrdFile grd)
		{
			// Grid statistics are refreshed before the corners are read.
			grd.update_grd_statistics();

			var coordinatesList = new List<CRLatLon> { grd.pointfabric.UpperLeftPoint, grd.pointfabric.UpperRightPoint, grd.pointfabric.LowerLeftPoint, grd.pointfabric.LowerRightPoint };

			return new KMLFile
			{
				East = coordinatesList.Max(p => p.Lon),
				North = coordinatesList.Max(p => p.Lat),
				West = coordinatesList.Min(p => p.Lon),
				South = coordinatesList.Min(p => p.Lat),
				XpixelsCount = grd.Nx,
				YpixelsCount = grd.Ny
			};
		}

		/// <summary>
		/// Each cast to decimal throws OverflowException if an edge is NaN or infinite. The href
		/// uses the KML-cleaned name, so the image in the archive has to carry that same cleaned
		/// name for the overlay to show.
		/// </summary>
		private static kmlDocumentGroundOverlay CreateKmlGroundOverlay(string acceptableFileName, KMLFile kml)
		{
			return new kmlDocumentGroundOverlay
			{
				name = "Image",
				Icon = new kmlDocumentGroundOverlayIcon
				{
					href = $"files\\{acceptableFileName}.png"
				},
				LatLonBox = new kmlDocumentGroundOverlayLatLonBox
				{
					north = (decimal)kml.North,
					south = (decimal)kml.South,
					east = (decimal)kml.East,
					west = (decimal)kml.West
				}
			};
		}

		/// <summary>
		/// Outlines the extent as a closed ring in KML's longitude,latitude order: northwest,
		/// northeast, southeast, southwest, then northwest again. That is five points for four
		/// sides. Setting tessellate to 1 lets the line follow the terrain.
		/// </summary>
		private static kmlDocumentPlacemark GetKmlDocumentPlacemark(KMLFile kml)
		{
			return new kmlDocumentPlacemark
			{
				LineString = new kmlDocumentPlacemarkLineString
				{
					tessellate = 1,
					coordinates =
					$"{kml.West},{kml.North}\n" +
					$"{kml.East},{kml.North}\n" +
					$"{kml.East},{kml.South}\n" +
					$"{kml.West},{kml.South}\n" +
					$"{kml.West},{kml.North}\n"
				}
			};
		}

		/// <summary>
		/// Builds the georeference stored alongside the image: a WGS 84 geographic coordinate
		/// system and a six-value GeoTransform. The six values are the origin longitude (West),
		/// CalculatedXres, zero, the origin latitude (North), zero, and the negated CalculatedZres.
		/// The negative last value makes row indices grow southward from the north edge.
		/// </summary>
		static PAMDataset SetupPam(KMLFile kml)
		{
			var pam = new PAMDataset
			{
				SRS = "GEOGCS[\"WGS 84\", DATUM[\"WGS_1984\", SPHEROID[\"WGS 84\", 6378137, 298.257223563, AUTHORITY[\"EPSG\", \"7030\"]], AUTHORITY[\"EPSG\", \"6326\"]], PRIMEM[\"Greenwich\", 0], UNIT[\"degree\", 0.0174532925199433], AUTHORITY[\"EPSG\", \"4326\"]]",
				GeoTransform = kml.West.ToString("0.0000000000000000e0") + "," +
							kml.CalculatedXres.ToString("0.0000000000000000e0") + ", " +
							0.ToString("0.0000000000000000e0") + ", " +
							kml.North.ToString("0.0000000000000000e0") + ", " +
							0.ToString("0.0000000000000000e0") + "," +
							(-1 * kml.CalculatedZres).ToString("0.0000000000000000e0"),
				Metadata = new PAMDatasetMetadata[2]
			};

			pam.Metadata[0] = GetImageStuctureMetaData();
			pam.Metadata[1] = GetAreaOrPointMetaData();

			return pam;
		}

		/// <summary>
		/// AREA_OR_POINT set to Area states that each value covers a pixel's area rather than
		/// marking a single point.
		/// </summary>
		static PAMDatasetMetadata GetAreaOrPointMetaData()
		{
			var pamAreaOrPoint = new PAMDatasetMetadataMDI()
			{
				key = "AREA_OR_POINT",
				Value = "Area"
			};

			return new PAMDatasetMetadata()
			{
				MDI = pamAreaOrPoint
			};
		}

		/// <summary>
		/// INTERLEAVE set to PIXEL in the IMAGE_STRUCTURE domain records that colour channels are
		/// stored together for each pixel.
		/// </summary>
		static PAMDatasetMetadata GetImageStuctureMetaData()
		{
			var pamInterleave = new PAMDatasetMetadataMDI()
			{
				key = "INTERLEAVE",
				Value = "PIXEL"
			};

			return new PAMDatasetMetadata()
			{
				domain = "IMAGE_STRUCTURE",
				MDI = pamInterleave
			};
		}

		/// <summary>
		/// Colours every pixel of the box from the grid node at the column and row returned for
		/// that pixel's latitude and longitude. Index n runs from 0 to TotalPixels - 1, and the
		/// colour for index n is appended as the next entry. The list order therefore follows the
		/// pixel order that kml defines in Get_Point_LatLong.
		/// </summary>
		private static void LoadKMLImageData(GrdFile grd, bool isUTMCorrect, int theWrongUTMThatThisGridIsCalculatedIn, KMLFile kml, GridColorRange gridColorRange)
		{
			for (int n = 0; n < kml.TotalPixels; n++)
			{
				var (sourceX, sourceY) = GetSourceXandY(grd, isUTMCorrect, theWrongUTMThatThisGridIsCalculatedIn, kml, n);

				float gridPointValue;
				if (sourceX < 0 || sourceY < 0 || sourceX >= grd.Nx || sourceY >= grd.Ny)
				{
					// If the `kml` extent is greater than the `grd` extent, `GetGridPoint` better not try to get unknowable `pointfabric` - it might produce some pretty awkward pixels!
					gridPointValue = Utils.NullValueFloat();
				}
				else
				{
					gridPointValue = grd.pointfabric.GetGridPoint(sourceX, sourceY);
				}

				// Out-of-range pixels still get a colour, taken from the null value, so exactly
				// TotalPixels entries are added.
				kml.KmlSkImageData.Add(grd.GetSkColor(gridPointValue, gridColorRange));
			}
		}


		/// <summary>
		/// Converts pixel n to latitude and longitude, then to UTM, then to a grid column and row.
		/// When isUTMCorrect is true, the conversion uses the zone already loaded in the point
		/// fabric. Otherwise it uses the zone number theWrongUTMThatThisGridIsCalculatedIn. SaveKMZ
		/// passes !isUtmZoneOverride and its utmZone here.
		/// </summary>
		private static (int sourceX, int sourceY) GetSourceXandY(GrdFile grd, bool isUTMCorrect, int theWrongUTMThatThisGridIsCalculatedIn, KMLFile kml, int n)
		{
			int sourceX;
			int sourceY;
			var latLon = kml.Get_Point_LatLong(n);

			if (isUTMCorrect)
			{
				var utmCoordinate = grd.pointfabric.GetUTMfromWGS(latLon.Lon, latLon.Lat);
				sourceX = grd.pointfabric.Get_Column_from_UTM(utmCoordinate.Lon);
				sourceY = grd.pointfabric.Get_Row_from_UTM(utmCoordinate.Lat);
			}
			else
			{
				(double easting, double northing) = grd.pointfabric.GetUTMfromWGS(latLon.Lon, latLon.Lat, theWrongUTMThatThisGridIsCalculatedIn);
				sourceX = grd.pointfabric.Get_Column_from_UTM(northing);
				sourceY = grd.pointfabric.Get_Row_from_UTM(easting);
			}

			return (sourceX, sourceY);
		}

		private static kmlDocumentScreenOverlay CreateScreenOverlayForCopyright()
		{
			return new kmlDocumentScreenOverlay
			{
				name = "Copyright",
				Icon = new kmlDocumentScreenOverlayIcon
				{
					href = "files\\Copyright.png"
				},
				overlayXY = new kmlDocumentScreenOverlayOverlayXY
				{
					x = 0.5,
					y = 1,
					xunits = "fraction",
					yunits = "fraction"
				},
				screenXY = new kmlDocumentScreenOverlayScreenXY
				{
					x = 0.5,
					y = 1,
					xunits = "fraction",
					yunits = "fraction"
				},
				rotation = "0",
				sizeXY = new kmlDocumentScreenOverlaySizeXY
				{
					x = 0,
					y = 0,
					xunits = "pixels",
					yunits = "pixels"
				}
			};
		}

		/// <summary>
		/// Pins the legend's top-left corner to the screen's top-left corner (x 0, y 1 as
		/// fractions), at native size.
		/// </summary>
		private static kmlDocumentScreenOverlay CreateScreenOverlayForLegend()
		{
			return new kmlDocumentScreenOverlay
			{
				name = "Legend",
				Icon = new kmlDocumentScreenOverlayIcon
				{
					href = "files\\Legend.png"
				},
				overlayXY = new kmlDocumentScreenOverlayOverlayXY
				{
					x = 0,
					y = 1,
					xunits = "fraction",
					yunits = "fraction"
				},
				screenXY = new kmlDocumentScreenOverlayScreenXY
				{
					x = 0,
					y = 1,
					xunits = "fraction",
					yunits = "fraction"
				},
				rotation = "0",
				sizeXY = new kmlDocumentScreenOverlaySizeXY
				{
					x = 0,
					y = 0,
					xunits = "pixels",
					yunits = "pixels"
				}
			};
		}

		/// <summary>
		/// The Region repeats the ground overlay's box. minLodPixels = 64 makes the Region, and so
		/// the document's contents, active only once the box's on-screen size reaches 64 pixels.
		/// </summary>
		private static KMZInterface CreateKMZInterface(string newFilename, KMLFile kml)
		{
			return new KMZInterface
			{
				filename = newFilename,
				kmldoc = new kml
				{
					Document = new kmlDocument
					{
						name = newFilename,
						Region = new kmlDocumentRegion
						{
							LatLonAltBox = new kmlDocumentRegionLatLonAltBox
							{
								north = (decimal)kml.North,
								south = (decimal)kml.South,
								east = (decimal)kml.East,
								west = (decimal)kml.West
							},
							Lod = new kmlDocumentRegionLod
							{
								minLodPixels = 64
							}
						}
					}
				}
			};
		}

		/// <summary>
		/// Returns true only when the point fabric was created and the KMZ was moved to
		/// destinationKMZPath. Any exception is logged and gives false, and a failed
		/// CreatePointFabric also gives false without an exception. The destination path goes
		/// through the KML file-name cleaner first, so the written file may not carry exactly the
		/// name passed in.
		/// </summary>
		public bool SaveKMZ(string sourceGridPath, string destinationKMZPath, int utmZone, bool isNorth, bool isUtmZoneOverride, GridLegendSettings gridLegendSettings, string mapSupplementaryText, string forceColorLegend, string legendTitle, List<ZoneStatistics>? zoneStatistics = null)
		{
			Logger logger = LogManager.GetCurrentClassLogger();
			var result = false;
			try
			{
				var path = Path.GetDirectoryName(sourceGridPath);
				var fileName = Path.GetFileName(sourceGridPath);
				var cleanFileName = Path.GetFileNameWithoutExtension(sourceGridPath);
				cleanFileName = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(cleanFileName);

				destinationKMZPath = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(destinationKMZPath);

				var destinationKMZpath = Path.GetDirectoryName(destinationKMZPath);
				var destinationKMZFileName = Path.GetFileName(destinationKMZPath);
				// Each call works in its own GUID-named folder under the daily temp directory.
				// Separate exports therefore don't share files, and CreateKmz can run with
				// overwrite false.
				var newFile = Path.Combine(cbd.TempDirectoryDaily.ToString(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(newFile);
				var kmzFile = Path.Combine(newFile, destinationKMZFileName);
				var grdFile = new GrdFile(path, fileName, destinationKMZFileName);
				if (grdFile.CreatePointFabric())
				{
					// The UTM zone is loaded before CreateKmz, whose pixel mapping converts
					// through the point fabric. isUtmZoneOverride is inverted to become
					// CreateKmz's isUTMCorrect.
					grdFile.pointfabric.LoadUTM(utmZone, isNorth);
					CreateKmz(grdFile, newFile, false, cleanFileName, gridLegendSettings, mapSupplementaryText, forceColorLegend, legendTitle, !isUtmZoneOverride, utmZone, zoneStatistics);
					FilePaths_Helper.MakeFoldersIfTheyDontExist(destinationKMZpath);
					FilePaths_Helper.MakeFoldersIfTheyDontExist(destinationKMZPath);
					// Because overwrite is true, an existing file at the destination is replaced.
					File.Move(kmzFile, destinationKMZPath, true);
					result = true;
				}

				// This cleanup runs whether or not a KMZ was produced. A failed delete is only
				// logged and leaves the result unchanged.
				try
				{
					Directory.Delete(newFile, true);
				}
				catch
				{
					logger.Warn("Unable to delete temp file at " + newFile);
				}

				logger.Trace(Hostname.Is() + ": Save KMZ to : " + destinationKMZFileName);
			}
			catch (Exception ex)
			{
				logger.Error($"Error7623233223 in SaveKMZ {ex}");
			}
			return result;
		}
	}
}
