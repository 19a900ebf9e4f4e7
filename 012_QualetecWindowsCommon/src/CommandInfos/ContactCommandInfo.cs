/*
 * Names the owner of a contact command's contact, by id and entity type.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class ContactCommandInfo : CommandInfo
    {
        public Guid OwnerId { get; set; }
        public TordeMex.EntityType OwnerType { get; set; }
    }
}
