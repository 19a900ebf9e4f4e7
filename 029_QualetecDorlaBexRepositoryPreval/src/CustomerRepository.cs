/*
 * Stores and queries customers on a Bamboo prevalence engine. The base repository is given
 * customer-specific add, edit and delete commands, a key string and a number generator through the
 * overrides at the top. Reads are built as private query-command objects and handed to
 * ExecuteQuery. Each command's Execute receives an object, casts it to DorlaBexSystem, narrows the
 * customer set with whichever request filters are filled in, then counts and pages the result. The
 * summary query also filters by invoice dates and due dates, left-joins each customer's primary
 * contact, and computes a per-customer balance from invoices and payments.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CustomerRepository : PrevalenceRepository<ICustomer>, ICustomerRepository, IUnitOfWorkRepository
    {
        public CustomerRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        /// <summary>
        /// Writes are expressed as command objects that wrap the customer. These three overrides
        /// choose the customer command for each kind of change, and the base class decides when to
        /// run them.
        /// </summary>
        protected override ICommand CreateInsertCommand(ICustomer obj)
        {
            return new AddCustomerCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ICustomer obj)
        {
            return new EditCustomerCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ICustomer obj)
        {
            return new DeleteCustomerCommand(obj);
        }

        public override IQueryable<ICustomer> Find()
        {
            // Returns every customer from QualetecContext with no filtering, so callers compose
            // any Where or paging on top.
            return QualetecContext.Customers.AsQueryable<ICustomer>();
        }

        protected override string GetKey()
        {
            // Fixed key the base class obtains through this override.
            return "Customer";
        }

        protected override INumberGenerator<string> CreateNumberGenerator(PrevalenceEngine context)
        {
            // The number generator is built from the same engine the repository was given.
            return new CustomerNumberGenerator(context);
        }

        /// <summary>
        /// Fixed customer id. The summary and summary-name queries drop this customer unless the
        /// request asks to include it.
        /// </summary>
        private static Guid CASH_SALES_CUSTID = Guid.Parse("BD12317E-AE75-4D40-BE6D-14B76C67E38D");

        /// <summary>
        /// Get customers
        /// </summary>
        /// <returns>
        /// Return all customers
        /// </returns>
        public IQueryable<ICustomer> All()
        {
            // Same unfiltered source as Find.
            return QualetecContext.Customers.AsQueryable<ICustomer>();
        }

        public QueryResult<ICustomer> FindCustomer(FindCustomerRequest request)
        {
            // Wraps the request in a query command and returns whatever QueryResult ExecuteQuery
            // produces from it.
            return ExecuteQuery(new CustomerQueryCommand(request));
        }

        /// <summary>
        /// Holds the request until Execute runs. Passing null to the base constructor leaves
        /// QualetecSystem unset until Execute assigns it.
        /// </summary>
        private class CustomerQueryCommand : QueryCommand<ICustomer>
        {
            private FindCustomerRequest _request;

            public CustomerQueryCommand(FindCustomerRequest request)
                : base(null)
            {
                _request = request;
            }

            protected override IQueryable<ICustomer> Find()
            {
                return QualetecSystem.Customers.AsQueryable<ICustomer>();
            }

            /// <summary>
            /// Every filter below is AND-ed onto the query and is skipped when its request field is
            /// empty, null, Guid.Empty or false. With CustomerName "ann", a customer named "Joanne"
            /// matches through the lower-cased Contains. ExactCustomerName "ann" matches only a
            /// name equal to "ann" ignoring case.
            /// </summary>
            public override object Execute(object system)
            {
                // This must happen before Find, which reads QualetecSystem. If the argument is not
                // a DorlaBexSystem, the 'as' cast yields null and Find throws a
                // NullReferenceException.
                QualetecSystem = system as DorlaBexSystem;
                var customers = Find();

                Paging paging = _request.Paging;

                int rows = 0;

                if (_request.CustomerId != Guid.Empty)
                {
                    customers = customers.Where(c => c.Id.Equals(_request.CustomerId));
                }

                // A null or empty id list adds no filter. When both CustomerId and CustomerIds are
                // set, the result is their intersection.
                if (_request.CustomerIds != null && _request.CustomerIds.Any())
                {
                    customers = customers.Where(c => _request.CustomerIds.Contains(c.Id));
                }

                if (!string.IsNullOrWhiteSpace(_request.CustomerCode))
                {
                    // The code must match in full, ignoring case. The summary query below instead
                    // matches any substring of the code.
                    customers = customers.Where(c => c.CustomerCode.Equals(_request.CustomerCode, StringComparison.InvariantCultureIgnoreCase));
                }

                if (!string.IsNullOrWhiteSpace(_request.CustomerName))
                {
                    customers = customers.Where(c => c.CustomerName.ToLower().Contains(_request.CustomerName.ToLower()));
                }

                if (!string.IsNullOrWhiteSpace(_request.ExactCustomerName))
                {
                    customers = customers.Where(c => c.CustomerName.Equals(_request.ExactCustomerName, StringComparison.InvariantCultureIgnoreCase));
                }

                if (!string.IsNullOrWhiteSpace(_request.AccountReference))
                {
                    customers = customers.Where(c => string.Equals(c.AccountingReference, _request.AccountReference, StringComparison.InvariantCultureIgnoreCase));
                }

                if (!_request.IncludeInActive)
                {
                    customers = customers.Where(c => c.IsActive == true);//Active Customer
                }

                // The bound is inclusive, so a customer updated exactly at LastSyncedDate is
                // returned.
                if (_request.LastSyncedDate.HasValue)
                {
                    customers = customers.Where(c => c.UpdatedDate >= _request.LastSyncedDate.GetValueOrDefault());
                }

                // Only a value of true narrows the set. Null and false both leave customers
                // without an email in the result.
                if (_request.OnlyHasEmail.HasValue)
                {
                    if (_request.OnlyHasEmail.Value)
                    {
                        customers = customers.Where(c => !string.IsNullOrWhiteSpace(c.Email));
                    }
                }

                if (_request.OnlyAllowEmail.HasValue)
                {
                    if (_request.OnlyAllowEmail.Value)
                    {
                        customers = customers.Where(c => c.AllowEmail == true);
                    }
                }

                // GetDateQuery builds a System.Linq.Dynamic query from the request and
                // TordeMex.CustomerFilterDate. When it holds any clause, the translated predicate
                // string and its parameter values are applied as one more Where.
                System.Linq.Dynamic.Query query = GetDateQuery(typeof(TordeMex.CustomerFilterDate), _request);

                if (query.Any())
                {
                    customers = customers.Where(query.Translate(), query.Values());
                }

                IEnumerable<ICustomer> cust;

                // Rows are counted before Skip and Take, so TotalRows is the full match count.
                // With 45 matches and Skip 20, Take 10, records 21 to 30 are returned and
                // TotalRows is 45. Without paging, TotalRows stays 0 and every match is returned.
                if (paging != null)
                {
                    rows = customers.Count();
                    // No ordering is applied here, so page contents follow the order of the
                    // Customers collection.
                    cust = customers.Skip<ICustomer>(paging.Skip).Take<ICustomer>(paging.Take).AsEnumerable<ICustomer>();
                }
                else
                {
                    cust = customers.AsEnumerable<ICustomer>();
                }

                // Records is deferred: the filters run when the caller enumerates it, against the
                // collection as it is at that moment.
                return new QueryResult<ICustomer>()
                {
                    Records = cust,
                    TotalRows = rows
                };
            }
        }

        public QueryResult<CustomerSummary> FindCustomerSummary(FindCustomerSummaryRequest request)
        {
            return ExecuteQuery(new CustomerSummaryQuery(request));
        }

        /// <summary>
        /// Projects filtered customers into CustomerSummary rows that carry the primary contact's
        /// name and a computed balance.
        /// </summary>
        private class CustomerSummaryQuery : QueryCommand<CustomerSummary>
        {
            private FindCustomerSummaryRequest _request;

            public CustomerSummaryQuery(FindCustomerSummaryRequest request) : base(null)
            {
                _request = request;
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                // Taken once, so every date range in this call is measured from the same instant.
                DateTime now = DateTime.Now;
                IQueryable<ICustomer> customers = QualetecSystem.Customers.AsQueryable<ICustomer>();

                if (!_request.IncludeCashSalesCustomer)
                {
                    customers = customers.Where(c => !c.Id.Equals(CASH_SALES_CUSTID));
                }
                if (_request.CustomerIds != null && _request.CustomerIds.Any())
                {
                    customers = customers.Where(c => _request.CustomerIds.Contains(c.Id));
                }
                if (!string.IsNullOrWhiteSpace(_request.CustomerCode))
                {
                    // Substring match ignoring case, unlike the exact code match in
                    // CustomerQueryCommand.
                    customers = customers.Where(c => c.CustomerCode.ToLower().Contains(_request.CustomerCode.ToLower()));
                }
                if (!string.IsNullOrWhiteSpace(_request.CustomerName))
                {
                    customers = customers.Where(c => c.CustomerName.ToLower().Contains(_request.CustomerName.ToLower()));
                }
                if (!_request.IncludeInActive)//Still Active
                {
                    customers = customers.Where(c => c.IsActive == true);//Active Customer
                }

                /*
                 * get customers that are filter resquested
                 */
                if (_request.SalesTransaction.HasValue)
                {
                    // Holds the ids of customers who were invoiced within the chosen period. It
                    // stays null for an unrecognised value, and then no sales filter is applied.
                    IEnumerable<Guid> custInvIds = null;
                    switch ((TordeMex.SalesTransaction)_request.SalesTransaction)
                    {
                        case TordeMex.SalesTransaction.ThisMonth:
                            // If now falls on the 15th, the range runs from midnight on the 1st of
                            // this month up to the current moment.
                            custInvIds = QualetecSystem.Invoices.Where(i => (i.InvoiceDate >= new DateTime(now.Year, now.Month, 1)) && (i.InvoiceDate <= now)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.SalesTransaction.ThisYear:
                            custInvIds = QualetecSystem.Invoices.Where(i => (i.InvoiceDate >= new DateTime(now.Year, 1, 1)) && (i.InvoiceDate <= now)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.SalesTransaction.LastYear:
                            // The bounds are 1 January and 31 December of the previous year, with
                            // December's day count taken from the current culture's calendar.
                            custInvIds = QualetecSystem.Invoices.Where(i => (i.InvoiceDate >= new DateTime(now.Year - 1, 1, 1)) && (i.InvoiceDate <= new DateTime(now.Year - 1, 12, System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(System.DateTime.Now.Year - 1, 12)))).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.SalesTransaction.ToDate:
                            // ToDate takes every non-void invoice regardless of date. The three
                            // dated cases above do not test IsVoid.
                            custInvIds = QualetecSystem.Invoices.Where(i => (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        default:
                            break;
                    }
                    if (custInvIds != null)
                    {
                        // custInvIds is a deferred query, so Contains rescans the invoices for
                        // each customer tested. A customer with several invoices still appears
                        // once.
                        customers = customers.Where(c => custInvIds.Contains(c.Id));
                    }
                }

                if (_request.BalanceOverdue.HasValue)
                {
                    // The buckets compare due dates with midnight today. They test only the due
                    // dates of non-void invoices, not whether those invoices have been paid.
                    DateTime today = DateTime.Today;
                    IEnumerable<Guid> custBalDueIds = null;
                    switch ((TordeMex.BalanceOverdue)_request.BalanceOverdue)
                    {
                        case TordeMex.BalanceOverdue.Current:
                            custBalDueIds = QualetecSystem.Invoices.Where(i => (i.DueDate >= today) && (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.BalanceOverdue.OneToThirtyDays:
                            // Due dates from 30 days ago through today, both ends inclusive.
                            custBalDueIds = QualetecSystem.Invoices.Where(i => (i.DueDate >= today.AddDays(-30)) && (i.DueDate <= today) && (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.BalanceOverdue.ThirtyOneToSixtyDays:
                            custBalDueIds = QualetecSystem.Invoices.Where(i => (i.DueDate >= today.AddDays(-60)) && (i.DueDate <= today.AddDays(-30)) && (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.BalanceOverdue.SixtyOneToNinetyDays:
                            // This bucket's lower bound is 89 days back, and the same date is the
                            // upper bound of the next case.
                            custBalDueIds = QualetecSystem.Invoices.Where(i => (i.DueDate >= today.AddDays(-89)) && (i.DueDate <= today.AddDays(-60)) && (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        case TordeMex.BalanceOverdue.OverNinetyDays:
                            custBalDueIds = QualetecSystem.Invoices.Where(i => (i.DueDate <= today.AddDays(-89)) && (i.IsVoid == false)).Select(i => i.InvoiceTo);
                            break;
                        default:
                            break;
                    }
                    if (custBalDueIds != null)
                    {
                        customers = customers.Where(c => custBalDueIds.Contains(c.Id));
                    }
                }

                // Applies the same dynamic date filter as the plain customer query.
                System.Linq.Dynamic.Query query = GetDateQuery(typeof(TordeMex.CustomerFilterDate), _request);

                if (query.Any())
                {
                    customers = customers.Where(query.Translate(),query.Values());
                }

                Paging paging = _request.Paging;
                int rows = 0;
                IQueryable<CustomerSummary> cust = null;
                // Left join on PrimaryContactId: a customer with no matching contact still yields
                // one row, with a null contact passed to CreateCustomerSummary.
                cust = from q in customers
                       join cc in QualetecSystem.Contacts on q.PrimaryContactId equals cc.Id into CC
                       from c in CC.DefaultIfEmpty()
                       select CreateCustomerSummary(q, c);

                //apply sorting and paging
                if (paging != null)
                {
                    rows = cust.Count();
                    if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                    {
                        // The sort is a Dynamic LINQ string. OrderBy "CustomerName" with
                        // Descending true becomes "CustomerName desc". It applies only when paging
                        // is present, and it follows the count.
                        cust = cust.OrderBy(string.Format("{0} {1}", paging.OrderBy, (paging.Descending ? "desc" : "asc")));
                    }
                    cust = cust.Skip(paging.Skip).Take(paging.Take);
                }

                // Records is deferred, so GetCustomerBalance runs for each row as it is
                // enumerated, not here.
                return new QueryResult<CustomerSummary>() { Records = cust, TotalRows = rows };
            }

            /// <summary>
            /// Null phone or fax values become empty strings. The contact name is FirstName, a
            /// space, then LastName, or an empty string when there is no contact.
            /// </summary>
            private CustomerSummary CreateCustomerSummary(ICustomer c, IContact contact)
            {
                var item = new CustomerSummary
                {
                    Id = c.Id,
                    CustomerCode = c.CustomerCode,
                    CustomerName = c.CustomerName,
                    PrimaryContact = contact == null ? "" : contact.FirstName + " " + contact.LastName,
                    Email = c.Email,
                    Fax = c.Fax == null ? "" : c.Fax.ToString(),
                    Mobile = c.Mobile == null ? "" : c.Mobile.ToString(),
                    PhoneHome = c.PhoneHome == null ? "" : c.PhoneHome.ToString(),
                    PhoneWork = c.PhoneWork == null ? "" : c.PhoneWork.ToString(),

                    Balance = GetCustomerBalance(c.Id),
                    CreatedDate = c.CreatedDate,
                    IsActive = c.IsActive
                };

                return item;
            }

            /// <summary>
            /// Same projection as CreateCustomerSummary but without the primary contact's name.
            /// </summary>
            protected override IQueryable<CustomerSummary> Find()
            {
                return QualetecSystem.Customers.Select(c => new CustomerSummary()
                {
                    Id = c.Id,
                    CustomerCode = c.CustomerCode,
                    CustomerName = c.CustomerName,
                    Email = c.Email,
                    Fax = c.Fax == null ? "" : c.Fax.ToString(),
                    Mobile = c.Mobile == null ? "" : c.Mobile.ToString(),
                    PhoneHome = c.PhoneHome == null ? "" : c.PhoneHome.ToString(),
                    PhoneWork = c.PhoneWork == null ? "" : c.PhoneWork.ToString(),

                    Balance = GetCustomerBalance(c.Id),
                    CreatedDate = c.CreatedDate,
                    IsActive = c.IsActive
                }).AsQueryable<CustomerSummary>();
            }

            /// <summary>
            /// Each amount is rounded to two places, midpoint away from zero, before summing.
            /// Payments of type 1 are subtracted and payments of type 2 are added. Example: an
            /// invoice with Subtotal 100 and TaxTotal 10.005 counts as 110.01. With a type-1
            /// payment of 50 and a type-2 payment of 5, the balance is 110.01 - 50 + 5 = 65.01.
            /// Void invoices and payments are ignored.
            /// </summary>
            private decimal GetCustomerBalance(Guid id)
            {
                decimal invTotal = QualetecSystem.Invoices.Where(i => i.InvoiceTo == id && !i.IsVoid).Sum(i => Math.Round(i.Subtotal + i.TaxTotal, 2, MidpointRounding.AwayFromZero));
                decimal paymentTotal = QualetecSystem.Payments.Where(p => p.EntityId == id && p.PaymentType == 1 && !p.IsVoid).Sum(p => Math.Round(p.Amount, 2, MidpointRounding.AwayFromZero));
                decimal creditPaymentTotal = QualetecSystem.Payments.Where(p => p.EntityId == id && p.PaymentType == 2 && !p.IsVoid).Sum(p => Math.Round(p.Amount, 2, MidpointRounding.AwayFromZero));
                return invTotal - paymentTotal + creditPaymentTotal;
            }

        }


        public QueryResult<EntitySummaryName> FindCustomerSummaryName(FindEntitySummaryNameRequest request)
        {
            // Runs the name-list query through ExecuteQuery, the same way as the other finders.
            return ExecuteQuery(new CustomerSummaryNameCommand(request));
        }

        /// <summary>
        /// Returns a short list of id, name, email, work phone and active flag per customer.
        /// </summary>
        private class CustomerSummaryNameCommand : QueryCommand<EntitySummaryName>
        {
            private FindEntitySummaryNameRequest _request;

            public CustomerSummaryNameCommand(FindEntitySummaryNameRequest request) : base(null)
            {
                _request = request;
            }

            public override object Execute(object system)
            {
                // Must be assigned before Find, which reads QualetecSystem.
                QualetecSystem = system as DorlaBexSystem;
                Paging paging = _request.Paging;
                int rows = 0;
                var entities = Find();

                //do not return CASH SALES Customer
                if (!_request.IncludeCashSalesEntity)
                {
                    entities = entities.Where(q => q.Id != CASH_SALES_CUSTID);
                }

                // IncludeInActive is nullable here. Null and true both keep inactive customers,
                // and only false removes them.
                if (_request.IncludeInActive.HasValue)
                {
                    if (!_request.IncludeInActive.Value)
                    { entities = entities.Where(q => q.IsActive == true); }
                }

                // Guid.Empty means no single-customer filter.
                if (_request.EntityId != Guid.Empty)
                {
                    entities = entities.Where(q => q.Id == _request.EntityId);
                }

                //apply paging
                if (paging != null)
                {
                    // Counted before Skip and Take, with no ordering. TotalRows stays 0 when no
                    // paging is given.
                    rows = entities.Count();
                    entities = entities.Skip(paging.Skip).Take(paging.Take);
                }

                return new QueryResult<EntitySummaryName>()
                {
                    Records = entities,
                    TotalRows = rows
                };
            }

            protected override IQueryable<EntitySummaryName> Find()
            {
                // Description comes from CustomerName, and Phone uses only the work number, with
                // an empty string when it is null.
                return QualetecSystem.Customers.Select(c => new EntitySummaryName()
                {
                    Id = c.Id,
                    Description = c.CustomerName,
                    Email = c.Email,
                    Phone = c.PhoneWork == null ? "" : c.PhoneWork.ToString(),
                    IsActive = c.IsActive
                }).AsQueryable<EntitySummaryName>();
            }
        }
    }
}
