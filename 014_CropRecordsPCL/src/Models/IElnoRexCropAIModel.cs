using System;

namespace CropRecordsPCL.Models
{
	/// <summary>
	/// The contract to be implemented by all Swat Cam crops which use an 'AI' model to detect it.
	/// </summary>
	public interface IElnoRexCropAIModel
	{
		/// <summary>
		/// The ID of this instance of an AI model for the crop.
		/// </summary>
		Guid CropAIModelID { get; set; }
		/// <summary>
		/// The path to the crop specific AI model.
		/// </summary>
		String AIModelPath { get; set; }
		/// <summary>
		/// The type of detection the AI model is to be performed on for the given crop.
		/// </summary>
		String DetectionType { get; set; }
		/// <summary>
		/// The corresponding shape key to the AI model residing in the index file.
		/// </summary>
		String ShapeKey { get; set; }
		/// <summary>
		/// The ID of the crop the AI model is to be performed on.
		/// </summary>
		Guid CropID { get; set; }


		/// <summary>
		/// Indicates whether or not the AI model is to identify or exclude, crops that are represented by this AI model.
		/// </summary>
		Boolean IsCropType { get; set; }

	}
}
