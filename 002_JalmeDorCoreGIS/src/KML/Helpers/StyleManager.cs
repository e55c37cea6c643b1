using SharpKml.Base;
using SharpKml.Dom;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KML.Helpers
{
    public static class StyleManager
    {
        public static void AddPolygonStyles(Dictionary<string, SKColor> colorsDictionary, SKColor outlineColor, Document kmlDocument)
        {
            var outlineKmlColor = new Color32(
                outlineColor.Alpha,
                outlineColor.Blue,
                outlineColor.Green,
                outlineColor.Red);

            // One style is added per entry, so the number of styles equals the number of
            // dictionary entries. The keys become the style ids that features must reference.
            foreach (KeyValuePair<string, SKColor> color in colorsDictionary)
            {
                var kmlColor = color.Value;
                var polygonColor = new Color32(kmlColor.Alpha, kmlColor.Blue, kmlColor.Green, kmlColor.Red);

                var style = new Style
                {
                    Id = color.Key,
                    Polygon = new PolygonStyle
                    {
                        Color = polygonColor,
                        Fill = true,
                    },
                    Line = new LineStyle
                    {
                        Color = outlineKmlColor,
                        Width = 1
                    }
                };

                kmlDocument.AddStyle(style);
            }

        }

        public static void AddLegendScreenOverlay(Document kmlDocument)
        {
            // Screen and Origin both use fractions (0,1), so the image's top-left corner is pinned
            // to the screen's top-left corner.
            var screenOverlay = new ScreenOverlay
            {
                Name = "Legend",
                Icon = new Icon
                {
                    Href = new Uri("files\\Legend.png", UriKind.Relative)
                },
                Screen = new ScreenVector
                {
                    X = 0,
                    Y = 1,
                    XUnits = Unit.Fraction,
                    YUnits = Unit.Fraction,
                },
                Size = new SizeVector
                {
                    X = 0,
                    Y = 0,
                    XUnits = Unit.Pixel,
                    YUnits = Unit.Pixel,
                },
                Origin = new OverlayVector
                {
                    X = 0,
                    Y = 1,
                    XUnits = Unit.Fraction,
                    YUnits = Unit.Fraction
                },
            };

            kmlDocument.AddFeature(screenOverlay);
        }

        public static void AddCopyrightScreenOverlay(Document kmlDocument)
        {
            // X is 0.5 for both Screen and Origin, so the image's top-centre is pinned to the
            // top-centre of the screen.
            var screenOverlay = new ScreenOverlay
            {
                Name = "Copyright",
                Icon = new Icon
                {
                    Href = new Uri("files\\Copyright.png", UriKind.Relative)
                },
                Screen = new ScreenVector
                {
                    X = .5,
                    Y = 1,
                    XUnits = Unit.Fraction,
                    YUnits = Unit.Fraction,
                },
                Size = new SizeVector
                {
                    X = 0,
                    Y = 0,
                    XUnits = Unit.Pixel,
                    YUnits = Unit.Pixel,
                },
                Origin = new OverlayVector
                {
                    X = .5,
                    Y = 1,
                    XUnits = Unit.Fraction,
                    YUnits = Unit.Fraction
                },
            };

            kmlDocument.AddFeature(screenOverlay);
        }
    }
}
