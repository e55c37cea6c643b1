/*
 * A binding converter that turns a sequence of point rings into one path geometry, each ring
 * becoming a closed figure, and returns a flattened copy of it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CropRecordsWPF
{
    public class MultiPolygonPointCollectionsToGeometryConverter : IValueConverter
    {
        public object Convert(
            object value,
            System.Type targetType,
            object parameter,
            CultureInfo culture
        )
        {
            // Null and UnsetValue pass through unchanged; any other value that is not an
            // IEnumerable of PointCollection makes the cast below throw.
            if (value == null || value == DependencyProperty.UnsetValue)
            {
                return value;
            }

            IEnumerable<PointCollection> list = (IEnumerable<PointCollection>)value;

            PathGeometry geometry = new PathGeometry();

            // EvenOdd makes a ring lying inside another render as a hole, so outer boundaries and
            // holes can share one geometry.
            geometry.FillRule = FillRule.EvenOdd;

            foreach (PointCollection points in list)
            {
                PathFigure figure = new PathFigure();

                figure.IsClosed = true;

                // The first point becomes StartPoint and each later point a stroked LineSegment;
                // an empty collection leaves a figure at (0,0) with no segments.
                for (int i = 0; i < points.Count; i++)
                {
                    if (i == 0)
                    {
                        figure.StartPoint = points[i];
                        continue;
                    }
                    LineSegment segment = new LineSegment(points[i], false);

                    segment.IsStroked = true;

                    figure.Segments.Add(segment);
                }
                geometry.Figures.Add(figure);
            }
            // Freezing locks the built geometry; GetFlattenedPathGeometry then returns a separate
            // PathGeometry made of line segments only.
            geometry.Freeze();
            return geometry.GetFlattenedPathGeometry();
        }

        public object ConvertBack(
            object value,
            System.Type targetType,
            object parameter,
            CultureInfo culture
        )
        {
            throw new NotImplementedException();
        }
    }
}
