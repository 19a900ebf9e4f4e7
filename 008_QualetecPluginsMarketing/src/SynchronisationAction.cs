/*
 * One entry raised through ProcessAction, holding a unique id, an action name, a description and a
 * state.
 */
using System;

namespace Qualetec.Plugins.Marketing
{
    public class SynchronisationAction
    {
        public Guid Id { get; set; }

        public string Action { get; set; }

        public String Description { get; set; }

        public ActionState State { get; set; }
    }
}
