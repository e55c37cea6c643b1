/*
 * Holds a Guid ID, settable after its empty constructor runs.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class CRObject
    {
        public Guid ID { get; set; }

        public CRObject()
        {

        }
    }
}
