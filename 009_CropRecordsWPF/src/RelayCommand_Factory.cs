/*
 * Resolves an IRelayCommandDI<T> from the service provider and assigns it the async function to
 * run.
 */
using CropRecordsPCL;
using System;
using System.Threading.Tasks;

namespace CropRecordsWPF;

[SRDITransient]
public class RelayCommand_Factory
{
    public RelayCommand_Factory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IRelayCommandDI<T> GetRelayCommand<T>(Func<T, Task> func)
    {
        var command = (IRelayCommandDI<T>)_serviceProvider.GetService(typeof(IRelayCommandDI<T>));
        // The second SetAction argument is always null from this factory.
        command.SetAction(func, null);
        return command;
    }

    readonly IServiceProvider _serviceProvider;
}
