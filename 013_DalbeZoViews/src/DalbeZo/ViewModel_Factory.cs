/*
 * Resolves a T from the injected IServiceProvider on each GetViewModel call, casting whatever the
 * provider returns for typeof(T).
 */
using System;

namespace DalbeZo
{
    [CropRecordsPCL.SRDISingleton]
    public class ViewModel_Factory<T>
    {
        IServiceProvider _serviceProvider;

        public ViewModel_Factory(IServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
        }

        public T GetViewModel() => (T)_serviceProvider.GetService(typeof(T));
    }
}
