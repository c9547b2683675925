/*
 * Adapts an Action to ICommand: Execute invokes the delegate passed to the constructor.
 */
using System;

namespace Rennevio.Mobile.UI.Commanding
{
    public class DelegateCommand : ICommand
    {
        private Action _onExecute;

        public DelegateCommand(Action onExecute)
        {
            _onExecute = onExecute;
        }

        public void Execute()
        {
            _onExecute();
        }
    }
}
