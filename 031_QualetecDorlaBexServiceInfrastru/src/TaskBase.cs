/*
 * Abstract base for tasks that holds the TaskRun given at construction and a SessionId that
 * callers set, and makes subclasses implement Run and RunReport.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Infrastructure
{
    internal abstract class TaskBase
    {
        protected TaskRun TaskRun { get; private set; }

        internal Guid SessionId { get; set; }

        protected TaskBase(TaskRun taskRun)
        {
            this.TaskRun = taskRun;
        }

        internal abstract void Run();
        
        internal abstract string RunReport();

        protected bool IsCancelRequested()
        {
            return false;
        }
    }
}
