/*
 * Disposable contract: register type mappings, then resolve instances, optionally with constructor
 * arguments.
 */
using System;

namespace ValroRen
{
    public interface IQualetecContainer : IDisposable
    {
        void RegisterType<TFrom, TTo>() where TTo : TFrom;
        T Resolve<T>();
        T Resolve<T>(params object[] args);
    }
}
