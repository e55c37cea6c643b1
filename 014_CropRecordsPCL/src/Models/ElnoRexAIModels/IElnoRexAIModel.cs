/*
 * Describes an AI model entry by its path and description, with read-write active and uploaded
 * flags.
 */
namespace CropRecordsPCL.Models.ElnoRexAIModels
{
    public interface IElnoRexAIModel
    {
        string ModelPath { get; set; }
        string Description { get; set; }
        bool Active { get; set; }
        bool Uploaded { get; set; }
    }
}
