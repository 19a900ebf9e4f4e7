/*
 * Fills an entity display-name text box with a name looked up by the control's EntityId, using a
 * service call chosen by its EntityType. InitializeData sends customers and suppliers to their own
 * lookups, does nothing for companies and throws for any other type. Each lookup rejects an empty
 * id, calls its service and writes the first returned name into the control's Text only when the
 * response reports success.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Windows.Common;
using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;

namespace Qualetec.Windows.Desktop.Controls.Entity.Controllers
{
    internal class EntityDisplayNameTextBoxController
    {
        private EntityDisplayNameTextBox _control;

        public EntityDisplayNameTextBoxController(EntityDisplayNameTextBox control)
        {
            _control = control;
        }

        internal void InitializeData()
        {
            switch (_control.EntityType)
            {
                case TordeMex.EntityType.Customer:
                    InitializeCustomerData();
                    break;
                case TordeMex.EntityType.Supplier:
                    InitializeSupplierData();
                    break;
                case TordeMex.EntityType.Company:
                    // Company entities get no lookup, so Text keeps whatever value it already had.
                    break;
                default:
                    // Every other entity type ends here, with the enum member's name as the
                    // exception message.
                    throw new NotSupportedException(Enum.GetName(typeof(TordeMex.EntityType), _control.EntityType));
            }
        }

        private void InitializeCustomerData()
        {
            Guid customerId = _control.EntityId;
            if (customerId.Equals(Guid.Empty))
            {
                throw new ArgumentException("EntityId");
            }
            FindCustomerSummaryRequest request = new FindCustomerSummaryRequest();
            request.CustomerIds = new Guid[] { _control.EntityId };
            // The flag is true only when the requested id equals the session's cash sales customer
            // id.
            request.IncludeCashSalesCustomer = (_control.EntityId == ApplicationSession.CashSalesCustomerId);
            request.IncludeInActive = true;
            FindCustomerSummaryResponse response = Agent.AccountReceivableService.FindCustomerSummary(request);
            if (response.Success)
            {
                // On a failed response Text is left unchanged; First() throws if a successful
                // response holds no customers.
                _control.Text = response.Customers.First().CustomerName;
            }
        }

        private void InitializeSupplierData()
        {
            if (_control.EntityId.Equals(Guid.Empty))
            {
                throw new ArgumentException("EntityId");
            }
            // The supplier id is passed as ParentId of a name-summary request instead of as a list
            // of ids.
            var response = Agent.AccountPayableService.FindSupplierNameSummary(
                new FindEntitySummaryNameRequest { ParentId = _control.EntityId });
            if (response.Success)
            {
                _control.Text = response.EntityNames.First().Description;
            }
        }
    }
}
