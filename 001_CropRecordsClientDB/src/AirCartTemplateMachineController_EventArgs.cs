/*
 * Carries the row ID and template ID of a changed air cart template machine controller.
 */
using System;

namespace CropRecordsClientDB
{
    public class AirCartTemplateMachineController_EventArgs : CR_EventArgs
    {
        public Guid AirCartTemplateID = Guid.Empty;
        public Guid AirCartTemplateMachineControllerID = Guid.Empty;
    }
}
