using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteCategoryCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteCategoryCommand" /> class.
        /// </summary>
        /// <param name="obj">IItemCategory</param>
        public DeleteCategoryCommand(IItemCategory obj)
        {

            this.obj = obj;
        }

        /// <summary>
        /// Execute method to be implemented by the commands if they need to change the state of the system.
        /// </summary>
        /// <param name="system">Object on which the command needs to perform.</param>
        /// <returns>Object result of the command execution.</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            IItemCategory category = dorlaBexSystem.ItemCategories[this.obj.Id];
            if (category == null)
            {
                throw new RecordNotFoundException("Category");
            }
            else
            {
                return dorlaBexSystem.ItemCategories.Remove(category);
            }
        }

        /// <summary>
        /// Object Variable (IItemCategory)
        /// </summary>
        private IItemCategory obj;

    }
}
