/*
 * Hands out Fertilizer objects bound to the user database held by the injected CRDataContext. It
 * also lists all fertilizers on a thread-pool task.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDISingletonAsInterfaces]
	public class FertilizerRepository : IFertilizerRepository
	{
		private readonly CRDataContext _context;

		public FertilizerRepository(CRDataContext crDataContext)
		{
			_context = crDataContext;
		}

		/// <summary>
		/// Loads at once; a missing ID still yields an object, with only that ID set.
		/// </summary>
		public IFertilizer GetByID(Guid id)
		{
			return new Fertilizer(_context.UserDBInfo, id);
		}

		public IFertilizer CreateNew()
		{
			return new Fertilizer(_context.UserDBInfo);
		}

		public async Task<IEnumerable<IFertilizer>> Fertilizers()
		{
			return await Task.Run(() => Common.Fertilizers(_context.UserDBInfo));
		}
	}
}
