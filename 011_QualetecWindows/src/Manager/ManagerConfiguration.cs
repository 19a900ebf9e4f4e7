/*
 * Describes one manager: the assembly file to load, the class name inside it, and the contract
 * type callers resolve it by.
 */
using System;

namespace Qualetec.Windows.Manager
{
    public class ManagerConfiguration
    {
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public Type ContractType { get; set; }
    }
}
