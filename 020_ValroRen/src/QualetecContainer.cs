/*
 * Keeps an in-memory list of registered source-to-target type pairs. Resolve finds the first pair
 * whose source is exactly T and constructs its target with Activator, optionally with constructor
 * arguments. Unregistered types throw ArgumentException. Dispose drops the list, after which
 * registering or resolving throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace ValroRen
{
    public class QualetecContainer : IQualetecContainer
    {
        class RegisteredObject
        {
            public RegisteredObject(Type from, Type to)
            {
                From = from;
                To = to;
            }

            public Type From { get; set; }
            public Type To { get; set; }
        }

        private List<RegisteredObject> _registeredObjects;


		public QualetecContainer()
        {
            _registeredObjects = new List<RegisteredObject>();
        }

        public void RegisterType<TFrom, TTo>() where TTo : TFrom 
        {
            // Duplicates are kept, and because Resolve takes the first match, the earliest
            // registration for a source type wins.
            _registeredObjects.Add(new RegisteredObject(typeof(TFrom), typeof(TTo)));
        }

        public T Resolve<T>()
        {
            // Uses exact type equality, not assignability, so only the precise registered source
            // type resolves.
            var typeToCreate = _registeredObjects.Where(o => o.From == typeof(T)).FirstOrDefault();
            if(typeToCreate != null)
            {
                return (T)Activator.CreateInstance(typeToCreate.To);
            }
            throw new ArgumentException("the type has not been registered in the container");
        }

        public T Resolve<T>(params object[] args)
        {
            var typeToCreate = _registeredObjects.Where(o => o.From == typeof(T)).FirstOrDefault();
            if (typeToCreate != null)
            {
                return (T)Activator.CreateInstance(typeToCreate.To, args);
            }
            throw new ArgumentException("the type has not been registered in the container");
        }

        public void Dispose()
        {
            _registeredObjects = null;
        }
    }
}
