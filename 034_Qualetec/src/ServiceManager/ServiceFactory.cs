/*
 * Gives typed static access to the shared ServiceLocator: Instance resolves T without arguments,
 * and CreateInstance passes constructor arguments.
 */
namespace Qualetec.ServiceManager
{
    public class ServiceFactory<T>
    {
        public static T Instance
        {
            get { return ServiceLocator.Resolve<T>(); }
        }

        public static T CreateInstance(params object[] args)
        {
            return ServiceLocator.Resolve<T>(args);
        }
    }
}
