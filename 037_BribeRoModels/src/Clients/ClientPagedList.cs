/*
 * One page of clients: clients_total gives the overall count, clients holds this page's entries,
 * and page carries the page count and number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BribeRo.Models.Clients
{
    [DataContract]
    public class ClientPagedList : ResponseBase
    {
        [DataMember(Name = "clients_total")]
        public int ClientsTotal { get; set; }

        [DataMember(Name = "clients")]
        public List<Client> Clients { get; set; }

        [DataMember(Name = "page")]
        public PageModel Page { get; set; }
    }
}
