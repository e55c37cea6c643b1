/*
 * Gathers processor and memory details on the first call and returns the same cached object on
 * every later call.
 */
using CropRecordsPCL.Helper;

namespace DalbeZo
{
    public static class GlobalState
    {
        private static ProcessorInformation _processorInformation;

        public static ProcessorInformation ProcessorInformation()
        {
            return _processorInformation ?? (_processorInformation = ProcessorInformation_Manager_Windows.GetVersionAndProcessorInformation());
        }
    }
}
