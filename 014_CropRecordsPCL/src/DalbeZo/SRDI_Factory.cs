using CropRecordsPCL;
using System;

namespace DalbeZo
{
    /// <summary>
    /// Factory that resolves an instance of <typeparamref name="T"/> from the service provider on demand.
    /// </summary>
    [SRDISingleton]
    public class SRDI_Factory<T>
    {
        private readonly IServiceProvider _serviceProvider;

        public SRDI_Factory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public T GetService()
        {
            // GetService on IServiceProvider returns null when nothing is registered, so the
            // result may be null for reference types and the cast throws for value types.
            return (T)_serviceProvider.GetService(typeof(T));
        }
    }
}
