using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// A command on a record that opens no form: once the holder allows it and the record's lock
    /// is had, the caller's service call runs, and the lock is released after it.
    /// </summary>
    public abstract class AutoCommand
    {
        protected AutoCommand(Guid key)
        {
            Key = key;
        }

        public IAutoManager Manager { get; set; }

        public Guid Key { get; private set; }

        public virtual void Execute(ExecuteService<Agent> function)
        {
            if (IsOkToProceed() && Manager.AquireLock(Key))
            {
                try
                {
                    function(new Agent());
                }
                finally
                {
                    Manager.ReleaseLock(Key);
                }
            }
        }

        protected abstract bool IsOkToProceed();
    }

    /// <summary>
    /// Deletes a record through the caller's service call, unless the record is open in a form
    /// here or the user lacks the privilege.
    /// </summary>
    public class DeleteCommand : AutoCommand
    {
        public DeleteCommand(Guid id)
            : base(id)
        {
        }

        protected override bool IsOkToProceed()
        {
            return Manager.CurrentForm.IsOkToShowDeleteForm(Key);
        }
    }
}
