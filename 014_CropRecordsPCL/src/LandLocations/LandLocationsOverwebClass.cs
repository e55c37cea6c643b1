/*
 * Builds HTTP GET query strings for land-location lookups against the fixed serverToUse base
 * address, and turns each JSON reply into one of the nested result classes with Newtonsoft.Json.
 * Point lookups take a latitude and longitude and return the country, state, township, or the
 * field shape as WKT or WKB. Other calls search by a legal land description, or list locations and
 * shapes inside a rectangle. Every call is synchronous and goes through HttpGet, which reads the
 * whole response body as one string. Each result class carries a Success flag and an ErrorMessage
 * beside its payload.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.LandLocations
{
	/// <summary>
	/// Gets data from http query links through our web server to LandLocations API
	/// Intended to ONLY be used for debugging.
	/// </summary>
	public class LandLocationsViaWeb
	{
		//Use these published links for testing connection. Yes, they're 'literals'
		public static readonly string serverToUse = "https://test7.landserver.example";

		/// <summary>
		/// ServicePointManager.DefaultConnectionLimit applies to the whole process, so calling this
		/// raises the limit for every later WebClient request, not only for this class's requests.
		/// </summary>
		public void Version()
		{
			var pointOneAssembly = Assembly.GetExecutingAssembly();

			var fileVersionInfo = FileVersionInfo.GetVersionInfo(pointOneAssembly.Location);
			ServicePointManager.DefaultConnectionLimit = 100;  //For internal server connections to web use.. "Don't throttle me, BRO!"
		}



		private static void Main(string[] args)
		{
			Console.WriteLine("Getting LandLocationsViaWeb Data...");
		}


		/// <summary>
		/// Blocks until the whole body is read. A failed request throws from OpenRead, for example
		/// a WebException, to the caller, and every lookup method below passes that exception on
		/// unchanged.
		/// </summary>
		public string HttpGet(string URI)
		{
			WebClient webClient = new WebClient();

			Stream stream = webClient.OpenRead(URI);
			StreamReader reader = new StreamReader(stream);
			string responseString = reader.ReadToEnd();
			stream.Close();
			reader.Close();
			webClient.Dispose();

			return responseString;
		}

		public JSONLandLocationsCountry WhatCountryAmIIn(double latitude, double longitude)
		{

			// Coordinates are formatted with the invariant culture, so the decimal separator is
			// always a point. The query keys differ in case
			// between endpoints ("Lat" here, "lat" for State), so keep each as written.
			string apiName = "/api1/Country?Lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&Lon=" + longitude.ToString(CultureInfo.InvariantCulture);
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLandLocationsCountry>(HttpGet(httpAddress));
		}

		public JSONLandLocationsState WhatStateAmIIn(double latitude, double longitude)
		{

			string apiName = "/api1/State?lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&lon=" + longitude.ToString(CultureInfo.InvariantCulture);
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLandLocationsState>(HttpGet(httpAddress));
		}

		public JSONLandLocationsTownship WhatTownshipAmIIn(double latitude, double longitude)
		{

			// The township endpoint sits under an AtPoint path but takes the same Lat and Lon
			// pair; for example, 52.1 and -106.6 give ?Lat=52.1&Lon=-106.6.
			string apiName = "/api1/Township/AtPoint?Lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&Lon=" + longitude.ToString(CultureInfo.InvariantCulture);
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLandLocationsTownship>(HttpGet(httpAddress));
		}


		/// <summary>
		/// The WKT and WKB variants differ only in their path and result type; both return the
		/// shape as a string.
		/// </summary>
		public JSONLandLocationsFieldWKT WhatWKTFieldAmIIn(double latitude, double longitude)
		{
			string apiName = "/api1/LandLocationsFields/GetFieldsWKT?Lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&Lon=" + longitude.ToString(CultureInfo.InvariantCulture);
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLandLocationsFieldWKT>(HttpGet(httpAddress));
		}

		public JSONLandLocationsFieldWKB WhatWKBFieldAmIIn(double latitude, double longitude)
		{
			string apiName = "/api1/LandLocationsFields/GetFieldsWKB?Lat=" + latitude.ToString(CultureInfo.InvariantCulture) + "&Lon=" + longitude.ToString(CultureInfo.InvariantCulture);
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLandLocationsFieldWKB>(HttpGet(httpAddress));
		}


		public JSONFieldDetailsFromLandLocationString GetFieldDetailsFromLandLocationString(string Country, string LandLocationString, int MaxRows)
		{
			// Only LandLocationString is URL-encoded, so a value such as "NE 1" becomes "NE+1";
			// Country is appended exactly as given.
			string apiName = "/api1/GetFieldDetailsFromLandLocationString?Country=" + Country + "&LandLocationString=" + WebUtility.UrlEncode(LandLocationString) + "&MaxRows=" + MaxRows.ToString();
			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONFieldDetailsFromLandLocationString>(HttpGet(httpAddress));
		}

		public JSONLegalLandLocationsAndShapes LegalLandLocationsAndShapes(double bottomLeftlatitude, double bottomLeftlongitude, double topRightlatitude, double topRightlongitude)
		{
			// The rectangle is given by its bottom-left and top-right corners, mapped to
			// minlat/minlon and maxlat/maxlon. The row limit is fixed at 100 here, unlike the
			// string search, which takes MaxRows from the caller.
			string apiName = "/api1/LandLocations/GetLandLocationsAndShapesInRectangle?" +
				"minlat=" + bottomLeftlatitude.ToString(CultureInfo.InvariantCulture) +
				"&minlon=" + bottomLeftlongitude.ToString(CultureInfo.InvariantCulture) +
				"&maxlat=" + topRightlatitude.ToString(CultureInfo.InvariantCulture) +
				"&maxlon=" + topRightlongitude.ToString(CultureInfo.InvariantCulture) +
				"&MaxRows=100";

			string httpAddress = serverToUse + apiName;

			return JsonConvert.DeserializeObject<JSONLegalLandLocationsAndShapes>(HttpGet(httpAddress));
		}

		/// <summary>
		/// Each result class pairs a Success flag and an ErrorMessage with one payload property,
		/// whose name must match the JSON key for Newtonsoft to fill it; by default the match
		/// ignores case.
		/// </summary>
		public class JSONLandLocationsCountry
		{
			public bool Success { get; set; }
			public string LandLocationsCountry { get; set; }
			public string ErrorMessage { get; set; } = null;
		}

		public class JSONLandLocationsState
		{
			public bool Success { get; set; }
			public string LandLocationsState { get; set; }
			public string ErrorMessage { get; set; } = null;
		}

		public class JSONLandLocationsTownship
		{
			public bool Success { get; set; }
			public string Township { get; set; }
			public string ErrorMessage { get; set; } = null;
		}


		public class JSONLandLocationsFieldWKT
		{
			public bool Success { get; set; }
			public string LandLocationsFieldWKT { get; set; }
			public string ErrorMessage { get; set; } = null;
		}

		public class JSONLandLocationsFieldWKB
		{
			public bool Success { get; set; }
			public string LandLocationsFieldWKB { get; set; }
			public string ErrorMessage { get; set; } = null;
		}

		public class JSONFieldDetailsFromLandLocationString
		{
			public bool Success { get; set; }
			public List<JSONFieldDetailsFromLandLocationStringField> results { get; set; }
			public string ErrorMessage { get; set; } = null;

			/// <summary>
			/// These defaults let a reply that omits results still yield an empty list instead of
			/// null; an explicit JSON null for results would still overwrite the list.
			/// </summary>
			public JSONFieldDetailsFromLandLocationString()
			{
				Success = false;
				results = new List<JSONFieldDetailsFromLandLocationStringField>();
				ErrorMessage = null;
			}
		}

		public class JSONFieldDetailsFromLandLocationStringField
		{
			public string? Country { get; set; }
			public string? State { get; set; }
			public string? LegalDescription { get; set; }
			public string? Centerpoint_Latitude { get; set; }
			public string? Centerpoint_Longitude { get; set; }
			public string? Shape { get; set; }
		}


		public class JSONLegalLandLocationsAndShapes
		{
			public bool Success { get; set; }
			public List<JSONLandLocationAndShape>? results { get; set; }
			public string? ErrorMessage { get; set; } = null;

			public JSONLegalLandLocationsAndShapes()
			{
				Success = false;
				results = new List<JSONLandLocationAndShape>();
				ErrorMessage = null;
			}
		}

		public class JSONLandLocationAndShape
		{
			public string PropertyID { get; set; }
			public string Shape { get; set; }
		}

	}


	/// <summary>
	/// Shaped like GeoJSON polygon coordinates: a list of rings, each ring a list of positions, and
	/// each position a list of numbers; type holds the geometry type as a string.
	/// </summary>
	public class pdalInfoBoundaryCoordinates
	{
		public string type { get; set; }
		public List<List<List<double>>> coordinates { get; set; }
	}
}
