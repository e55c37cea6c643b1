/*
 * Carries one boundary-generation message and whether it is only a warning; the parameterless and
 * message-only constructors leave Warning false, and ErrorMessage starts empty.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator
{
    public class BoundaryGeneratorError
    {
        public bool Warning { get; set; }

        public string ErrorMessage { get; set; } = "";

        public BoundaryGeneratorError()
        {
        }

        public BoundaryGeneratorError(string errorMessage)
        {
            Warning = false;
            ErrorMessage = errorMessage;
        }

        public BoundaryGeneratorError(bool warning, string errorMessage)
        {
            Warning = warning;
            ErrorMessage = errorMessage;
        }
    }
}
