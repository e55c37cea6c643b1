/*
 * Asynchronous list, create, get and delete calls for ElnoRexAiModel records. Create returns a
 * collection while get and delete each return one model, and both of those take a whole model
 * rather than a key.
 */
using CropRecordsPCL.Models.ElnoRex;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
	/// <summary>
	/// Server calls for ElnoRex detection models.
	/// </summary>
	public interface IElnoRexAiModelsServerRequest
	{
		Task<IEnumerable<ElnoRexAiModel>> GetElnoRexAiModels();

		Task<IEnumerable<ElnoRexAiModel>> CreateElnoRexAiModel(ElnoRexAiModel aiModel);

		Task<ElnoRexAiModel> GetElnoRexAiModelByString(ElnoRexAiModel aiModel);

		Task<ElnoRexAiModel> DeleteElnoRexAiModelByString(ElnoRexAiModel detectionType);
	}
}
