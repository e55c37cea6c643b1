/*
 * Describes one nutrient column that a custom soil test report can include. It pairs the fixed
 * defaults given at construction (binding, caption, width, display format) with editable custom
 * copies that raise change notifications for the bound editor. The two option lists supply the
 * choices shown for decimal places and graphing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;

using CropRecordsClientDB;
using CropRecordsClientDB.Models;

namespace DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF
{
    public class SoilTestNutrient : ViewModelBase
    {
        public List<string> DecimalPointOptions { get; } = new List<string> { "Standard", "0 Decimals", "1 Decimal", "2 Decimals", "3 Decimals" };
        public List<string> GraphOptions { get; } = new List<string> { "No Graph", "Show Graph" };

        /// <summary>
        /// Each custom value starts out equal to its default. The graph style has no default copy
        /// and is stored only as given, with null allowed.
        /// </summary>
        public SoilTestNutrient(string binding, string caption, int reportWidth = 20, string displayFormat = null, string customReportGraphStyle = null)
        {
            Binding = binding;
            Caption = caption;

            // Assigning through the property also raises CustomCaption and CustomCaptionEnabled
            // notifications during construction.
            CustomCaption = Caption;

            ReportWidth = reportWidth;
            CustomReportWidth = ReportWidth;

            ReportDisplayFormat = displayFormat;
            CustomReportDisplayFormat = ReportDisplayFormat;

            CustomReportGraphStyle = customReportGraphStyle;
        }

        public string Binding { get; set; }
        public string Caption { get; set; }
        string customCaption;
        public string CustomCaption
        {
            get { return customCaption; }
            set
            {
                customCaption = value;
                RaisePropertyChanged("CustomCaption");
                // CustomCaptionEnabled has no setter. It is re-announced here so bindings recheck
                // it whenever the caption changes.
                RaisePropertyChanged("CustomCaptionEnabled");
            }
        }

        public bool CustomCaptionEnabled
        {
            get
            {
                // False only when Binding is exactly "Space". Because the Binding setter raises no
                // notification, a later change to Binding is not seen until CustomCaption is set
                // again.
                return this.Binding != "Space";
            }
        }

        public int ReportWidth { get; set; }
        int customReportWidth;
        public int CustomReportWidth
        {
            get { return customReportWidth; }
            set
            {
                customReportWidth = value;
                RaisePropertyChanged("CustomReportWidth");
            }
        }

        public string ReportDisplayFormat { get; set; }
        string customReportDisplayFormat;
        public string CustomReportDisplayFormat
        {
            get { return customReportDisplayFormat; }
            set
            {
                customReportDisplayFormat = value;
                RaisePropertyChanged("CustomReportDisplayFormat");
            }
        }


        string customReportGraphStyle;
        public string CustomReportGraphStyle
        {
            get { return customReportGraphStyle; }
            set
            {
                customReportGraphStyle = value;
                RaisePropertyChanged("CustomReportGraphStyle");
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Returns the default Caption rather than CustomCaption, so text-based lists keep showing
        /// the original name after a user edit.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }
    }
}
