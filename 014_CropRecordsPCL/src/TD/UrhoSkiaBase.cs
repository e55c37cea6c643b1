/*
 * Runs the dispose pattern: public Dispose calls the virtual overload and then suppresses
 * finalisation, and a flag makes later calls do nothing.
 */
using System;

namespace CropRecordsPCL.TD
{
    public class UrhoSkiaBase : System.IDisposable
    {
        bool disposed = false;


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {

            if (this.disposed)
                return;

            this.disposed = true;
        }
    }
}
