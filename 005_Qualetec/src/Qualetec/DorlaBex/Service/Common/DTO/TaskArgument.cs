/*
 * Declares an EventArgs subclass that adds no data of its own.
 */
using System;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    public class TaskArgument : EventArgs
    {
    }
}
