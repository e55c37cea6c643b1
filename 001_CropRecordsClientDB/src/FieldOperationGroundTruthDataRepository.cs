/*
 * Hands out FieldOperationGroundTruthData objects bound to the context's user database. GetByID
 * loads the matching row, or returns a cleared object if none matches, and CreateNew returns an
 * empty, unsaved object.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[SRRepo]
	public class FieldOperationGroundTruthDataRepository : IFieldOperationGroundTruthDataRepository
	{
		private CRDataContext _dataContext;

		public FieldOperationGroundTruthDataRepository(CRDataContext dataContext)
		{
			_dataContext = dataContext;
		}

		public IFieldOperationGroundTruthData GetByID(Guid id)
		{
			return new FieldOperationGroundTruthData(_dataContext.UserDBInfo, id);
		}

		public IFieldOperationGroundTruthData CreateNew()
		{
			return new FieldOperationGroundTruthData(_dataContext.UserDBInfo);
		}
	}
}
