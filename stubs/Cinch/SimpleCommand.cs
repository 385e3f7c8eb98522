// Stand-in for Cinch (not served by any registry): only what MusicManager calls.
using System;
using System.Windows.Input;

namespace Cinch
{
    /// <summary>
    /// A command that runs an action, handing it the parameter as T2. It can always execute.
    /// </summary>
    public class SimpleCommand<T1, T2> : ICommand
    {
        private readonly Action<T2> execute;

        public SimpleCommand(Action<T2> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute((T2)parameter);
        }
    }

    /// <summary>
    /// What a command bound to an event receives: the event's sender and args, the command and
    /// its parameter.
    /// </summary>
    public class EventToCommandArgs
    {
        public EventToCommandArgs(object sender, ICommand commandRan, object commandParameter, EventArgs eventArgs)
        {
            Sender = sender;
            CommandRan = commandRan;
            CommandParameter = commandParameter;
            EventArgs = eventArgs;
        }

        public object Sender { get; private set; }
        public ICommand CommandRan { get; private set; }
        public object CommandParameter { get; private set; }
        public EventArgs EventArgs { get; private set; }
    }
}
