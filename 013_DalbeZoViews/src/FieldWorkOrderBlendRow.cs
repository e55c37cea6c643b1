/*
 * Holds one work order blend line as plain settable properties. BlendName and RateUnit start
 * empty, Rate and OriginalRate start at "0", and both IDs start as Guid.Empty.
 */
using CropRecordsCore.FieldWorkOrder;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot.Annotations;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Windows.Threading;

namespace DalbeZo.Views;

public class FieldWorkOrderBlendRow
{
    public Guid FieldWorkOrderBlendID { get; set; } = Guid.Empty;
    public Guid FieldWorkOrderFertilizerID { get; set; } = Guid.Empty;
    public string BlendName { get; set; } = "";
    public string Rate { get; set; } = "0";
    public string OriginalRate { get; set; } = "0";
    public string RateUnit { get; set; } = "";
}
