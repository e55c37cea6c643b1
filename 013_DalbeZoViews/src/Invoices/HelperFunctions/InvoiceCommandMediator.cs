/*
 * Relays invoice commands as a stream. OnNotify pushes each event to every current subscriber of
 * CommandExecuted, and AsObservable stops callers from casting back to the subject to publish.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DalbeZo.Views.Invoices.HelperFunctions
{
	public class InvoiceCommandMediator
	{
		private readonly Subject<CommandMediatorEventArgs> _commandSubject = new Subject<CommandMediatorEventArgs>();

		public IObservable<CommandMediatorEventArgs> CommandExecuted => _commandSubject.AsObservable();

		public void OnNotify(CommandMediatorEventArgs eventArgs)
		{
			_commandSubject.OnNext(eventArgs);
		}
	}

	public class CommandMediatorEventArgs
	{
		public CommandMediatorEventArgs(object parameter, string commandName)
		{
			Parameter = parameter;
			CommandName = commandName;
		}

		public object Parameter { get; }
		public string CommandName { get; }
	}
}
