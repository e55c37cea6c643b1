/*
 * Caches blends by id for the life of this object and asks the repository only on the first
 * GetByID for each id. RemoveByID and Empty drop entries, so the next request reads again.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Use this for the in app work; like Fertilizer_LazyLoader, for blends.
	/// </summary>
	[CropRecordsPCL.SRDITransientAsInterfaces]
	public class Blend_LazyLoader : IBlend_LazyLoader
	{
		private readonly IBlendRepository _repo;
		private Dictionary<Guid, IBlend> _blends;

		public Blend_LazyLoader(IBlendRepository blendRepository)
		{
			_repo = blendRepository;
			_blends = new Dictionary<Guid, IBlend>();
		}

		public IBlend GetByID(Guid blendID)
		{
			if (_blends.TryGetValue(blendID, out var blend))
			{
				return blend;
			}

			// A null from the repository is cached too.
			return _blends[blendID] = _repo.GetByID(blendID);
		}

		public void RemoveByID(Guid blendID)
		{
			_blends.Remove(blendID);
		}

		public void Empty()
		{
			_blends.Clear();
		}
	}
}
