/*
 * Pairs a success flag with a list of error messages.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS
{
    public class SetBytesResult
    {
        public Boolean Success;
        public List<String> Errors = new List<string>();
    }
}
