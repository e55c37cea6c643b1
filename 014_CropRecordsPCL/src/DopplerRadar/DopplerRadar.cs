/*
 * Reads a radar GIF from disk and checks the colour of each non-black pixel against a fixed
 * legend, where each colour is paired with a numeric value. Two lists kept on the instance hold
 * the data: LoadUSANTPColorTypes fills colorTypes and loadRadarProperties fills dopperRadars.
 * GetPrecipitationAmount searches the first list and FindRadarStation the second, so each loader
 * must run before its lookup. Load drives the whole sequence: an HTTP fetch through HttpGet, both
 * loaders, one station lookup, then a pixel-by-pixel scan. Neither list is ever cleared, so
 * calling Load or a loader again appends another copy of every entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using SkiaSharp;

namespace CropRecordsPCL.DopplerRadar
{
    /// <summary>
    /// Holds both lookup tables as instance state. All the public methods read or append to the
    /// same two lists. A fresh instance starts with both lists empty, and in that state every
    /// lookup throws.
    /// </summary>
    public class DopplerRadar
    {
        /// <summary>
        /// Legend table that GetPrecipitationAmount scans in insertion order. Only
        /// LoadUSANTPColorTypes adds to it. The readonly modifier fixes the list reference, not its
        /// contents, so Add still works and entries pile up across repeated calls.
        /// </summary>
        private readonly List<dopperColorType> colorTypes = new();
        /// <summary>
        /// Station table that FindRadarStation searches in insertion order. When two IDs end with
        /// the requested text, the one added earlier wins. Only loadRadarProperties adds to it.
        /// </summary>
        private readonly List<dopperRadarStationProperties> dopperRadars = new();

        /// <summary>
        /// Runs a fixed sequence: network fetch, legend load, station load, station lookup, image
        /// decode, then a scan of every pixel. Several steps can end it early. HttpGet and
        /// FindRadarStation throw on failure, and a null decoded image makes Load return quietly.
        /// The first pixel whose colour has no exact legend match throws out of the scan. Load
        /// returns nothing. Its visible outcome is that it either finishes or reports, by
        /// exception, the first step or pixel that failed.
        /// </summary>
        public void Load()
        {
            // The address is a local literal passed straight to HttpGet. The request goes out on
            // every Load call, so Load needs network access even though the image it scans is read
            // from a local file.
            var url = "https://radar.weather.gov/ridge/RadarImg/N0R/MBX_N0R_0.gif";  // for testing
            // Runs before anything else, so a request failure ends Load before either table is
            // filled and before the local file is opened. WebClient throws on an unreachable host
            // or an error status.
            HttpGet(url);
            // The image that Load scans is decoded from this absolute Windows path, with its
            // backslashes escaped in the literal. It is not decoded from the text HttpGet returned
            // on the line above.
            var grrPath = "C:\\CropRecords\\Code\\DalbeZo\\CropRecordsCoreNUnitTests\\DopplerRadar\\TestObject\\GRR_NTP_0.gif";
            // Must come before the scan below. With an empty colorTypes, GetPrecipitationAmount
            // throws on the very first non-black pixel.
            LoadUSANTPColorTypes();
            // Must come before FindRadarStation on the next line. Without it the station list is
            // empty and the lookup throws for any code.
            loadRadarProperties();
            // Traced: "GRR" is compared against each ID in list order, and the first match is
            // "KGRR", the Grand Rapids entry. If no ID ended with the code, Load would stop here
            // with an exception before touching the image.
            FindRadarStation("GRR");
            // FromEncodedData reads the named file and decodes its whole contents into an image,
            // which is checked for null on the next line before any use.
            var encodedImage = SkiaSharp.SKImage.FromEncodedData(grrPath);
            // A null image ends Load silently. By this point both tables are loaded and the
            // station check has passed, but no pixel has been examined.
            if (encodedImage == null)
                return;
            // Converting to an SKBitmap gives pixel access through GetPixel, which the nested
            // loops below need.
            var image = SKBitmap.FromImage(encodedImage);
            // The outer loop runs over columns and the inner over rows, so pixels are visited
            // column by column, top to bottom. This order decides which unmatched pixel raises the
            // exception. An image with width or height 0 skips the scan entirely.
            for (var x = 0; x < image.Width; x++)
            {
                // y runs from 0 to Height - 1. For example, a 600 by 550 image makes 330,000
                // GetPixel calls, and each non-black pixel adds a legend search of up to sixteen
                // comparisons.
                for (var y = 0; y < image.Height; y++)
                {
                    // GetPixel returns an SKColor whose Red, Green and Blue are bytes from 0 to
                    // 255. GetPrecipitationAmount compares them against the int fields of each
                    // legend entry.
                    var sc = image.GetPixel(x, y);
                    // Every pixel except pure black gets looked up, including the legend entries
                    // whose blue is 0. Alpha is not tested, so a transparent pixel with nonzero
                    // colour channels is still looked up.
                    if (sc.Red != 0 || sc.Green != 0 || sc.Blue != 0)
                    {
                        // A colour with an exact legend match returns its value; for example, (22,
                        // 29, 244) gives 0.60. The first colour without a match throws, and
                        // because nothing here catches the exception, it leaves Load with the rest
                        // of the image unscanned.
                        GetPrecipitationAmount(sc);
                    }
                }
            }
        }

        /// <summary>
        /// Downloads the resource at URI and returns its body as one string, decompressing it first
        /// when the server reports gzip or deflate. The request headers ask for compression. The
        /// Content-Encoding response header then decides which wrapper, if any, goes around the
        /// response stream before the stream is read as text.
        /// </summary>
        public string HttpGet(string URI)
        {
            // A collection initializer sets the User-Agent, Accept-Encoding and Accept headers.
            // Asking for gzip or deflate means the body may arrive compressed, which is why the
            // lines below inspect Content-Encoding and wrap the stream to undo the compression.
            var req = new WebClient { Headers = { { "user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)" }, { "Accept-Encoding", "gzip,deflate" }, { "Accept", "*/*" } } };
            // OpenRead sends the request and returns the response stream. It throws a WebException
            // for failures such as an unreachable host or an error status code, so nothing after
            // it runs in that case. ResponseHeaders holds the server's headers only after this
            // call.
            var resp = req.OpenRead(URI);
            // A missing header, or a null ResponseHeaders, becomes an empty string, which matches
            // neither test below, so the raw stream is read as it is. Lowercasing makes both tests
            // case-insensitive: "GZIP" becomes "gzip" and matches.
            var contentEncoding = (req.ResponseHeaders?["Content-Encoding"] ?? "").ToLowerInvariant();
            // The tests use Contains rather than equality, and gzip is checked first, so a header
            // such as "gzip, deflate" picks GZipStream. Each wrapper replaces resp, so the later
            // resp.Close closes the wrapper. By default, closing the wrapper also closes the
            // network stream inside it.
            if (contentEncoding.Contains("gzip"))
                resp = new GZipStream(resp, CompressionMode.Decompress);
            else if (contentEncoding.Contains("deflate"))
                resp = new DeflateStream(resp, CompressionMode.Decompress);
            // StreamReader turns the bytes into text using its default encoding, UTF-8, with
            // byte-order-mark detection switched on.
            var sr = new StreamReader(resp);
            // Reads until the end of the stream, so the whole body, after any decompression, is
            // held in memory as one string.
            var results = sr.ReadToEnd();
            // Closing resp and then sr closes the same underlying stream twice. Repeated Close
            // calls on a stream are allowed, so this order raises no error.
            resp.Close();
            sr.Close();
            // Disposes the WebClient after both closes. The string in results is already complete
            // at this point, so disposal does not change what is returned.
            req.Dispose();
            // An empty body gives an empty string, not null, because ReadToEnd returns an empty
            // string at end of stream.
            return results;
        }

        /// <summary>
        /// Looks up a pixel colour in the legend and returns the value paired with it. The
        /// comparison is exact on red, green and blue, ignores alpha, and stops at the first match
        /// in list order. The colours added by one LoadUSANTPColorTypes call are all different, so
        /// list order does not change the result. For example, (151, 247, 0) matches the fifth
        /// entry and returns 1.00, while (151, 247, 1) matches nothing and throws.
        /// </summary>
        public double GetPrecipitationAmount(SKColor sc)
        {
            // A linear scan over the list. Each byte channel from SKColor is widened to int for
            // the comparison, so a legend field outside 0 to 255 could never match.
            foreach (var dct in colorTypes)
                if (sc.Red == dct.R && sc.Green == dct.G && sc.Blue == dct.B)
                    return dct.value;
            // Reached when colorTypes is empty because the legend was never loaded, or when no
            // entry matches. Pure black (0, 0, 0) has no entry; Load never passes it, but any
            // other absent colour lands here.
            throw new Exception("Color in GIF does not have a corresponding color in legend");
        }

        /// <summary>
        /// Appends sixteen colour-to-value pairs to colorTypes, each an RGB triple plus the number
        /// GetPrecipitationAmount returns for it. Apart from the first entry, the values rise from
        /// 0.10 to 15.00 in the order added. Nothing is removed first, so each call adds another
        /// copy of all sixteen. Lookups still give the same answers afterwards, because the first
        /// copy always matches first.
        /// </summary>
        public void LoadUSANTPColorTypes()
        {
            // A pixel of exactly (100, 100, 100) returns double.MaxValue rather than a value in
            // the 0.10 to 15.00 range of the other entries. Adding MaxValue to itself already
            // gives positive infinity, so any sum built from these returns can overflow to
            // infinity.
            var dct0 = new dopperColorType { R = 100, G = 100, B = 100, value = double.MaxValue };
            // Each entry is added right after it is built. The local names run dct0, then dct2
            // through dct16, so a name's suffix is not the list index: dct5 sits at index 4.
            colorTypes.Add(dct0);

            // R is matched against SKColor.Red, G against Green and B against Blue. This entry
            // answers (4, 233, 231) with 0.10.
            var dct2 = new dopperColorType { R = 4, G = 233, B = 231, value = 0.10 };
            colorTypes.Add(dct2);

            var dct3 = new dopperColorType { R = 1, G = 159, B = 244, value = 0.30 };
            colorTypes.Add(dct3);

            var dct4 = new dopperColorType { R = 22, G = 29, B = 244, value = 0.60 };
            colorTypes.Add(dct4);

            // From this entry the values step by 0.50 up to 3.00, then by larger steps.
            // GetPrecipitationAmount never interpolates between entries, so a colour that differs
            // from every entry throws instead of yielding an in-between value.
            var dct5 = new dopperColorType { R = 151, G = 247, B = 0, value = 1.00 };
            colorTypes.Add(dct5);

            var dct6 = new dopperColorType { R = 117, G = 192, B = 0, value = 1.50 };
            colorTypes.Add(dct6);

            var dct7 = new dopperColorType { R = 83, G = 138, B = 0, value = 2.00 };
            colorTypes.Add(dct7);

            var dct8 = new dopperColorType { R = 250, G = 247, B = 7, value = 2.50 };
            colorTypes.Add(dct8);

            var dct9 = new dopperColorType { R = 216, G = 189, B = 5, value = 3.00 };
            colorTypes.Add(dct9);

            var dct10 = new dopperColorType { R = 224, G = 146, B = 7, value = 4.00 };
            colorTypes.Add(dct10);

            var dct11 = new dopperColorType { R = 213, G = 58, B = 8, value = 5.00 };
            colorTypes.Add(dct11);

            var dct12 = new dopperColorType { R = 178, G = 47, B = 6, value = 6.00 };
            colorTypes.Add(dct12);

            var dct13 = new dopperColorType { R = 157, G = 41, B = 4, value = 8.00 };
            colorTypes.Add(dct13);

            // The values jump from 8.00 here to 10.00. Every value the lookup can return is one of
            // these sixteen literals.
            var dct14 = new dopperColorType { R = 210, G = 66, B = 253, value = 10.00 };
            colorTypes.Add(dct14);

            var dct15 = new dopperColorType { R = 136, G = 91, B = 189, value = 12.00 };
            colorTypes.Add(dct15);

            // The last entry: (253, 253, 253) returns 15.00, the largest finite value in the
            // table. (255, 255, 255) has no entry, so a fully white pixel throws.
            var dct16 = new dopperColorType { R = 253, G = 253, B = 253, value = 15.00 };
            colorTypes.Add(dct16);
        }

        /// <summary>
        /// Appends one dopperRadarStationProperties per station to dopperRadars, setting ID,
        /// cityState, elevationInFeet, towerHeightInMeters, latitude and longitude. The first group
        /// is sorted by cityState, and the entries whose IDs start with C follow it.
        /// FindRadarStation returns the first suffix match, so this order decides which entry wins
        /// when several IDs share a suffix. A second call appends a full duplicate set, and lookups
        /// still return the earlier copy.
        /// </summary>
        public void loadRadarProperties()
        {
            // Fields not named in the object initializer keep the defaults from the class, so
            // pixelSpacingLatitude and pixelSpacingLongitude stay 0 in this entry and in every
            // entry below.
            var dsp = new dopperRadarStationProperties
            {
                ID = "KABR",
                cityState = "Aberdeen, SD",
                elevationInFeet = 1302,
                towerHeightInMeters = 20,
                latitude = 45.455823,
                longitude = -98.413269
            };
            // Add stores the reference held in dsp. Reassigning dsp afterwards does not change
            // this entry, because the next block assigns a newly built object.
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KENX",
                cityState = "Albany, NY",
                elevationInFeet = 1826,
                towerHeightInMeters = 20,
                latitude = 42.586547,
                longitude = -74.064005
            };
            // Every block has the same two steps: a new object assigned to dsp, then Add. A
            // station built by an initializer but not passed to Add would be missing from every
            // FindRadarStation search.
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KABX",
                cityState = "Albuquerque, NM",
                elevationInFeet = 5870,
                towerHeightInMeters = 20,
                latitude = 35.149755,
                longitude = -106.824043
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFDR",
                cityState = "Altus AFB, OK",
                elevationInFeet = 1267,
                towerHeightInMeters = 10,
                latitude = 34.362198,
                longitude = -98.976764
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KAMA",
                cityState = "Amarillo, TX",
                elevationInFeet = 3587,
                towerHeightInMeters = 20,
                latitude = 35.233457,
                longitude = -101.709317
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PAHG",
                cityState = "Anchorage, AK",
                elevationInFeet = 242,
                towerHeightInMeters = 30,
                latitude = 60.725821,
                longitude = -151.351085
            };
            dopperRadars.Add(dsp);

            // Latitude and longitude are both 0.0 here, the same as the field defaults, so code
            // reading these fields cannot tell this entry's coordinates from unset ones. The RKSG,
            // RODN and RKJK entries below also hold 0.0 for both.
            dsp = new dopperRadarStationProperties
            {
                ID = "PGUA",
                cityState = "Anderson AFB, GU",
                elevationInFeet = 264,
                towerHeightInMeters = 30,
                latitude = 0.0,
                longitude = 0.0
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFFC",
                cityState = "Atlanta, GA",
                elevationInFeet = 858,
                towerHeightInMeters = 30,
                latitude = 33.363549,
                longitude = -84.565925
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEWX",
                cityState = "Austin/San Antonio, TX",
                elevationInFeet = 633,
                towerHeightInMeters = 20,
                latitude = 29.70396,
                longitude = -98.0285
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBBX",
                cityState = "Beale AFB, CA",
                elevationInFeet = 167,
                towerHeightInMeters = 10,
                latitude = 39.495662,
                longitude = -121.631611
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PABC",
                cityState = "Bethel, AK",
                elevationInFeet = 162,
                towerHeightInMeters = 5,
                latitude = 60.792017,
                longitude = -161.876527
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBLX",
                cityState = "Billings, MT",
                elevationInFeet = 3598,
                towerHeightInMeters = 10,
                latitude = 45.853786,
                longitude = -108.606827
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBGM",
                cityState = "Binghamton, NY",
                elevationInFeet = 1606,
                towerHeightInMeters = 20,
                latitude = 42.199723,
                longitude = -75.984805
            };
            dopperRadars.Add(dsp);

            // The first ID in the list ending in "MX", so FindRadarStation("MX") returns this
            // entry even though later IDs such as KDMX and KAMX end the same way.
            dsp = new dopperRadarStationProperties
            {
                ID = "KBMX",
                cityState = "Birmingham, AL",
                elevationInFeet = 645,
                towerHeightInMeters = 30,
                latitude = 33.17219,
                longitude = -86.769734
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBIS",
                cityState = "Bismarck, ND",
                elevationInFeet = 1658,
                towerHeightInMeters = 20,
                latitude = 46.770934,
                longitude = -100.760549
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCBX",
                cityState = "Boise, ID",
                elevationInFeet = 3061,
                towerHeightInMeters = 20,
                latitude = 43.490268,
                longitude = -116.236119
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBOX",
                cityState = "Boston, MA",
                elevationInFeet = 118,
                towerHeightInMeters = 30,
                latitude = 41.955875,
                longitude = -71.136978
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBRO",
                cityState = "Brownsville, TX",
                elevationInFeet = 23,
                towerHeightInMeters = 10,
                latitude = 25.91599,
                longitude = -97.418917
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBUF",
                cityState = "Buffalo, NY",
                elevationInFeet = 693,
                towerHeightInMeters = 20,
                latitude = 42.948783,
                longitude = -78.736788
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCXX",
                cityState = "Burlington, VT",
                elevationInFeet = 317,
                towerHeightInMeters = 30,
                latitude = 44.511002,
                longitude = -73.166427
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "RKSG",
                cityState = "Camp Humphreys, Korea",
                elevationInFeet = 52,
                towerHeightInMeters = 20,
                latitude = 0.0,
                longitude = 0.0
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFDX",
                cityState = "Cannon AFB, NM",
                elevationInFeet = 4650,
                towerHeightInMeters = 10,
                latitude = 34.634019,
                longitude = -103.618813
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KICX",
                cityState = "Cedar City, UT",
                elevationInFeet = 10600,
                towerHeightInMeters = 30,
                latitude = 37.590985,
                longitude = -112.862263
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCLX",
                cityState = "Charleston, SC",
                elevationInFeet = 97,
                towerHeightInMeters = 30,
                latitude = 32.655455,
                longitude = -81.042315
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRLX",
                cityState = "Charleston, WV",
                elevationInFeet = 1080,
                towerHeightInMeters = 30,
                latitude = 38.311074,
                longitude = -81.722918
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCYS",
                cityState = "Cheyenne, WY",
                elevationInFeet = 6128,
                towerHeightInMeters = 10,
                latitude = 41.151926,
                longitude = -104.806036
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLOT",
                cityState = "Chicago, IL",
                elevationInFeet = 663,
                towerHeightInMeters = 20,
                latitude = 41.604452,
                longitude = -88.084511
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KILN",
                cityState = "Cincinnati, OH",
                elevationInFeet = 1056,
                towerHeightInMeters = 30,
                latitude = 39.420234,
                longitude = -83.821549
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCLE",
                cityState = "Cleveland, OH",
                elevationInFeet = 763,
                towerHeightInMeters = 20,
                latitude = 41.413181,
                longitude = -81.859744
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCAE",
                cityState = "Columbia, SC",
                elevationInFeet = 231,
                towerHeightInMeters = 30,
                latitude = 33.948751,
                longitude = -81.118318
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGWX",
                cityState = "Columbus AFB, MS",
                elevationInFeet = 476,
                towerHeightInMeters = 20,
                latitude = 33.896905,
                longitude = -88.329195
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCRP",
                cityState = "Corpus Christi, TX",
                elevationInFeet = 45,
                towerHeightInMeters = 20,
                latitude = 27.784019,
                longitude = -97.511247
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFWS",
                cityState = "Dallas/Ft. Worth, TX",
                elevationInFeet = 683,
                towerHeightInMeters = 20,
                latitude = 32.57301,
                longitude = -97.303182
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDVN",
                cityState = "Davenport, IA",
                elevationInFeet = 754,
                towerHeightInMeters = 20,
                latitude = 41.611576,
                longitude = -90.580867
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFTG",
                cityState = "Denver, CO",
                elevationInFeet = 5497,
                towerHeightInMeters = 30,
                latitude = 39.786637,
                longitude = -104.545867
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDMX",
                cityState = "Des Moines, IA",
                elevationInFeet = 981,
                towerHeightInMeters = 30,
                latitude = 41.731207,
                longitude = -93.72292
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDTX",
                cityState = "Detroit, MI",
                elevationInFeet = 1072,
                towerHeightInMeters = 30,
                latitude = 42.699959,
                longitude = -83.471808
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDDC",
                cityState = "Dodge City, KS",
                elevationInFeet = 2590,
                towerHeightInMeters = 20,
                latitude = 37.760848,
                longitude = -99.968799
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDOX",
                cityState = "Dover AFB, DE",
                elevationInFeet = 50,
                towerHeightInMeters = 30,
                latitude = 38.825767,
                longitude = -75.440077
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDLH",
                cityState = "Duluth, MN",
                elevationInFeet = 1428,
                towerHeightInMeters = 30,
                latitude = 46.836899,
                longitude = -92.209782
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDYX",
                cityState = "Dyess AFB, TX",
                elevationInFeet = 1517,
                towerHeightInMeters = 10,
                latitude = 32.538589,
                longitude = -99.254299
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEYX",
                cityState = "Edwards AFB, CA",
                elevationInFeet = 2757,
                towerHeightInMeters = 20,
                latitude = 35.097833,
                longitude = -117.560908
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEVX",
                cityState = "Eglin AFB, FL",
                elevationInFeet = 140,
                towerHeightInMeters = 20,
                latitude = 30.565018,
                longitude = -85.921637
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEPZ",
                cityState = "El Paso, TX",
                elevationInFeet = 4104,
                towerHeightInMeters = 30,
                latitude = 31.873125,
                longitude = -106.698009
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLRX",
                cityState = "Elko, NV",
                elevationInFeet = 6744,
                towerHeightInMeters = 30,
                latitude = 40.739735,
                longitude = -116.802717
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBHX",
                cityState = "Eureka, CA",
                elevationInFeet = 2402,
                towerHeightInMeters = 30,
                latitude = 40.498635,
                longitude = -124.292165
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PAPD",
                cityState = "Fairbanks, AK",
                elevationInFeet = 2593,
                towerHeightInMeters = 30,
                latitude = 65.034998,
                longitude = -147.502127
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFSX",
                cityState = "Flagstaff, AZ",
                elevationInFeet = 7417,
                towerHeightInMeters = 20,
                latitude = 34.574406,
                longitude = -111.198384
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KHPX",
                cityState = "Fort Campbell, KY",
                elevationInFeet = 576,
                towerHeightInMeters = 10,
                latitude = 36.736977,
                longitude = -87.28558
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGRK",
                cityState = "Fort Hood, TX",
                elevationInFeet = 538,
                towerHeightInMeters = 10,
                latitude = 30.721782,
                longitude = -97.382976
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KPOE",
                cityState = "Fort Polk, LA",
                elevationInFeet = 408,
                towerHeightInMeters = 10,
                latitude = 31.155733,
                longitude = -92.976107
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEOX",
                cityState = "Fort Rucker, AL",
                elevationInFeet = 434,
                towerHeightInMeters = 10,
                latitude = 31.460551,
                longitude = -85.459409
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSRX",
                cityState = "Fort Smith, AR",
                elevationInFeet = 640,
                towerHeightInMeters = 20,
                latitude = 35.29045,
                longitude = -94.361935
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KIWX",
                cityState = "Fort Wayne, IN",
                elevationInFeet = 960,
                towerHeightInMeters = 25,
                latitude = 41.358635,
                longitude = -85.69985
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KAPX",
                cityState = "Gaylord, MI",
                elevationInFeet = 1464,
                towerHeightInMeters = 20,
                latitude = 44.907119,
                longitude = -84.719811
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGGW",
                cityState = "Glasgow, MT",
                elevationInFeet = 2276,
                towerHeightInMeters = 20,
                latitude = 48.206469,
                longitude = -106.624915
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGLD",
                cityState = "Goodland, KS",
                elevationInFeet = 3651,
                towerHeightInMeters = 10,
                latitude = 39.366852,
                longitude = -101.700382
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMVX",
                cityState = "Grand Forks, ND",
                elevationInFeet = 986,
                towerHeightInMeters = 20,
                latitude = 47.527921,
                longitude = -97.3255
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGJX",
                cityState = "Grand Junction, Co",
                elevationInFeet = 9991,
                towerHeightInMeters = 10,
                latitude = 39.062151,
                longitude = -108.213803
            };
            dopperRadars.Add(dsp);

            // This is the entry that Load's FindRadarStation("GRR") call returns, since no earlier
            // ID ends in "GRR".
            dsp = new dopperRadarStationProperties
            {
                ID = "KGRR",
                cityState = "Grand Rapids, MI",
                elevationInFeet = 778,
                towerHeightInMeters = 20,
                latitude = 42.893887,
                longitude = -85.544946
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KTFX",
                cityState = "Great Falls, MT",
                elevationInFeet = 3714,
                towerHeightInMeters = 10,
                latitude = 47.459671,
                longitude = -111.385313
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGRB",
                cityState = "Green Bay, WI",
                elevationInFeet = 682,
                towerHeightInMeters = 30,
                latitude = 44.498554,
                longitude = -88.111316
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGSP",
                cityState = "Greer, SC",
                elevationInFeet = 940,
                towerHeightInMeters = 30,
                latitude = 34.883268,
                longitude = -82.219869
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRMX",
                cityState = "Griffiss AFB, NY",
                elevationInFeet = 1516,
                towerHeightInMeters = 30,
                latitude = 43.219482,
                longitude = -75.408463
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KUEX",
                cityState = "Hastings, NE",
                elevationInFeet = 1976,
                towerHeightInMeters = 20,
                latitude = 40.320895,
                longitude = -98.441949
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KHDX",
                cityState = "Holloman AFB, NM",
                elevationInFeet = 4222,
                towerHeightInMeters = 10,
                latitude = 33.077012,
                longitude = -106.120077
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCBW",
                cityState = "Houlton, ME",
                elevationInFeet = 746,
                towerHeightInMeters = 30,
                latitude = 46.039261,
                longitude = -67.806522
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KHGX",
                cityState = "Houston/Galveston, TX",
                elevationInFeet = 18,
                towerHeightInMeters = 20,
                latitude = 29.47192,
                longitude = -95.078778
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KHTX",
                cityState = "Huntsville, AL",
                elevationInFeet = 1760,
                towerHeightInMeters = 15,
                latitude = 34.930533,
                longitude = -86.083481
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KIND",
                cityState = "Indianapolis, IN",
                elevationInFeet = 790,
                towerHeightInMeters = 20,
                latitude = 39.707486,
                longitude = -86.280366
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KJKL",
                cityState = "Jackson, KY",
                elevationInFeet = 1364,
                towerHeightInMeters = 25,
                latitude = 37.590798,
                longitude = -83.313037
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KJAN",
                cityState = "Jackson, MS",
                elevationInFeet = 297,
                towerHeightInMeters = 20,
                latitude = 32.319976,
                longitude = -90.080304
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KJAX",
                cityState = "Jacksonville, FL",
                elevationInFeet = 33,
                towerHeightInMeters = 20,
                latitude = 30.484575,
                longitude = -81.701896
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "RODN",
                cityState = "Kadena, Okinawa",
                elevationInFeet = 218,
                towerHeightInMeters = 30,
                latitude = 0.0,
                longitude = 0.0
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PHKN",
                cityState = "Kamuela, HI",
                elevationInFeet = 3812,
                towerHeightInMeters = 30,
                latitude = 20.125387,
                longitude = -155.777697
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEAX",
                cityState = "Kansas City, MO",
                elevationInFeet = 995,
                towerHeightInMeters = 20,
                latitude = 38.81024,
                longitude = -94.264497
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KBYX",
                cityState = "Key West, FL",
                elevationInFeet = 8,
                towerHeightInMeters = 20,
                latitude = 24.597513,
                longitude = -81.70318
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PAKC",
                cityState = "King Salmon, AK",
                elevationInFeet = 63,
                towerHeightInMeters = 20,
                latitude = 58.67943,
                longitude = -156.629638
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMRX",
                cityState = "Knoxville/Tri-Cities, TN",
                elevationInFeet = 1337,
                towerHeightInMeters = 20,
                latitude = 36.168491,
                longitude = -83.401732
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "RKJK",
                cityState = "Kunsan AB, Korea",
                elevationInFeet = 78,
                towerHeightInMeters = 30,
                latitude = 0.0,
                longitude = 0.0
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KARX",
                cityState = "La Crosse, WI",
                elevationInFeet = 1276,
                towerHeightInMeters = 20,
                latitude = 43.822768,
                longitude = -91.191218
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "LPLA",
                cityState = "Lajes AB, Azores",
                elevationInFeet = 3334,
                towerHeightInMeters = 20,
                latitude = 38.73014,
                longitude = -27.320675
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLCH",
                cityState = "Lake Charles, LA",
                elevationInFeet = 13,
                towerHeightInMeters = 20,
                latitude = 30.125303,
                longitude = -93.215889
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KESX",
                cityState = "Las Vegas, NV",
                elevationInFeet = 4867,
                towerHeightInMeters = 20,
                latitude = 35.701316,
                longitude = -114.891604
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDFX",
                cityState = "Laughlin AFB, TX",
                elevationInFeet = 1131,
                towerHeightInMeters = 10,
                latitude = 29.273051,
                longitude = -100.280347
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KILX",
                cityState = "Lincoln, IL",
                elevationInFeet = 582,
                towerHeightInMeters = 30,
                latitude = 40.150551,
                longitude = -89.336789
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLZK",
                cityState = "Little Rock, AR",
                elevationInFeet = 568,
                towerHeightInMeters = 20,
                latitude = 34.836553,
                longitude = -92.262119
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KVTX",
                cityState = "Los Angeles, CA",
                elevationInFeet = 2726,
                towerHeightInMeters = 20,
                latitude = 34.411622,
                longitude = -119.17957
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLVX",
                cityState = "Louisville, KY",
                elevationInFeet = 719,
                towerHeightInMeters = 30,
                latitude = 37.975302,
                longitude = -85.943755
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLBB",
                cityState = "Lubbock, TX",
                elevationInFeet = 3259,
                towerHeightInMeters = 20,
                latitude = 33.654116,
                longitude = -101.814116
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMQT",
                cityState = "Marquette, MI",
                elevationInFeet = 1411,
                towerHeightInMeters = 30,
                latitude = 46.531143,
                longitude = -87.548462
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMXX",
                cityState = "Maxwell AFB, AL",
                elevationInFeet = 400,
                towerHeightInMeters = 30,
                latitude = 32.536635,
                longitude = -85.789746
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMAX",
                cityState = "Medford, OR",
                elevationInFeet = 7513,
                towerHeightInMeters = 10,
                latitude = 42.081106,
                longitude = -122.717432
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMLB",
                cityState = "Melbourne, FL",
                elevationInFeet = 35,
                towerHeightInMeters = 20,
                latitude = 28.113149,
                longitude = -80.654155
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KNQA",
                cityState = "Memphis, TN",
                elevationInFeet = 282,
                towerHeightInMeters = 20,
                latitude = 35.344756,
                longitude = -89.873391
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KAMX",
                cityState = "Miami, FL",
                elevationInFeet = 14,
                towerHeightInMeters = 20,
                latitude = 25.61109,
                longitude = -80.412705
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PAIH",
                cityState = "Middleton Island, AK",
                elevationInFeet = 67,
                towerHeightInMeters = 10,
                latitude = 59.460694,
                longitude = -146.303495
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMAF",
                cityState = "Midland/Odessa, TX",
                elevationInFeet = 2868,
                towerHeightInMeters = 10,
                latitude = 31.943389,
                longitude = -102.18923
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMKX",
                cityState = "Milwaukee, WI",
                elevationInFeet = 958,
                towerHeightInMeters = 10,
                latitude = 42.967839,
                longitude = -88.550646
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMPX",
                cityState = "Minneapolis/St. Paul, MN",
                elevationInFeet = 946,
                towerHeightInMeters = 30,
                latitude = 44.848995,
                longitude = -93.564312
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMBX",
                cityState = "Minot AFB, ND",
                elevationInFeet = 1493,
                towerHeightInMeters = 20,
                latitude = 48.393022,
                longitude = -100.864534
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMSX",
                cityState = "Missoula, MT",
                elevationInFeet = 7855,
                towerHeightInMeters = 10,
                latitude = 47.041022,
                longitude = -113.986215
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMOB",
                cityState = "Mobile, AL",
                elevationInFeet = 208,
                towerHeightInMeters = 20,
                latitude = 30.679504,
                longitude = -88.239807
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PHMO",
                cityState = "Molokai, HI",
                elevationInFeet = 1363,
                towerHeightInMeters = 20,
                latitude = 21.132825,
                longitude = -157.180208
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KVAX",
                cityState = "Moody AFB, GA",
                elevationInFeet = 173,
                towerHeightInMeters = 30,
                latitude = 30.970281,
                longitude = -83.18669
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMHX",
                cityState = "Morehead City, NC",
                elevationInFeet = 31,
                towerHeightInMeters = 30,
                latitude = 34.775944,
                longitude = -76.87619
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KOHX",
                cityState = "Nashville, TN",
                elevationInFeet = 579,
                towerHeightInMeters = 20,
                latitude = 36.247218,
                longitude = -86.562488
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLIX",
                cityState = "New Orleans, LA",
                elevationInFeet = 24,
                towerHeightInMeters = 30,
                latitude = 30.336714,
                longitude = -89.825465
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KOKX",
                cityState = "New York City, NY",
                elevationInFeet = 85,
                towerHeightInMeters = 30,
                latitude = 40.865544,
                longitude = -72.863925
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PAEC",
                cityState = "Nome, AK",
                elevationInFeet = 54,
                towerHeightInMeters = 5,
                latitude = 64.511447,
                longitude = -165.295107
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KAKQ",
                cityState = "Norfolk/Richmond, VA",
                elevationInFeet = 112,
                towerHeightInMeters = 20,
                latitude = 36.984046,
                longitude = -77.007334
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLNX",
                cityState = "North Platte, NE",
                elevationInFeet = 2970,
                towerHeightInMeters = 20,
                latitude = 41.95787,
                longitude = -100.576284
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KTLX",
                cityState = "Oklahoma City, OK",
                elevationInFeet = 1213,
                towerHeightInMeters = 15,
                latitude = 35.333368,
                longitude = -97.277822
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KOAX",
                cityState = "Omaha, NE",
                elevationInFeet = 1148,
                towerHeightInMeters = 30,
                latitude = 41.320315,
                longitude = -96.366793
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KPAH",
                cityState = "Paducah, KY",
                elevationInFeet = 392,
                towerHeightInMeters = 30,
                latitude = 37.068349,
                longitude = -88.772062
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KPDT",
                cityState = "Pendleton, OR",
                elevationInFeet = 1515,
                towerHeightInMeters = 10,
                latitude = 45.690598,
                longitude = -118.852902
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDIX",
                cityState = "Philadelphia, PA",
                elevationInFeet = 149,
                towerHeightInMeters = 20,
                latitude = 39.947046,
                longitude = -74.410703
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KIWA",
                cityState = "Phoenix, AZ",
                elevationInFeet = 1353,
                towerHeightInMeters = 10,
                latitude = 33.289287,
                longitude = -111.669934
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KPBZ",
                cityState = "Pittsburgh, PA",
                elevationInFeet = 1185,
                towerHeightInMeters = 20,
                latitude = 40.531696,
                longitude = -80.217991
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSFX",
                cityState = "Pocatello/Idaho Falls, ID",
                elevationInFeet = 4474,
                towerHeightInMeters = 10,
                latitude = 43.105576,
                longitude = -112.686097
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KGYX",
                cityState = "Portland, ME",
                elevationInFeet = 409,
                towerHeightInMeters = 10,
                latitude = 43.891353,
                longitude = -70.256494
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRTX",
                cityState = "Portland, OR",
                elevationInFeet = 1572,
                towerHeightInMeters = 30,
                latitude = 45.715038,
                longitude = -122.964908
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KPUX",
                cityState = "Pueblo, CO",
                elevationInFeet = 5249,
                towerHeightInMeters = 10,
                latitude = 38.459563,
                longitude = -104.181361
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRAX",
                cityState = "Raleigh/Durham, NC",
                elevationInFeet = 348,
                towerHeightInMeters = 30,
                latitude = 35.665484,
                longitude = -78.489762
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KUDX",
                cityState = "Rapid City, SD",
                elevationInFeet = 3016,
                towerHeightInMeters = 30,
                latitude = 44.124878,
                longitude = -102.829822
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRGX",
                cityState = "Reno, NV",
                elevationInFeet = 8299,
                towerHeightInMeters = 20,
                latitude = 39.754139,
                longitude = -119.46203
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KRIW",
                cityState = "Riverton, WY",
                elevationInFeet = 5568,
                towerHeightInMeters = 10,
                latitude = 43.066073,
                longitude = -108.477277
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFCX",
                cityState = "Roanoke, VA",
                elevationInFeet = 2868,
                towerHeightInMeters = 20,
                latitude = 37.024433,
                longitude = -80.273939
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KJGX",
                cityState = "Robins AFB, GA",
                elevationInFeet = 521,
                towerHeightInMeters = 20,
                latitude = 32.675614,
                longitude = -83.350809
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KDAX",
                cityState = "Sacramento, CA",
                elevationInFeet = 30,
                towerHeightInMeters = 30,
                latitude = 38.501167,
                longitude = -121.677881
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLSX",
                cityState = "Saint Louis, MO",
                elevationInFeet = 608,
                towerHeightInMeters = 30,
                latitude = 38.698732,
                longitude = -90.682896
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMTX",
                cityState = "Salt Lake City, UT",
                elevationInFeet = 6460,
                towerHeightInMeters = 30,
                latitude = 41.262786,
                longitude = -112.44781
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSJT",
                cityState = "San Angelo, TX",
                elevationInFeet = 1890,
                towerHeightInMeters = 30,
                latitude = 31.371262,
                longitude = -100.492534
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KNKX",
                cityState = "San Diego, CA",
                elevationInFeet = 955,
                towerHeightInMeters = 20,
                latitude = 32.918972,
                longitude = -117.041838
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KMUX",
                cityState = "San Francisco, CA",
                elevationInFeet = 3469,
                towerHeightInMeters = 20,
                latitude = 37.155166,
                longitude = -121.898459
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KHNX",
                cityState = "San Joaquin Valley, CA",
                elevationInFeet = 243,
                towerHeightInMeters = 20,
                latitude = 36.31419,
                longitude = -119.63217
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "TJUA",
                cityState = "San Juan, PR",
                elevationInFeet = 2794,
                towerHeightInMeters = 30,
                latitude = 18.115592,
                longitude = -66.078088
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSOX",
                cityState = "Santa Ana Mountains, CA",
                elevationInFeet = 3027,
                towerHeightInMeters = 15,
                latitude = 33.817667,
                longitude = -117.635997
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KATX",
                cityState = "Seattle/Tacoma, WA",
                elevationInFeet = 494,
                towerHeightInMeters = 30,
                latitude = 48.194555,
                longitude = -122.495755
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSHV",
                cityState = "Shreveport, LA",
                elevationInFeet = 273,
                towerHeightInMeters = 30,
                latitude = 32.450821,
                longitude = -93.841315
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KFSD",
                cityState = "Sioux Falls, SD",
                elevationInFeet = 1430,
                towerHeightInMeters = 10,
                latitude = 43.587721,
                longitude = -96.72941
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PACG",
                cityState = "Sitka, AK",
                elevationInFeet = 209,
                towerHeightInMeters = 10,
                latitude = 56.852716,
                longitude = -135.529092
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PHKI",
                cityState = "South Kauai, HI",
                elevationInFeet = 179,
                towerHeightInMeters = 30,
                latitude = 21.893931,
                longitude = -159.552435
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "PHWA",
                cityState = "South Shore, HI",
                elevationInFeet = 1380,
                towerHeightInMeters = 20,
                latitude = 19.094992,
                longitude = -155.56892
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KOTX",
                cityState = "Spokane, WA",
                elevationInFeet = 2384,
                towerHeightInMeters = 10,
                latitude = 47.680384,
                longitude = -117.626781
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KSGF",
                cityState = "Springfield, MO",
                elevationInFeet = 1278,
                towerHeightInMeters = 20,
                latitude = 37.23524,
                longitude = -93.400434
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KCCX",
                cityState = "State College, PA",
                elevationInFeet = 2405,
                towerHeightInMeters = 20,
                latitude = 40.923177,
                longitude = -78.003724
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLWX",
                cityState = "Sterling, VA",
                elevationInFeet = 272,
                towerHeightInMeters = 25,
                latitude = 38.975335,
                longitude = -77.477863
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KTLH",
                cityState = "Tallahassee, FL",
                elevationInFeet = 63,
                towerHeightInMeters = 30,
                latitude = 30.397574,
                longitude = -84.328925
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KTBW",
                cityState = "Tampa, FL",
                elevationInFeet = 41,
                towerHeightInMeters = 20,
                latitude = 27.70547,
                longitude = -82.401796
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KTWX",
                cityState = "Topeka, KS",
                elevationInFeet = 1367,
                towerHeightInMeters = 10,
                latitude = 38.996967,
                longitude = -96.232578
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KEMX",
                cityState = "Tucson, AZ",
                elevationInFeet = 5205,
                towerHeightInMeters = 30,
                latitude = 38.996974,
                longitude = -96.232559
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KINX",
                cityState = "Tulsa, OK",
                elevationInFeet = 668,
                towerHeightInMeters = 20,
                latitude = 36.175111,
                longitude = -95.564144
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KVNX",
                cityState = "Vance AFB, OK",
                elevationInFeet = 1210,
                towerHeightInMeters = 10,
                latitude = 36.74058,
                longitude = -98.127773
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KVBX",
                cityState = "Vandenberg AFB, CA",
                elevationInFeet = 1223,
                towerHeightInMeters = 20,
                latitude = 34.838304,
                longitude = -120.397896
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KICT",
                cityState = "Wichita, KS",
                elevationInFeet = 1335,
                towerHeightInMeters = 10,
                latitude = 37.654624,
                longitude = -97.443122
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KLTX",
                cityState = "Wilmington, NC",
                elevationInFeet = 64,
                towerHeightInMeters = 20,
                latitude = 33.989159,
                longitude = -78.429107
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "KYUX",
                cityState = "Yuma, AZ",
                elevationInFeet = 174,
                towerHeightInMeters = 10,
                latitude = 32.495326,
                longitude = -114.656698
            };
            // The last entry with nonzero elevation and tower height. Every entry added after it
            // leaves both fields at 0.
            dopperRadars.Add(dsp);

            // From here on, each entry sets elevationInFeet and towerHeightInMeters to 0, the same
            // as the class defaults, so those two fields hold no per-station value for these IDs.
            dsp = new dopperRadarStationProperties
            {
                ID = "CWUJ",
                cityState = "Aldergrove, Vancouver, British Columbia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 49.016594,
                longitude = -122.487077
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXBE",
                cityState = "Bethune, Regina, Saskatchewan",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 50.571121,
                longitude = -105.182654
            };
            dopperRadars.Add(dsp);

            // A five-letter ID. Suffix matching still finds it, so "SBV", "ASBV" and the full
            // "CASBV" all return this entry.
            dsp = new dopperRadarStationProperties
            {
                ID = "CASBV",
                cityState = "Blainville, Blainville, Québec",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 45.70634,
                longitude = -73.85852
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWBI",
                cityState = "Britt, Georgian Bay, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 45.793256,
                longitude = -80.533694
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWHK",
                cityState = "Carvel, Edmonton, Alberta",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 53.560565,
                longitude = -114.144841
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXNC",
                cityState = "Chipman, Central New Brunswick, New Brunswick",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 46.222201,
                longitude = -65.699339
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXDR",
                cityState = "Dryden, Western Ontario, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 49.858056,
                longitude = -92.797322
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWSO",
                cityState = "Exeter, Southwestern Ontario, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 43.371989,
                longitude = -81.380527
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CASFW",
                cityState = "Foxwarren, Eastern Saskatchewan/Western Manitoba, Manitoba",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 50.54887,
                longitude = -101.0857
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXFT",
                cityState = "Franktown, Eastern Ontario, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 45.040888,
                longitude = -76.116225
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXGO",
                cityState = "Gore, Central\u00A0Hants County, Nova Scotia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 45.0985,
                longitude = -63.70433
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWTP",
                cityState = "Holyrood, Eastern Newfoundland, Newfoundland and Labrador",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 47.32644,
                longitude = -53.12658
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWHN",
                cityState = "Jimmy Lake, NW Saskatchewan/NE Alberta, Saskatchewan",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 54.91333,
                longitude = -109.95528
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWKR",
                cityState = "King City, Southern Ontario, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 43.964009,
                longitude = -79.573851
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWMB",
                cityState = "Lac Castor, Saguenay River, Quebec",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.575526,
                longitude = -70.667829
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXLA",
                cityState = "Landrienne, Amos, Quebec",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.551438,
                longitude = -77.807914
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXME",
                cityState = "Marble Mountain, Western Newfoundland, Newfoundland and Labrador",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.930248,
                longitude = -57.834621
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXMB",
                cityState = "Marion Bridge, Southeastern\u00A0Cape Breton County, Nova Scotia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 45.949593,
                longitude = -60.20549
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWGJ",
                cityState = "Montreal River, Sault Ste Marie, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 47.247704,
                longitude = -84.59657
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXSI",
                cityState = "Mount Sicker, Victoria, British Columbia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.860901,
                longitude = -123.756611
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXSS",
                cityState = "Mount Silver Star, Vernon, British Columbia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 50.369333,
                longitude = -119.06413
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXPG",
                cityState = "Prince George, Northern B.C., British Columbia",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 53.61311,
                longitude = -122.954344
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CASRA",
                cityState = "Radisson, Saskatoon, Saskatchewan",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 52.520731,
                longitude = -107.442657
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXBU",
                cityState = "Schuler, Medicine Hat, Alberta",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 50.312538,
                longitude = -110.195614
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CASRF",
                cityState = "Smooth Rock Falls, Smooth Rock Falls, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 49.28154,
                longitude = -81.793824
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWWW",
                cityState = "Spirit River, Grande Prairie, Alberta",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 55.694736,
                longitude = -119.230914
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXSM",
                cityState = "Strathmore, Calgary, Alberta",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 51.206169,
                longitude = -113.399124
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXNI",
                cityState = "Superior West, Lasseter Lake, Ontario",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.853418,
                longitude = -89.121661
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXAM",
                cityState = "Val d'Irène, Lower St. Lawrence, Quebec",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 48.480607,
                longitude = -67.600994
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CWVY",
                cityState = "Villeroy, Southwest of\u00A0Quebec City, Quebec",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 46.449558,
                longitude = -71.913667
            };
            dopperRadars.Add(dsp);

            dsp = new dopperRadarStationProperties
            {
                ID = "CXWL",
                cityState = "Woodlands, Winnipeg, Manitoba",
                elevationInFeet = 0,
                towerHeightInMeters = 0,
                latitude = 50.153013,
                longitude = -97.779965
            };
            // The last entry added. It is the final candidate FindRadarStation checks before it
            // throws.
            dopperRadars.Add(dsp);
        }

        /// <summary>
        /// One legend row: an RGB triple in int fields and the value returned when a pixel matches
        /// it exactly. The fields are public and mutable, so changing an entry after loading
        /// changes the results of later lookups.
        /// </summary>
        public class dopperColorType
        {
            public int R;
            public int G;
            public int B;
            public double value;
        }

        /// <summary>
        /// A data holder for one station. Each field is public and has an initializer, so a new
        /// object has null strings and zero numbers until an object initializer, like those in
        /// loadRadarProperties, assigns them.
        /// </summary>
        public class dopperRadarStationProperties
        {
            /// <summary>
            /// FindRadarStation calls EndsWith on this value, so an entry whose ID was left null
            /// would throw a NullReferenceException during the search. Every entry added by
            /// loadRadarProperties sets it.
            /// </summary>
            public string ID = null;
            public int elevationInFeet = 0;
            public int towerHeightInMeters = 0;
            public string cityState = null;
            public double latitude = 0;
            public double longitude = 0;
            public double pixelSpacingLatitude = 0;
            public double pixelSpacingLongitude = 0;

            /// <summary>
            /// An ordinary void method, not a constructor, because it declares a return type, so
            /// new does not run it. Called on an existing object, it resets every field, turning ID
            /// and cityState from their null defaults into empty strings and setting all numbers to
            /// zero.
            /// </summary>
            public void dopplerRadarStationProperties()
            {
                ID = "";
                cityState = "";
                elevationInFeet = 0;
                towerHeightInMeters = 0;
                latitude = 0.0;
                longitude = 0.0;
                pixelSpacingLatitude = 0.0;
                pixelSpacingLongitude = 0.0;
            }
        }

        /// <summary>
        /// Returns the first station in dopperRadars whose ID ends with the given text, checking in
        /// list order. The code is a suffix, so "GRR" and "KGRR" both find KGRR, and a shorter code
        /// can match several IDs, in which case the earliest wins. EndsWith(string) compares using
        /// the current culture, and a null argument makes it throw ArgumentNullException.
        /// </summary>
        public dopperRadarStationProperties FindRadarStation(string threeLetterStationCode)
        {
            // If loadRadarProperties has not run, the list is empty, the loop body never executes,
            // and the throw below runs for any code.
            foreach (var drsp in dopperRadars)
                if (drsp.ID.EndsWith(threeLetterStationCode))
                    return drsp;
            // Throws a plain System.Exception that includes the requested code in its message, so
            // a caller that wants to handle this case must catch Exception itself.
            throw new Exception("The station code " + threeLetterStationCode +
                                " is not in the current list of radars.");
        }
    }
}
