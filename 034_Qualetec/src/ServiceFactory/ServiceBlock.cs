/*
 * Static front over one static QualetecContainer: RegisterType maps TFrom to TTo in it, and
 * Resolve asks it for a T.
 */
using ValroRen;

namespace Qualetec.ServiceFactory
{
    public static class ServiceBlock
    {
        private static readonly IQualetecContainer container = new QualetecContainer();

        public static void RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            container.RegisterType<TFrom, TTo>();
        }

        public static T Resolve<T>()
        {
            return container.Resolve<T>();
        }
    }
}
