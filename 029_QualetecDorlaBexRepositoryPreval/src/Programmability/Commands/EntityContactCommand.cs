/*
 * An empty internal class with no state; unlike the other commands, it does not implement
 * ICommand.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    internal class EntityContactCommand
    {
        public EntityContactCommand()
        {
        }
    }
}
