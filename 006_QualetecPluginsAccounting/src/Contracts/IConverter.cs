/*
 * Generic contract that turns one source object into a destination object.
 */
using System;

namespace Qualetec.Plugins.Accounting.Contracts
{
    public interface IConverter<TSource, TDestination>
    {
        TDestination Convert(TSource source);
    }
}
