/*
 * Reaches sample names two ways. An async repository over the properties type finds one by field
 * ID and sample name. A sync one looks a name up by Guid or matches a raw name string within a
 * company, returning SampleNameMatch results.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
	public interface ISoilTestSampleNameAsyncRepository : IAsyncRepository<ISoilTestSampleNameProperties>
	{
		/// <summary>
		/// The cancellation token is nullable and defaults to null, so callers may omit it.
		/// </summary>
		Task<ISoilTestSampleNameProperties> GetBySampleNameAsync(Guid fieldId, string sampleName, System.Threading.CancellationToken? cancellationToken = null);
	}
	public interface ISoilTestSampleNameRepository
	{
		ISoilTestSampleNameProperties GetByID(Guid id);
		List<SampleNameMatch> FindMatchingSampleNames(ICompany company, string soilTestSampleNameRaw);
	}
}
