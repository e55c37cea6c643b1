/*
 * Supplies map data in two steps: the fields for a UTC date range, then the
 * ElnoRexMapImageDataLayer list for one of those fields over the same range.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ElnoRex
{
	public interface IElnoRexMap_DataProvider
	{
		List<IField> FieldsForDateRange(DateTime startDateUtc, DateTime endDateUtc);
		List<ElnoRexMapImageDataLayer> ElnoRexPoints(IField field, DateTime startDateUtc, DateTime endDateUtc);
	}
}
