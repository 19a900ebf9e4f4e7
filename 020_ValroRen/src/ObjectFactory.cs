/*
 * Builds objects by reflection with Activator.CreateInstance, using static methods and no shared
 * state. GetNamedInstance looks up one assembly, either already loaded or read from a .dll file,
 * and creates the first type there that is assignable to T and has the given simple name. Resolve
 * instead scans every .dll beside this library for the first concrete class assignable to T, and
 * creates T itself when none is found. Assemblies read from disk are also loaded into the current
 * AppDomain.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace ValroRen
{
    public class ObjectFactory
	{
        /// <summary>
        /// Creates an instance of the named type found in the given assembly
        /// </summary>
        /// <typeparam name="T">The Instance type</typeparam>
        /// <param name="instanceName">the name of the Instance</param>
        /// <param name="assemblyName">the name of the assembly</param>
        public static T GetNamedInstance<T>(string instanceName, string assemblyName)
        {
            Type type = typeof (T);
            Type foundType = FindInstancesIn(type, instanceName, assemblyName).FirstOrDefault();
            if(foundType == null)
            {
                throw new Exception("the instance or the assembly specified could not be found");
            }
            return (T)Activator.CreateInstance(foundType);
        }

        public static T Resolve<T>()
		{
			Type typeToResolveTo = typeof(T);

            Type typeToCreate = GetTypeToCreate(typeToResolveTo);

			// With no match in any scanned file, T itself is created, so it must then be a
			// concrete class with a parameterless constructor.
			return (T)Activator.CreateInstance(typeToCreate ?? typeToResolveTo);
		}

        public static T Resolve<T>(params object[] args)
        {
            Type typeToResolveTo = typeof(T);
            Type typeToCreate = GetTypeToCreate(typeToResolveTo);

            // The args pick which constructor Activator calls, on the found type or on T.
            return (T)Activator.CreateInstance(typeToCreate ?? typeToResolveTo, args);
        }

        private static Type GetTypeToCreate(Type type)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            string assemblyName = Path.GetFileName(assembly.Location);
            // Stripping the file name from the location leaves its folder, e.g.
            // "C:\app\ValroRen.dll" becomes "C:\app\".
            string[] dlls = Directory.GetFiles(assembly.Location.Replace(assemblyName, ""), "*.dll");
            Type typeToCreate = null;
            if (dlls != null)
            {
                // The enumeration is lazy, so FirstOrDefault stops loading files once one of them
                // yields a match.
                typeToCreate = GetTypeToCreateFromFiles(dlls, type).FirstOrDefault();
            }
            return typeToCreate;
        }

        private static IEnumerable<Type> GetTypeToCreateFromFiles(string[] dlls, Type type)
        {
            foreach (string dll in dlls)
            {
                // A full path never equals a loaded assembly's display name, so this always goes
                // on to Load.
                var assembly = GetAssemblyForNamespace(dll);
                // Load returns null for files that are not .NET assemblies, and those files are
                // skipped.
                if (assembly == null) continue;
                // A concrete T defined in the scanned file matches itself, since a type is
                // assignable from itself.
                var typeToCreate = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t)).FirstOrDefault();
                if (typeToCreate != null)
                {
                    yield return typeToCreate;
                }
            }
        }

		public static T GetInstance<T>()
		{
            Type type = typeof(T);
			return (T)Activator.CreateInstance(type);
		}

        public static object GetInstance(Type targetType, object[] args)
        {
            return Activator.CreateInstance(targetType, args);
        }

		/// <summary>
		/// Matches on the simple Name without the namespace, so types in different namespaces with
		/// the same name can all match, and the caller keeps only the first in GetTypes order.
		/// </summary>
		static IEnumerable<Type> FindInstancesIn(Type type, string instanceName, string assemblyName)
		{
            var assembly = GetAssemblyForNamespace(assemblyName);
            if (assembly != null)
            {
                Type[] types = assembly.GetTypes();
                foreach (Type foundType in types)
                {
                    if (type.IsAssignableFrom(foundType) &&
                        foundType.Name == instanceName)
                    {
                        yield return foundType;
                    }
                }

            }
		}
	
        static Assembly GetAssemblyForNamespace(string assemblyName)
        {
            // A loaded assembly is found only when given its full display name; a bare file name
            // or path falls through to Load.
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().AsEnumerable().Where(x => x.FullName == assemblyName).FirstOrDefault();
            if (assembly != null) return assembly;
            return Load(assemblyName);
        }

        static Assembly Load(string assemblyName)
        {
            Assembly assembly = null;

            // A name with no folder, such as "Lib.dll", gets resolved against the folder of this
            // executing assembly.
            if (Path.GetDirectoryName(assemblyName) == "") assemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyName);

            // The suffix test is case-sensitive, so only a file that exists and ends in lowercase
            // ".dll" is loaded.
            if (File.Exists(assemblyName) && (assemblyName.Substring(assemblyName.Length - 4, 4) == ".dll"))
            {
                try
                {
                    assembly = Assembly.LoadFile(assemblyName);
                }
                catch (BadImageFormatException)
                {
                    return null;
                }
                if (assembly != null) AppDomain.CurrentDomain.Load(assembly.GetName());
            }
            return assembly;
        }
	}
}
