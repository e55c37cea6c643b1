/*
 * Declares two Exception subclasses that add no members; each forwards its message and inner
 * exception to the base class, so callers can tell the failures apart only by type.
 */
using System;

namespace CropRecordsPCL.ClimateFieldView
{
    public class TooManyRequestsException : Exception
    {
        public TooManyRequestsException() { }
        public TooManyRequestsException(string message) : base(message) { }
        public TooManyRequestsException(string message, Exception inner) : base(message, inner) { }
    }

    public class InternalServerError : Exception
    {
        public InternalServerError() { }
        public InternalServerError(string message) : base(message) { }
        public InternalServerError(string message, Exception inner) : base(message, inner) { }
    }
}
