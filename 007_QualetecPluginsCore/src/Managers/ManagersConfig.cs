/*
 * Describes two manager types as ManagerConfiguration entries, each holding the absolute path of a
 * DLL, a namespace-qualified class name string and a contract interface type.
 * GetManagerConfigurations gathers them into a list, building new entry objects on each call
 * through the private properties.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Qualetec.Windows.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Plugins.Core.Managers
{
    public class ManagersConfig
    {
        /// <summary>
        /// Returns a new list each call, with the booking entry first and the GST entry second.
        /// </summary>
        public List<ManagerConfiguration> GetManagerConfigurations()
        {
            return new List<ManagerConfiguration>
                       {
                           this.BookingManagerConfig,
                           this.GstManagerConfig
                       };
        }

        /// <summary>
        /// AssemblyName joins the directory of the currently executing assembly with the DLL file
        /// name, so the resulting path points beside this assembly rather than at the working
        /// directory.
        /// </summary>
        private ManagerConfiguration BookingManagerConfig
        {
            get
            {
                return new ManagerConfiguration
                           {
                               AssemblyName =
                                   Path.Combine(
                                       Path.GetDirectoryName(
                                           Assembly.GetExecutingAssembly().Location),
                                       "Qualetec.Windows.Manager.dll"),
                               ClassName = "Qualetec.Windows.Manager.Booking.BookingManager",
                               ContractType = typeof(IBookingManager)
                           };
            }
        }

        /// <summary>
        /// Uses the same DLL path as the booking entry and differs only in class name and contract
        /// type.
        /// </summary>
        private ManagerConfiguration GstManagerConfig
        {
            get
            {
                return new ManagerConfiguration
                       {
                           AssemblyName =
                               Path.Combine(
                                   Path.GetDirectoryName(
                                       Assembly.GetExecutingAssembly().Location),
                                   "Qualetec.Windows.Manager.dll"),
                           ClassName = "Qualetec.Windows.Manager.GST.GSTReturnManager",
                           ContractType = typeof(IGSTReturnManager)
                       };
            }
        }
    }
}
