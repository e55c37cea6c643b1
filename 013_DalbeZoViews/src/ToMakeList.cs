/*
 * Plain data holder for one product line: product id and name, rate as text with its unit, and a
 * note; it has no behavior.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public class ToMakeList
    {
        public Guid ProductID { get; set; }
        public string ProductName { get; set; } = null!;
        public string Rate { get; set; } = null!;
        public string RateUnit { get; set; } = null!;
        public string Note { get; set; } = null!;
    }
}
