/*
 * Adds an SMS template to the system state as a serializable prevalence command. The template is
 * validated when the command is built, and at execution any template whose TemplateName matches
 * one already stored is rejected.
 */
using System.Linq;
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    using System;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.Exceptions;
    using Qualetec.Validation;

    /// <summary>
    /// AddSmsTemplateCommand
    /// </summary>
    [Serializable]
    public class AddSmsTemplateCommand : ICommand
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSmsTemplateCommand" /> class.
        /// </summary>
        /// <param name="obj">ISmsTemplate</param>
        public AddSmsTemplateCommand(ISMSTemplate obj)
        {
            // Validation runs at construction, so an invalid template fails before the command is
            // ever executed against the system.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #endregion

        #region ICommand Implementation

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            // No comparer is given, so string names match exactly and case-sensitively, unlike the
            // case-insensitive checks in the vehicle commands.
            if ((system as DorlaBexSystem).SmsTemplates.Any(f => f.TemplateName.Equals(obj.TemplateName)))
            {
                throw new DuplicateRecordException("SMS template");
            }

            dorlaBexSystem.SmsTemplates.Add(obj);
            // True comes back only after the add; a duplicate leaves through the exception
            // instead.
            return true;
        }

        #endregion

        #region Variables declaration

        /// <summary>
        /// Object Variable (ISmsTemplate)
        /// </summary>
        private ISMSTemplate obj;

        #endregion
    }
}
