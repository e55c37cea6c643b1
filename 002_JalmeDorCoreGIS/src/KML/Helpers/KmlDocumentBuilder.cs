using SharpKml.Base;
using System;
using System.Collections.Generic;
using SharpKml.Dom;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using LinearRing = SharpKml.Dom.LinearRing;
using Polygon = SharpKml.Dom.Polygon;
using SharpKml.Engine;
using System.IO;
using SkiaSharp;

namespace JalmeDor.Core.GIS.KML.Helpers
{
    public static class KmlDocumentBuilder
    {
        /// <summary>
        /// Converts NetTopology Features to SharpKml Features and adds them to a KML Document
        /// </summary>
        /// <param name="features">Incming NetTopologySuite Features</param>
        /// <param name="placemarkDictionary">Dictionary that sets Name and Description</param>
        /// <param name="styleIDKey">Incoming Feature Dictionary needs a key to look up for the style ID</param>
        /// <param name="outputPath">The output of the .kml file</param>
        public static void ConvertFeaturesToKml(List<IFeature> features, Dictionary<string, Placemark> placemarkDictionary, string styleIDKey , string outputPath, SKColor outlineColor, bool includeOverlays = true)
        {
            // Overlays are added before any placemark, so they come first in the document.
            var kmlDocument = new SharpKml.Dom.Document();
            if (includeOverlays)
            {
                StyleManager.AddLegendScreenOverlay(kmlDocument);
                StyleManager.AddCopyrightScreenOverlay(kmlDocument);
            }
            Dictionary<string, SKColor> styleIDDic = new();
            foreach (var feature in features)
            {
                // Features whose geometry cannot be converted are dropped silently and get no
                // style entry.
                var kmlGeometry = GeometryConverter.ConvertGeometryToKmlGeometry(feature.Geometry);
                if (kmlGeometry != null)
                {
                    // The attribute value, as a string, is both the key into placemarkDictionary
                    // and the style id. A value missing from the dictionary throws
                    // KeyNotFoundException.
                    var styleID = feature.Attributes[styleIDKey].ToString();
                    // Each style id is recorded once, so features that share a zone share one
                    // style.
                    if (!styleIDDic.ContainsKey(styleID))
                    {
                        styleIDDic.Add(styleID, placemarkDictionary[styleID].Color);
                    }
                    var placemark = new SharpKml.Dom.Placemark
                    {
                        Name = placemarkDictionary[styleID].Name,
                        Description = new Description
                        {
                            Text = placemarkDictionary[styleID].Description
                        },
                        Geometry = kmlGeometry,
                        StyleUrl = new Uri("#" + styleID, UriKind.Relative)
                    };

                    kmlDocument.AddFeature(placemark);
                }
            }
            // Styles are added after all placemarks because only then are all the used style ids
            // known. Only ids that appear on converted features get a style.
            StyleManager.AddPolygonStyles(styleIDDic, outlineColor, kmlDocument);
            SaveKmlDocument(kmlDocument, outputPath);
        }


        /// <summary>
        /// Saves a KML Document to a file
        /// </summary>
        /// <param name="kmlDocument">SharpKml Document</param>
        /// <param name="outputPath">Path to save the KML file</param>
        private static void SaveKmlDocument(SharpKml.Dom.Document kmlDocument, string outputPath)
        {
            var kml = new SharpKml.Dom.Kml
            {
                Feature = kmlDocument
            };

            // File.Create overwrites any existing file at outputPath, and the stream is closed
            // even if saving throws.
            using (var stream = File.Create(outputPath))
            {
                KmlFile.Create(kml, true).Save(stream);
            }
        }
    }
}
