/*
 * Stands in for the QualetecOnline API client (the online vehicle/SMS/account service cannot be had here).
 * A prepared call; Execute() runs it against the local store (see LocalStore).
 */
using System;

namespace Qualetec.QualetecOnline.Api
{
    public class ApiCall<T>
    {
        private readonly Func<T> call;

        public ApiCall(Func<T> call)
        {
            this.call = call;
        }

        public T Execute()
        {
            return call();
        }
    }
}
