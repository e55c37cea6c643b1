/*
 * Declares what a tissue test report offers: its farm and report date, the fields on it, and each
 * field's tissue tests.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A tissue test report row.
    /// </summary>
    public interface ITissueTestReport
    {
        IFarm IFarm { get; set; }
        DateTime ReportDate { get; set; }
        List<IField> IFieldsOnReport();
        List<ITissueTest> IGetTissueTestsOnReportForField(IField field);
    }
}
