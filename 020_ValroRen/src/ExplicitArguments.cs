/*
 * Wraps a dictionary of named argument values and returns that same dictionary instance through a
 * read-only property.
 */
using System.Collections.Generic;


namespace ValroRen
{
    public class ExplicitArguments
    {
        IDictionary<string, object> _args;
        public ExplicitArguments(IDictionary<string, object> args)
        {
            _args = args;
        }

        public IDictionary<string, object> Arguments 
        { 
            get
            {
                return _args;
            }
        }
    }
}
