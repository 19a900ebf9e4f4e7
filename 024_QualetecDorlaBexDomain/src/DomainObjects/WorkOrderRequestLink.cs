/*
 * Ties a work order, identified by Guid, to a request identified by an integer ProviderId and a
 * ProviderPurchaseOrderId string, with the request status and related information kept as free
 * text.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class WorkOrderRequestLink : DomainObject, IWorkOrderRequestLink
    {
        private int _providerId;
        private string _providerPurchaseOrderId;
        private Guid _workOrderId;
        /// <summary>
        /// RequestStatus is a free string rather than an integer status id as on PurchaseOrder and
        /// Quote, so any text is accepted.
        /// </summary>
        private string _requestStatus;
        private string _relatedInformation;


        public int ProviderId 
        {
            get { return _providerId; }
            set { _providerId = value; }
        }

        public string ProviderPurchaseOrderId 
        {
            get { return _providerPurchaseOrderId; }
            set { _providerPurchaseOrderId = value; }
        }

        public Guid WorkOrderId 
        {
            get { return _workOrderId; }
            set { _workOrderId = value; }
        }


        public string RequestStatus 
        {
            get { return _requestStatus; }
            set { _requestStatus = value; }
        }

        public string RelatedInformation 
        {
            get { return _relatedInformation; }
            set { _relatedInformation = value; }
        }
    }
}
