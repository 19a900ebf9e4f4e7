/*
 * Takes a parts order from a work order through to a supplier purchase order. The test sets the
 * Partstrader login preferences and adds a customer, a vehicle, an open work order and one part
 * line. It then asks the service to create a job for that line. Acting for the supplier, it edits
 * the job's JSON file in the folder beside the job type's assembly, marking the job ordered with
 * one order. SynchronizeData reads that file back as an order record, and
 * SaveAsQualetecPurchaseOrder turns the record into a purchase order. The test then checks the
 * purchase order's totals, its supplier and its lines.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class PartsTraderTests
    {
        [Fact]
        public void AnOrderPlacedOnAPartsTraderJobBecomesAPurchaseOrder()
        {
            TestServer.SignInAdministrator();
            // The test config names no PartsTraderDataFolder, so the stand-in keeps its jobs next to its assembly.
            var folder = Path.Combine(Path.GetDirectoryName(typeof(Qualetec.PartsTrader.Api.V1.JobResource).Assembly.Location), "PartsTrader");
            // Finds the user name and password preferences by description, and each Single fails
            // if its description is absent. The whole list is then written back.
            var prefs = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)TordeMex.PreferenceType.Partstrader }).PreferenceValues;
            prefs.Single(p => p.PreferenceDescription == "PartstraderUserName").Value = "repairer";
            prefs.Single(p => p.PreferenceDescription == "PartstraderPassword").Value = "secret";
            Assert.True(Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest { PreferenceValues = prefs }).Success);

            // Six upper-case hex characters from a new Guid make this run's registration, part
            // number, order number and supplier name distinct from other runs.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerName = "Parts Customer " + tag;
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var vehicle = Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            vehicle.RegistrationNo = "PT" + tag;
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle }, Make = "Toyota", Model = "Corolla" }).Success);
            var workOrder = WorkOrder.CreateNew();
            workOrder.CustomerId = workOrder.InvoiceTo = customer.Id;
            workOrder.VehicleId = vehicle.Id;
            workOrder.WorkOrderDate = DateTime.Today;
            workOrder.StatusId = (int)TordeMex.ItemStatus.Open;
            Assert.True(Agent.AccountReceivableService.AddWorkOrder(new AddWorkOrderRequest { WorkOrder = workOrder }).Success);
            // ActionId ties the line item to its owner, here the work order, and LineItemType says
            // which kind of owner it is. The same ActionId field later finds the purchase order's
            // lines.
            var part = LineItem.CreateNew();
            part.ActionId = workOrder.Id;
            part.LineItemType = (int)TordeMex.LineItemType.WorkOrder;
            part.PartNumber = "BP-" + tag;
            part.ProductDescription = "Front brake pads";
            part.Quantity = 2;
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { part } }).Success);

            // Creates a job for the one part line. If creation fails, the response's Message is
            // shown with the failing assertion.
            var created = Agent.AccountPayableService.CreatePartsTraderJob(new CreatePartsTraderJobRequest { WorkOrderId = workOrder.Id, LineItemIds = new[] { part.Id } });
            Assert.True(created.Success, created.Message);

            // The suppliers' side of PartsTrader: an order is placed on the job.
            var jobFile = Path.Combine(folder, "job_" + workOrder.Id + ".json");
            // The job file is named job_ plus the work order id plus .json. The registration read
            // from it shows the job carries the work order's vehicle.
            var job = JObject.Parse(File.ReadAllText(jobFile));
            Assert.Equal("PT" + tag, (string)job["Job"]["VehicleRegistrationNumber"]);
            job["StatusCode"] = "Ordered";
            // Parts of 80 plus freight of 10 make the 90 subtotal asserted below, and the order's
            // GST of 13.5 becomes the tax total. PartIdentifier carries the work order line's id,
            // and the purchase order line is later expected to point back to that same id.
            job["Orders"] = JArray.FromObject(new[] { new {
                Id = Guid.NewGuid(), PurchaseOrderNumber = "PO-" + tag, SupplierName = "Brake Supplies " + tag, Status = "Ordered",
                DateOrdered = DateTime.Today, PartsPrice = 80m, Freight = 10m, SuccessFee = 0m, GST = 13.5m,
                Parts = new[] { new { Id = Guid.NewGuid(), PartIdentifier = part.Id.ToString(), PartDescription = "Front brake pads (OEM)", Quantity = 2, UnitPrice = 40m, GST = 12m, TotalCost = 92m } } } });
            File.WriteAllText(jobFile, job.ToString());

            // Pulls the edited job back in for this work order. Afterwards exactly one order must
            // be found for the work order, or Single throws.
            Assert.True(Agent.AccountPayableService.SynchronizeData(new SynchronizePartsTraderDataRequest { WorkOrderIds = new[] { workOrder.Id } }).Success);
            var order = Agent.AccountPayableService.FindPartsTraderOrder(new FindPartsTraderOrderRequest { WorkOrderId = workOrder.Id }).Orders.Single();
            Assert.Equal("PO-" + tag, order.PurchaseOrderNumber);
            // Converting that order produces the purchase order that is found next by work order
            // id.
            Assert.True(Agent.AccountPayableService.SaveAsQualetecPurchaseOrder(new SaveAsQualetecPurchaseOrderRequest { PartsTraderOrderIds = new[] { order.Id } }).Success);

            var po = Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { WorkOrderId = workOrder.Id }).PurchaseOrders.Single();
            Assert.Equal("PO-" + tag, po.OrderNumber);
            // 90 is parts 80 plus freight 10, and 13.5 is the order's GST rather than the part's
            // GST of 12.
            Assert.Equal(90m, po.Subtotal);
            Assert.Equal(13.5m, po.TaxTotal);
            // The purchase order's supplier carries the supplier name given in the order.
            var supplier = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierId = po.SupplierId }).Suppliers.Single();
            Assert.Equal("Brake Supplies " + tag, supplier.CompanyName);
            var lines = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = po.Id }).LineItems;
            // Freight becomes a line of its own beside the part. Sorting the descriptions makes
            // the comparison independent of line order, and "Freight" sorts before "Front".
            Assert.Equal(new[] { "Freight", "Front brake pads (OEM)" }, lines.Select(l => l.ProductDescription).OrderBy(d => d).ToArray());
            Assert.Equal(part.Id, lines.Single(l => l.ProductDescription.StartsWith("Front")).RelatedLineItemId);
        }
    }
}
