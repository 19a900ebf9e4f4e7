/*
 * Generic access point that asks ManagerLocatorHelper to resolve a T manager each time Instance is
 * read.
 */
namespace Qualetec.Windows.Manager
{
    public class ManagerFactory<T>
    {
        public static T Instance
        {
            get { return ManagerLocatorHelper.Resolve<T>(); }
        }
    }
}
