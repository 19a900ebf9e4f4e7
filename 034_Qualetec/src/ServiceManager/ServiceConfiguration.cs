/*
 * Describes one service: the assembly to load, the class to create, and the contract type it
 * resolves under.
 */
using System;

namespace Qualetec.ServiceManager
{
    public class ServiceConfiguration
    {
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public Type ContractType { get; set; }
    }
}
