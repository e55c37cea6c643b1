using System;
using System.Windows;
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace CropRecordsRepeater;

/// <summary>
/// Interface for any parent data object hosting a RepeaterRow
/// </summary>
public interface IRepeatableObject
{
    /// <summary>
    /// The hosted row control for this data object, of the type given by UserControlType.
    /// </summary>
    RepeaterRow RepeatableUserControl { get; }
    Type UserControlType { get; }
    
    bool Selected { get; set; }
}
