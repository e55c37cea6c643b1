/*
 * Asynchronous image calls: listing filters by a date range plus farm and field Guids, create
 * returns a collection, and get or delete take a whole ElnoRexImageModel and return one.
 */
using CropRecordsPCL.Models.ElnoRex;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
	/// <summary>
	/// Server calls for ElnoRex images.
	/// </summary>
	public interface IElnoRexImageServerRequest
	{
		Task<IEnumerable<ElnoRexImageModel>> GetElnoRexImages(DateTime startDate, DateTime endDate, Guid farmId, Guid fieldId);

		Task<IEnumerable<ElnoRexImageModel>> CreateElnoRexImage(ElnoRexImageModel imageModel);

		Task<ElnoRexImageModel> GetElnoRexImageByString(ElnoRexImageModel imageModel);

		Task<ElnoRexImageModel> DeleteElnoRexImageByString(ElnoRexImageModel imageModel);
	}
}
