/*
 * Looks up an ISoilTest by its Guid or creates a new one.
 */
using System;

namespace CropRecordsPCL.Models
{
	public interface ISoilTestRepository
	{
		ISoilTest GetByID(Guid id);

		ISoilTest CreateNew();
	}
}
