/*
 * Hands out DelegateCommandWithTryCatchDI instances. Each one is resolved from the service
 * provider and then given the function it should run.
 */
using CropRecordsPCL;
using System;
using System.Threading.Tasks;

namespace CropRecordsWPF
{
    [SRDITransient]
    public class DelegateCommand_Factory
    {
        public DelegateCommand_Factory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public DelegateCommandWithTryCatchDI GetDelegateCommand(Func<Task> func)
        {
            // If the type is not registered, GetService returns null and the SetFunc call below
            // throws NullReferenceException.
            var command = (DelegateCommandWithTryCatchDI)_serviceProvider.GetService(typeof(DelegateCommandWithTryCatchDI));
            command.SetFunc(func);
            return command;
        }

        readonly IServiceProvider _serviceProvider;
    }
}
