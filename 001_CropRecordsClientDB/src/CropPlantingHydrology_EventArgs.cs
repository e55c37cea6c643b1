/*
 * Event arguments that add one crop planting id to CR_EventArgs, defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    
    public class CropPlantingHydrology_EventArgs : CR_EventArgs
    {                              
        
		public  Guid CropPlantingID =  Guid.Empty;
		
    }




}
