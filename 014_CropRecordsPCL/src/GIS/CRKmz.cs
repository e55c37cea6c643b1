/*
 * Loads a KML document, either loose or inside a KMZ zip archive, into lists of filled polygons,
 * line strings and image overlays, and collects per-zone SWAT statistics and zone or sample labels
 * on the side. Each constructor resets the lists and then parses the XML in one pass.
 * ProcessElement walks Document and Folder elements in document order and dispatches each child.
 * Style and StyleMap elements fill two lookup tables that later Placemarks read, so a style only
 * applies to placemarks that come after it. The file-path loaders catch and log errors into
 * LoadKMZDiagnostics and leave Loaded false. The stream constructor lets errors propagate.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.TD;
using Microsoft.ML.Data;
using Newtonsoft.Json;
using OneOf.Types;
using SkiaSharp;
using System;
using CropRecordsPCL.GIS.KMZ;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Xml.Linq;
using System.Xml.XPath;

namespace CropRecordsPCL.GIS;

public class CRKmz
{
	/// <summary>
	/// Path of the KML or KMZ being read. Ground and screen overlays in a loose KML resolve their
	/// image hrefs against this file's directory.
	/// </summary>
	private string _path;

	public List<ICRGIS_Overlay> Overlays { get; set; }

	public List<CRMultiPolygon> MultiPolygons { get; set; }

	public List<CRLineString> LineStrings { get; set; }

	public bool Loaded { get; private set; }

	/// <summary>
	/// Styles keyed as "#" plus the Style id, matching the form of a placemark's styleUrl. Only
	/// styles that have a PolyStyle, IconStyle or LineStyle are stored, and a repeated id makes
	/// Dictionary.Add throw.
	/// </summary>
	readonly Dictionary<string, DynamicXML> _styles = new Dictionary<string, DynamicXML>();
	/// <summary>
	/// StyleMap pairs keyed as "#" plus the map id, "_" and the pair key, so id "field" with key
	/// "normal" gives "#field_normal".
	/// </summary>
	readonly Dictionary<string, DynamicXML> _styleMaps = new Dictionary<string, DynamicXML>();

	/// <summary>
	/// One entry per ZoneStatistics record found in any ground overlay's ExtendedData, tagged with
	/// that overlay's file name.
	/// </summary>
	private List<ZoneStatistics> _groundOverlaySwatStatistics = new List<ZoneStatistics>();

	/// <summary>
	/// Slot zone-1 holds a "Zone N" label; slot 255 minus a fill color's blue byte holds a "Sample"
	/// label. Slots with no matching placemark stay null.
	/// </summary>
	public string[]? Names { get; } = new string[255];

	public string[]? Descriptions { get; } = new string[255];

	public List<ZoneStatistics> GroundOverlaySWATStatistics
	{
		get { return _groundOverlaySwatStatistics; }
		set { _groundOverlaySwatStatistics = value; }
	}
	/// <summary>
	/// Load problems are appended here rather than thrown, so check it when Loaded is false or
	/// overlays are missing.
	/// </summary>
	public List<string> LoadKMZDiagnostics = new List<string>();




	public CRKmz(string path)
	{
		
		InitializeFile(path);
	}

	private void InitializeFile(string path)
	{
		Initialize();
		// Only a ".kml" extension, in any case, selects the plain XML reader; every other
		// extension is opened as a zip archive.
		if (Path.GetExtension(path).ToLowerInvariant() == ".kml")
			LoadKMLFile(path);
		else
			LoadKMZFile(path);
	}

	private void Initialize()
	{
		Overlays = new List<ICRGIS_Overlay>();
		MultiPolygons = new List<CRMultiPolygon>();
		LineStrings = new List<CRLineString>();
	}

	/// <summary>
	/// The bytes are written to a temp file so the path-based loader can be reused.
	/// Path.GetRandomFileName gives a random extension, so this normally goes through the KMZ
	/// branch. All image bytes are copied into memory during parsing, before the temp folder is
	/// disposed.
	/// </summary>
	public CRKmz(byte[] fileBytes)
	{
        using (var temp = new DisposableTempFilesFolder())
        {
            string tempFilePath = Path.Combine(temp.FolderPath, Path.GetRandomFileName());
            File.WriteAllBytes(tempFilePath, fileBytes);
			InitializeFile(tempFilePath);
        }
	}

	/// <summary>
	/// Unlike the path constructors, parse and zip errors thrown here reach the caller, and an
	/// extension that is neither KML nor KMZ throws ArgumentException.
	/// </summary>
	public CRKmz(Stream stream, string fileName)
	{
		Initialize();
		var extension = TDExtensionHelper.GetFileType(fileName);
		if (TDExtensionHelper.IsKml(extension))
		{
			LoadKmlStream(stream);
			return;
		}
		if (TDExtensionHelper.IsKmz(extension))
		{
			LoadKmzStream(stream);
			return;
		}
		throw new ArgumentException("Invalid file type for creating a CRKmz");
	}

	private void LoadKmzStream(Stream stream)
	{
		var archive = new ZipArchive(stream, ZipArchiveMode.Read);
		string kmlEntryName = GetKmlEntryFromKmzArchive(archive);
		// An empty name means the archive holds no .kml entry, so nothing is parsed and Loaded
		// stays false.
		if (kmlEntryName != "")
		{
			ParseKmlFromArchive(archive, kmlEntryName);
			Loaded = true;
		}
	}
	private void LoadKMZFile(string path)
	{
		try
		{
			// Set before the existence check so later relative lookups have a base even if tiling
			// replaces it below.
			_path = path; // Store the original path for relative resource loading
			if (!File.Exists(path))
			{
				LoadKMZDiagnostics.Add("CRKmz LoadKMZFile File Does not exist " + path);
				return;
			}

            // Prepare working path (original for fallback)
            string workingPath = path;

            // On iOS, tile the original KMZ once to a <name>_tiled.kmz next to it and use that.
            if (OperatingSystem.IsIOS())
            {
                try
                {
                    // When the tiler reports output, the loader expects a sibling file named with
                    // a "_tiled" suffix before the extension. For example, "farm.kmz" maps to
                    // "farm_tiled.kmz".
                    bool outputExists = KmzTiler.TileKmzIfNeeded(path); // Default tile size 1019x1019
                    if (outputExists)
                    {
                        string tiledPath = Path.Combine(Path.GetDirectoryName(path) ?? string.Empty,
                                                       Path.GetFileNameWithoutExtension(path) + "_tiled" + Path.GetExtension(path));
                        if (File.Exists(tiledPath))
                        {
                            workingPath = tiledPath;
                            // _path follows the tiled file so any relative resource lookups
                            // resolve beside the archive actually opened.
                            _path = tiledPath;
                            LoadKMZDiagnostics.Add("Using tiled KMZ: " + Path.GetFileName(tiledPath));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If tiling fails, fall back to original KMZ
                    Console.WriteLine($"KMZ tiling failed: {ex}");
                    // Tiling failure is not fatal; workingPath still points at the original KMZ.
                    LoadKMZDiagnostics.Add("CRKmz LoadKMZFile TileKmzIfNeeded failed: " + ex.Message);
                }
            }

            // Load from the tiled path (or original)
            var archive = ZipFile.OpenRead(workingPath);
            // The archive stays open until ParseKmlFromArchive returns, because overlay images are
            // read from it during parsing.
            string kmlEntryName = GetKmlEntryFromKmzArchive(archive);
			if (kmlEntryName != "")
			{
				ParseKmlFromArchive(archive, kmlEntryName);
				archive.Dispose(); // Dispose archive after parsing is complete
				Loaded = true;
			}
			else
			{
				archive.Dispose();
				LoadKMZDiagnostics.Add("CRKmz LoadKMZFile kmlEntryName==\"\"");
            }
		}
		catch (Exception ex)
		{
			Console.WriteLine($"CRKmz LoadKMZFile Failed: {ex}");
			LoadKMZDiagnostics.Add($"CRKmz LoadKMZFile LoadKMZFile Failed: {ex}");
		}
	}

	/// <summary>
	/// An entry whose file name is exactly "doc.kml", in any folder, wins. Otherwise the first
	/// entry ending in ".kml" in archive order is used, and "" is returned when there is none.
	/// </summary>
	private string GetKmlEntryFromKmzArchive(ZipArchive archive)
	{
		var entries = archive.Entries.ToList();
		var docEntry = entries.FirstOrDefault(t => t.Name == "doc.kml");
		if (docEntry != null)
			return docEntry.FullName;
		var kmlEntries = entries.Where(t => t.Name.ToLower().EndsWith(".kml", true, System.Globalization.CultureInfo.InvariantCulture))
									.ToList();
		return kmlEntries.Count > 0 ? kmlEntries[0].FullName : "";
	}

	private void ParseKmlFromArchive(ZipArchive archive, string entryName)
	{
		using (Stream kmlFile = archive.GetEntry(entryName).Open())
		{
			var doc = XDocument.Load(kmlFile);
			var namespaceAttribute = doc.Root.Attributes().Where(t => t.Name == "xmlns").ToList();
			// The root's default xmlns value is reused for every element lookup below. Without it,
			// names like Document would not match namespaced KML, and with no attribute the empty
			// namespace is used.
			string ns = namespaceAttribute.Count > 0 ? namespaceAttribute[0].Value : "";
			var documentElement = doc.Root.Element(XName.Get("Document", ns));
			// The container is the first Document child, else the first Folder child, else the kml
			// root itself. Siblings after that first container are not visited.
			if (documentElement == null) documentElement = doc.Root.Element(XName.Get("Folder", ns));
			if (documentElement == null && doc.Root.Name.LocalName == "kml")
				documentElement = doc.Root;
			if (documentElement != null)
				ProcessElement(documentElement, ns, archive);
		}
	}

	private void LoadKMLFile(string path)
	{
		try
		{
			_path = path; // Store the original path for relative resource loading
			if (File.Exists(path))
			{
				using (Stream kmlFile = File.OpenRead(path))
				{
					ParseKmlStream(kmlFile);
				}
				Loaded = true;
			}
			else LoadKMZDiagnostics.Add("CRKmz LoadKMLFile File Does not exist " + path);
		}
		catch (Exception ex)
		{
			Console.WriteLine("CRKmz LoadKMLFile Failed: " + ex);
			LoadKMZDiagnostics.Add($"CRKmz LoadKMLFile Failed: {ex}");
		}
	}

	private void LoadKmlStream(Stream stream)
	{
		ParseKmlStream(stream);
		Loaded = true;
	}

	private void ParseKmlStream(Stream stream)
	{
		// Rewinds a stream that was already partly read, so XDocument.Load starts at the first
		// byte; a non-seekable stream at a non-zero position would throw here.
		if (stream.Position != 0)
			stream.Seek(0, SeekOrigin.Begin);
		var doc = XDocument.Load(stream);
		var namespaceAttribute = doc.Root.Attributes().Where(t => t.Name == "xmlns").ToList();
		string ns = namespaceAttribute.Count > 0 ? namespaceAttribute[0].Value : "";
		var documentElement = doc.Root.Element(XName.Get("Document", ns));
		if (documentElement == null) documentElement = doc.Root.Element(XName.Get("Folder", ns));
		if (documentElement == null && doc.Root.Name.LocalName == "kml")
			documentElement = doc.Root;
		if (documentElement != null)
			ProcessElement(documentElement, ns, null);
	}

	/// <summary>
	/// Recursion goes only through Document and Folder elements, so placemarks or overlays nested
	/// under any other element are skipped. The order of children matters because styles must be
	/// registered before placemarks look them up.
	/// </summary>
	private void ProcessElement(XElement element, string ns, ZipArchive archive)
	{
		switch (element.Name.LocalName)
		{
			case "Document":
			case "Folder":
				foreach (XElement child in element.Elements())
					ProcessElement(child, ns, archive);
				break;
            case "Placemark":
                    ProcessPlacemark(element);
					break;
            case "GroundOverlay":
                    ProcessGroundOverlay(element, ns, archive);
					break;
            case "ScreenOverlay":
                    ProcessScreenOverlay(element, ns, archive);
					break;
            case "Style":
	            ProcessStyle(element, _styles);
					break;
            case "StyleMap":
                    ProcessStyleMap(element);
	            break;
		}
	}

    private void ProcessStyleMap(XElement element)
    {
        try
        {
	        // The parent wrapper supplies the map's id attribute for each pair key.
	        var parent = new DynamicXML(element) as dynamic;
	        var pairs = element.Elements().ToList();
	        foreach (var pair in pairs)
	        {
		        if (pair.Name.LocalName == "Pair")
		        {
			        var dynamicElement = new DynamicXML(pair) as dynamic;
			        var styleUrl = (DynamicXML)dynamicElement.StyleUrl;
			        // A second pair with the same key under the same id makes Add throw. That
			        // error is logged and rethrown to the loader.
			        _styleMaps.Add("#" + parent.id + "_" + dynamicElement.key, styleUrl);
		        }
	        }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    public static void ProcessStyle(XElement element, Dictionary<string, DynamicXML> styles)
    {
	    var xmlElement = new DynamicXML(element);
	    dynamic dynamicElement = xmlElement;
	    // Styles with none of the three sub-styles are ignored, so a placemark referencing them
	    // keeps its default colors.
	    if (dynamicElement.PolyStyle != null || dynamicElement.IconStyle != null || dynamicElement.LineStyle != null)
        {
	        styles.Add("#" + dynamicElement.id, xmlElement);
        }

    }

	private void ProcessPlacemark(XElement element)
	{
		// Defaults used when the placemark has no styleUrl or the lookup fails: green fill, red
		// stroke and zero line width.
		SKColor polygonColor = SKColors.Green;
		SKColor lineColor = SKColors.Red;
		double lineWidth = 0;
		string name = string.Empty;
		string description = string.Empty;


        // Children are handled in order, so name, description and styleUrl only affect geometry
        // elements that follow them inside the placemark.
        foreach (XElement child in element.Elements())
		{
			switch (child.Name.LocalName)
			{
				case "name":
					name = child.Value;
					break;
				case "description":
					description = child.Value;
					break;
				case "styleUrl":
					try
					{
						string styleName = child.Value;
						if (_styles.ContainsKey(styleName))
							GetStyleElements(_styles[styleName], out polygonColor, out lineColor, out lineWidth);
						else
						{
							// Fallback for a styleUrl that names a StyleMap. For "#field" the key
							// "#field_normal" must exist both as a map pair and as a Style id
							// before its colors are used.
							string altStyleName = styleName + "_normal";
							if (_styleMaps.ContainsKey(altStyleName) && _styles.ContainsKey(altStyleName))
								GetStyleElements(_styles[altStyleName], out polygonColor, out lineColor, out lineWidth);
						}
					}
					catch (Exception e)
					{
						// A malformed style is logged and the placemark keeps whatever colors were
						// set before the failure.
						Console.WriteLine(e);
					}

					break;
				case "MultiGeometry":
					ProcessMultiGeometry(child, name, description, polygonColor, lineColor);
					break;
				case "Polygon":
					var multiPolygon = ProcessPolygon(child, name, description, polygonColor, lineColor);
					MultiPolygons.Add(multiPolygon);
					break;
				case "LineString":
					var lineString = ProcessLineString(child, name, description, lineColor, lineWidth);
					// Line strings with no parsable coordinates are dropped, while polygons are
					// always added even when empty.
					if (lineString.Points.Count > 0)
						LineStrings.Add(lineString);
					break;
			}
		}
	}

	public static void GetStyleElements(DynamicXML style, out SKColor polygonColor, out SKColor lineColor, out double lineWidth)
	{
		// KML colors are AABBGGRR while SKColor.Parse reads AARRGGBB, so red and blue are swapped
		// after parsing. For example, "ff0000ff" parses as blue 255, then becomes red 255.
		polygonColor = SKColors.Green;
		dynamic styleElement = style;
		if (styleElement.PolyStyle != null)
		{
			polygonColor = SKColor.Parse(styleElement.PolyStyle.color);
			// Fill alpha is forced to 255, so any transparency in the KML PolyStyle color is
			// dropped.
			polygonColor = new SKColor(polygonColor.Blue, polygonColor.Green, polygonColor.Red, 255); // KML format is AABBGGRR, SkiaSharp uses AARRGGBB
		}

		lineColor = SKColor.Parse(styleElement.LineStyle.color);
		lineColor = new SKColor(lineColor.Blue, lineColor.Green, lineColor.Red, lineColor.Alpha);
		// A missing or unparsable width leaves lineWidth at 0.
		double.TryParse((string)styleElement.LineStyle?.width ?? "", out lineWidth); // Line width in pixels
	}

    	private void ProcessMultiGeometry(XElement element, string name, string description, SKColor normalColor, SKColor normalLineColor)
	{
		// Only Polygon children are collected; other geometries inside a MultiGeometry are
		// ignored. Each polygon becomes its own CRMultiPolygon sharing the placemark's name and
		// colors.
		foreach (XElement child in element.Elements())
		{
			if (child.Name.LocalName == "Polygon")
			{
				var multiPolygon = ProcessPolygon(child, name, description, normalColor, normalLineColor);
				MultiPolygons.Add(multiPolygon);
            }
		}
	}

    private CRMultiPolygon ProcessPolygon(XElement element, string name, string description, SKColor normalColor, SKColor normalLineColor)
	{
		var polygons = new List<CRPolygon>();
		// Outer rings are collected in a first pass and inner rings in a second, so the list
		// always starts with outer boundaries however the KML orders them.
		foreach (XElement child in element.Elements())
		{
			if (child.Name.LocalName == "outerBoundaryIs")
				ProcessBoundaryIs(child, polygons);
		}

		foreach (XElement child in element.Elements())
		{
			if (child.Name.LocalName == "innerBoundaryIs")
				ProcessBoundaryIs(child, polygons);
		}

		var result = new CRMultiPolygon(polygons);
		result.FillColor = normalColor;
		result.StrokeColor = normalLineColor;
		result.Name = name;
		result.Description = description;
		// Runs for every polygon, so a later placemark with the same zone or blue value overwrites
		// the earlier label.
		AddZoneDescription(normalColor, name, description);
		return result;

	}

	private void AddZoneDescription(SKColor? fillColor, string name, string description)
	{
		if (fillColor != null)
		{
			// A zone label is kept only when the name is exactly "Zone N" for the zone derived
			// from the fill color. For example, zone 3 requires name "Zone 3" and writes slot 2.
			int zone = fillColor.Value.GetSWATZoneFromColor();
			if (zone > 0 && !string.IsNullOrWhiteSpace(name))
			{
				if (name == $"Zone {zone}" && !string.IsNullOrWhiteSpace(description))
				{
					Names[zone-1] = name;
					Descriptions[zone-1] = description;
					return;
				}
			}

		}
		if (fillColor != null)
		{
			// Sample labels are indexed by the blue byte counted down from 255. For example, blue
			// 255 writes slot 0 and blue 1 writes slot 254. Blue 0 is excluded because 255 would
			// fall outside the 255-slot arrays.
			if (fillColor.Value.Blue != 0 && 
			    !string.IsNullOrWhiteSpace(name) &&
			    name.StartsWith("Sample") &&
			    !string.IsNullOrWhiteSpace(description))
			{
				Names[255-fillColor.Value.Blue] = name;
				Descriptions[255-fillColor.Value.Blue] = description;
			}
		}
    }

	private void ProcessBoundaryIs(XElement element, List<CRPolygon> polygons)
	{
		foreach (XElement child in element.Elements())
		{
			if (child.Name.LocalName == "LinearRing")
			{
				foreach (XElement grandChild in child.Elements())
				{
					if (grandChild.Name.LocalName.ToLower() == "coordinates")
					{
						// Split() with no arguments splits on any whitespace, so newlines and tabs
						// between tuples work, but the resulting empty strings must be skipped
						// later.
						string[] coordinates = grandChild.Value.Split();
						polygons.Add(CreatePolygonFromCoordinates(coordinates));
					}
				}
			}

        }
    }

	private CRPolygon CreatePolygonFromCoordinates(string[] coordinates)
	{
		var result = new CRPolygon();
		foreach (var coordinate in coordinates)
		{
			if (!string.IsNullOrWhiteSpace(coordinate))
			{
				var coord = coordinate.Split(',');
				// Each tuple is "lon,lat[,alt]", and only the first two values are kept, so
				// "-93.5,42.1,0" gives (-93.5, 42.1). A non-numeric value makes double.Parse
				// throw.
				var locationCoordinate = new SRVectorD2(
					double.Parse(coord[0], System.Globalization.CultureInfo.InvariantCulture),
					double.Parse(coord[1], System.Globalization.CultureInfo.InvariantCulture));
				result.Points.Add(locationCoordinate);
			}
		}
		return result;
    }

	private void ProcessGroundOverlay(XElement element, string ns, ZipArchive? archive)
	{
		try
		{
			// Get and validate href
			var hrefElement = element.Element(XName.Get("Icon", ns))?.Element(XName.Get("href", ns));
			string href = hrefElement?.Value?.Trim();

			if (string.IsNullOrWhiteSpace(href))
				return; // missing image reference

			// Percent-escapes are decoded first, so "files/my%20map.png" is tried as "files/my
			// map.png" and then, if not found, as written.
			string normalized = Uri.UnescapeDataString(href);

			// Try to load image bytes from content
			(byte[] bytes, DateTimeOffset lastWriteTime) imageTuple = (null, DateTimeOffset.MinValue);

			try
			{
				if (archive != null)
				{
					imageTuple = GetFileDetails(archive, normalized);
					if (imageTuple.bytes == null)
						imageTuple = GetFileDetails(archive, href);
				}
				else
				{
					// For a loose KML the image path is relative to the KML file's own folder.
					string baseDir = Path.GetDirectoryName(_path);
					if (string.IsNullOrEmpty(baseDir))
					{
						LoadKMZDiagnostics.Add("ProcessGroundOverlay: Cannot determine base directory");
						return;
					}

					string filePath = Path.Combine(baseDir, normalized);
					if (!File.Exists(filePath))
						filePath = Path.Combine(baseDir, href);

					if (File.Exists(filePath))
					{
						byte[] bytes = File.ReadAllBytes(filePath);
						DateTime lastWriteTime = File.GetLastWriteTime(filePath);
						imageTuple = (bytes, (DateTimeOffset)lastWriteTime);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine($"Error loading overlay image: {ex}");
				LoadKMZDiagnostics.Add("Error loading overlay image: " + ex.Message);
				return;
			}

			// Validate image data
			if (imageTuple.bytes == null || imageTuple.bytes.Length == 0)
			{
				LoadKMZDiagnostics.Add("ProcessGroundOverlay: No image bytes for " + normalized);
				return;
			}
            
			// Additional validation: test if it's actually a valid image
			if (OperatingSystem.IsIOS())
			{
				// On iOS, quickly validate the image can be decoded
				try
				{
					using var testStream = new System.IO.MemoryStream(imageTuple.bytes);
					using var testBitmap = SkiaSharp.SKBitmap.Decode(testStream);
					if (testBitmap == null || testBitmap.Width == 0 || testBitmap.Height == 0)
					{
						LoadKMZDiagnostics.Add("ProcessGroundOverlay: Invalid image data for " + normalized);
						return;
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine($"Failed to decode image on iOS: {ex}");
					LoadKMZDiagnostics.Add("Failed to decode image: " + ex.Message);
					return;
				}
			}

			// Get and validate LatLonBox
			var boxElement = element.Element(XName.Get("LatLonBox", ns));
			if (boxElement == null)
			{
				LoadKMZDiagnostics.Add("ProcessGroundOverlay: No LatLonBox for " + normalized);
				return;
			}

			// Bounds are parsed with the invariant culture so a decimal point works regardless of
			// device locale; a missing element passes null and fails the parse.
			bool northOk = double.TryParse(
				boxElement.Element(XName.Get("north", ns))?.Value,
				System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture,
				out double north);
			bool southOk = double.TryParse(
				boxElement.Element(XName.Get("south", ns))?.Value,
				System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture,
				out double south);
			bool eastOk = double.TryParse(
				boxElement.Element(XName.Get("east", ns))?.Value,
				System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture,
				out double east);
			bool westOk = double.TryParse(
				boxElement.Element(XName.Get("west", ns))?.Value,
				System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture,
				out double west);

			// Validate bounds format
			if (!(northOk && southOk && eastOk && westOk))
			{
				LoadKMZDiagnostics.Add("ProcessGroundOverlay: Invalid bounds for " + normalized);
				return;
			}

			// Clamp to valid geographic ranges
			north = Math.Max(-90.0, Math.Min(90.0, north));
			south = Math.Max(-90.0, Math.Min(90.0, south));
			east = Math.Max(-180.0, Math.Min(180.0, east));
			west = Math.Max(-180.0, Math.Min(180.0, west));

			// Ensure valid bounds
			if (double.IsNaN(north) || double.IsNaN(south) || double.IsNaN(east) || double.IsNaN(west))
			{
				LoadKMZDiagnostics.Add("ProcessGroundOverlay: NaN bounds for " + normalized);
				return;
			}

			// Strict order is required. For example, north 42.2, south 42.1, east -93.4, west
			// -93.5 passes, but a box with east below west, such as one crossing the 180th
			// meridian, is rejected.
			if (north <= south || east <= west)
			{
				LoadKMZDiagnostics.Add("ProcessGroundOverlay: Invalid bound order for " + normalized);
				return;
			}
            
            var overlay = new CRGIS_GroundOverlay
			{
				Overlay = imageTuple.bytes,
				OverlayFileName = Path.GetFileName(normalized),
				LastWriteTime = imageTuple.lastWriteTime.UtcDateTime,
				Latitude_North = north,
				Latitude_South = south,
				Longitude_East = east,
				Longitude_West = west
			};
            // Statistics are parsed before the overlay is added. If they throw, the outer catch
            // logs the error and the overlay itself is not added.
            LoadGroundOverlayStatistics(element, ns, overlay.OverlayFileName);
			Overlays.Add(overlay);
		}
		catch (Exception ex)
		{
			Console.WriteLine($"Error in ProcessGroundOverlay: {ex}");
			LoadKMZDiagnostics.Add("ProcessGroundOverlay error: " + ex.Message);
		}
	}

    private void LoadGroundOverlayStatistics(XElement element, string ns, string? overlayFileName = null)
    {
	    var extendedDataElement = element.Element(XName.Get("ExtendedData", ns));
	    if (extendedDataElement == null)
	    {
			return;
	    }
	    // ExtendedData is turned into JSON and then into an ExpandoObject, so child elements
	    // become dynamic properties whose values are strings.
	    var jsonText = JsonConvert.SerializeXNode(XDocument.Parse(extendedDataElement.ToString()));
	    dynamic dynamicXml = JsonConvert.DeserializeObject<ExpandoObject>(jsonText);
	    if (!Dynamic.HasProperty(dynamicXml.ExtendedData, "SWATStatistics"))
	    {
		    return;
	    }
	    var zoneStatisticsList = dynamicXml.ExtendedData.SWATStatistics.ZoneStatistics;
	    // Newtonsoft turns a single repeated element into an object rather than an array, so one
	    // ZoneStatistics record is wrapped in a list to make the loop uniform.
	    if (zoneStatisticsList is ExpandoObject)
		    zoneStatisticsList = new List<object> { zoneStatisticsList };
	    foreach (var zoneStatistics in zoneStatisticsList)
	    {
		    var zoneStat = new ZoneStatistics()
		    {
				ImageCount = int.Parse(zoneStatistics.ImageCount, System.Globalization.CultureInfo.InvariantCulture),
				Zone = int.Parse(zoneStatistics.Zone, System.Globalization.CultureInfo.InvariantCulture),
				Average = double.Parse(zoneStatistics.Average, System.Globalization.CultureInfo.InvariantCulture),
				StandardDeviation  =double.Parse(zoneStatistics.StandardDeviation, System.Globalization.CultureInfo.InvariantCulture),
				OverlayFileName = overlayFileName
		    };
			GroundOverlaySWATStatistics.Add(zoneStat);
	    }
    }

        private void ProcessScreenOverlay(XElement element, string ns, ZipArchive? archive)
	{
		var overlay = new CRGIS_ScreenOverlay();
		// There are no null checks on Icon or href here, and the overlay is still added when no
		// image was found, leaving Overlay null and LastWriteTime unset.
		string relativePath = element.Element(XName.Get("Icon", ns)).Element(XName.Get("href", ns)).Value.Trim();
		(byte[], DateTimeOffset) overlayTuple = (null, DateTimeOffset.MinValue);

		if (archive != null)
		{
			overlayTuple = GetFileDetails(archive, relativePath);

		}
		else
		{
			// Same base-directory rule as ground overlays, but the href is used only as written,
			// without percent-decoding.
			string filePath = Path.Combine(Path.GetDirectoryName(_path), relativePath);
			if (File.Exists(filePath))
			{
				byte[] bytes = File.ReadAllBytes(filePath);
				DateTime lastWriteTime = File.GetLastWriteTime(filePath);
				overlayTuple = (bytes, lastWriteTime);
			}
		}
		overlay.Overlay = overlayTuple.Item1;
		overlay.OverlayFileName = Path.GetFileName(relativePath);
		Overlays.Add(overlay);
	}

	private CRLineString ProcessLineString(XElement element, string name, string description, SKColor lineColor, double? lineWidth)
	{
		var points = new List<SRVectorD2>();
		foreach (XElement child in element.Elements())
		{
			if (child.Name.LocalName == "coordinates")
				ProcessCoordinates(child, points);
		}
		// lineWidth arrives as a plain double from the placemark, so Value is always present;
		// width is in pixels as read from LineStyle.
		return new CRLineString(points) { StrokeWidth = (float)lineWidth.Value, StrokeColor = lineColor, Name = name, Description = description };
	}

	private void ProcessCoordinates(XElement element, List<SRVectorD2> points)
	{
		string coordinates = element.Value;
		// A null separator array splits on whitespace, and RemoveEmptyEntries drops the gaps left
		// by runs of spaces or newlines.
		var coordPairs = coordinates.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		foreach (var coordPair in coordPairs)
		{
			var coord = coordPair.Split(',');
			if (coord.Length >= 2)
			{
				double x = 0;
				double y = 0;
				// The first tuple value is parsed into y and the second into x. SRVectorD2(y, x)
				// then restores the file order, so "-93.5,42.1" yields (-93.5, 42.1), matching the
				// polygon parser.
				bool xOk = double.TryParse(coord[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
				bool yOk = double.TryParse(coord[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x);
				// Tuples that fail to parse are skipped silently instead of throwing, unlike the
				// polygon path.
				if (xOk && yOk)
				{
					var point = new SRVectorD2(y, x);
					points.Add(point);
				}
			}
		}
	}

	/// <summary>
	/// Resolves an overlay href to a zip entry and returns its bytes and timestamp, or (null,
	/// MinValue) when nothing matches.
	/// </summary>
	private (byte[], DateTimeOffset) GetFileDetails(ZipArchive archive, string RelativePath)
	{
		byte[] overlay = null;
		// Normalize input path (KML may use forward slashes, ZIP always uses forward slashes)
		string Normalize(string s)
		{
			if (string.IsNullOrEmpty(s)) return string.Empty;
			s = s.Replace('\\', '/');
			// Decoding failures keep the undecoded text.
			try { s = Uri.UnescapeDataString(s); } catch { /* ignore */ }
			// Remove any leading ./ or /
			while (s.StartsWith("./")) s = s.Substring(2);
			if (s.StartsWith("/")) s = s.Substring(1);
			return s;
		}

		var candidates = new List<string>();
		void AddCandidate(string s)
		{
			if (string.IsNullOrEmpty(s)) return;
			var n = Normalize(s);
			if (string.IsNullOrEmpty(n)) return;
			candidates.Add(n);
			candidates.Add(n.ToLowerInvariant());
		}
		AddCandidate(RelativePath);
		AddCandidate(RelativePath.Replace('\\', '/'));
		try { AddCandidate(Uri.UnescapeDataString(RelativePath)); } catch { }

		// Find entry matching any candidate
		ZipArchiveEntry? entry = null;
		foreach (var cand in candidates)
		{
			// Matching ignores case and backslashes in stored names, and the first candidate that
			// matches any entry wins.
			entry = archive.Entries.FirstOrDefault(e => string.Equals(e.FullName.Replace('\\','/'), cand, StringComparison.OrdinalIgnoreCase));
			if (entry != null) break;
		}

		// As a last resort, match by file name only (some KMZ writers might store in different dirs or enforce lower-case)
		if (entry == null)
		{
			// The last resort matches on file name alone, so the first entry with that name in any
			// folder is returned.
			string fileName = Path.GetFileName(Normalize(RelativePath));
			if (!string.IsNullOrEmpty(fileName))
				entry = archive.Entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e.FullName), fileName, StringComparison.OrdinalIgnoreCase));
		}

		if (entry == null)
			return (null, DateTimeOffset.MinValue);

		using (var stream = entry.Open())
		using (var memstream = new MemoryStream())
		{
			stream.CopyTo(memstream);
			overlay = memstream.ToArray();
		}

		// The timestamp comes from the zip entry, not from the file system.
		return (overlay, entry.LastWriteTime);
	}
}
