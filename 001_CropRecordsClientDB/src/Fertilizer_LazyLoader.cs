/*
 * Caches fertilizers by ID in front of the repository for the life of this instance, until entries
 * are removed or the cache is emptied.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Use this for the in app work
	/// </summary>
	[CropRecordsPCL.SRDITransientAsInterfaces]
	public class Fertilizer_LazyLoader : IFertilizer_LazyLoader
	{
		private readonly IFertilizerRepository _repo;
		private Dictionary<Guid, IFertilizer> _fertilizers;

		public Fertilizer_LazyLoader(IFertilizerRepository fertilizerRepository)
		{
			_repo = fertilizerRepository;
			_fertilizers = new Dictionary<Guid, IFertilizer>();
		}

		/// <summary>
		/// A miss asks the repository and caches whatever it returns, so later calls for that ID
		/// return the same object without another query.
		/// </summary>
		public IFertilizer GetByID(Guid fertilizerID)
		{
			if (_fertilizers.ContainsKey(fertilizerID))
			{
				return _fertilizers[fertilizerID];
			}
			else
			{
				return _fertilizers[fertilizerID] = _repo.GetByID(fertilizerID);
			}
		}

		/// <summary>
		/// Removing an absent ID does nothing.
		/// </summary>
		public void RemoveByID(Guid fertilizerID)
		{
			_fertilizers.Remove(fertilizerID);
		}

		public void Empty()
		{
			_fertilizers.Clear();
		}
	}
}
