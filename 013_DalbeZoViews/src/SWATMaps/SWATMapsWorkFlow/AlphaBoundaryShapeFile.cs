/*
 * Declares an empty public class in the SWAT maps workflow namespace, with no members beyond the
 * implicit default constructor.
 */
using CropRecordsPCL.GIS;
using GeoLibrary;
using NetTopologySuite.Geometries;
using NodaTime;
using OxyPlot;
using System.Windows;
using System.Windows.Controls;
using BitFaster.Caching;
using CropRecordsPCL;
using CropRecordsWPF;
using System.Printing;
using System.Windows.Markup;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class AlphaBoundaryShapeFile
    {
    }
}
