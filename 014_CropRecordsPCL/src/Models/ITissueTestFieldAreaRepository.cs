/*
 * Resolves a tissue test field area's Guid from its name text.
 */
using System;

namespace CropRecordsPCL.Models
{
	public interface ITissueTestFieldAreaRepository
	{
		Guid GetTissueTestFieldAreaIDByName(string fieldArea);
	}
}
