/*
 * A plain data holder that pairs a DateTime with a double and a free-text metadata string, with no
 * behavior of its own. Until they are set, Date is DateTime.MinValue, Value is 0 and Metadata is
 * null.
 */
using CropRecordsPCL;
using CropRecordsPCL.LorbeBex;
using GeoLibrary;
using Microsoft.Win32;
using NetTopologySuite.Features;
using NodaTime;
using NodaTime.Text;
using OxyPlot;
using System;
using BitFaster.Caching;
using CropRecordsWPF;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Image = System.Windows.Controls.Image;
using Grid = System.Windows.Controls.Grid;
using Point = System.Windows.Point;
using Canvas = System.Windows.Controls.Canvas;
using CropRecordsPCL.GIS.SurferGrid;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class DateValue
    {

        #region Fields and Properties
        public DateTime Date { get; set; }
        public double Value { get; set; }
        public string Metadata { get; set; }

        #endregion

    }
}
