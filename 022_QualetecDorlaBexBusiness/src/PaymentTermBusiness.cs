/*
 * Serves payment-term requests. Lookups go straight to the payment-term repository. Add, update
 * and delete first validate the caller's session, then stage their change in a UnitOfWork and
 * commit it once. Add and update share GetPaymentToSave, which loads the stored record for the
 * incoming Id, or starts a new domain object, and copies the DTO fields onto it. Delete refuses to
 * remove a term that any customer, quote, work order or invoice still refers to, and reports this
 * as an unsuccessful response rather than an exception.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business
{
    public class PaymentTermBusiness : IPaymentTermBusiness
    {
        /// <summary>
        /// Passes the request unchanged to the repository and converts every returned record to a
        /// DTO; no session is needed.
        /// </summary>
        public FindPaymentTermResponse FindPaymentTerm(FindPaymentTermRequest request)
        {
            var qr = Repositories.PaymentTermRepository.FindPaymentTerm(request);
            var ret = new FindPaymentTermResponse()
            {
                Success = true,
                PaymentTerms = qr.Records.ConvertPaymentTerms().ToArray()
            };
            return ret;
        }

        public AddPaymentTermResponse AddPaymentTerm(AddPaymentTermRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var unit = new UnitOfWork(session))
            {
                // The record returned by GetPaymentToSave is the same object that is registered
                // and later converted, so the response shows the values staged for saving.
                var paymentTermDbRec = GetPaymentToSave(request.PaymentTerm);
                unit.RegisterNew(paymentTermDbRec, Repositories.PaymentTermRepository);
                unit.Commit();
                var ret = new AddPaymentTermResponse()
                {
                    Success = true,
                    SavedPaymentTerm = paymentTermDbRec.ConvertPaymentTerm()
                };
                return ret;
            }
        }

        public UpdatePaymentTermResponse UpdatePaymentTerm(UpdatePaymentTermRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var unit = new UnitOfWork(session))
            {
                var paymentTermDbRec = GetPaymentToSave(request.PaymentTerm);
                // Same path as AddPaymentTerm, except that the record is registered as changed
                // rather than new.
                unit.RegisterChanged(paymentTermDbRec, Repositories.PaymentTermRepository);
                unit.Commit();
                var ret = new UpdatePaymentTermResponse()
                {
                    Success = true,
                    SavedPaymentTerm = paymentTermDbRec.ConvertPaymentTerm()
                };
                return ret;
            }
        }

        public DeletePaymentTermResponse DeletePayment(DeletePaymentTermRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var unit = new UnitOfWork(session))
            {
                // An unknown Id is an error thrown as ArgumentException, while a term that is
                // still in use returns Success = false below.
                var paymentTerm = Repositories.PaymentTermRepository.All().FirstOrDefault(p => p.Id.Equals(request.PaymentTermId));
                if (paymentTerm == null)
                {
                    throw new ArgumentException("Record not found");
                }
                // The usage check runs only after the term has been found, and returning here
                // skips both RegisterRemoved and Commit.
                if (!IsOkToDeletePaymentTerm(request.PaymentTermId))
                {
                    return new DeletePaymentTermResponse()
                    {
                        Message = "Payment term cannot be deleted as this payment term has one or more transactions.",
                        Success = false
                    };
                }
                unit.RegisterRemoved(paymentTerm, Repositories.PaymentTermRepository);
                unit.Commit();
                var ret = new DeletePaymentTermResponse()
                {
                    Success = true
                };
                return ret;
            }
        }

        /// <summary>
        /// Returns true only when no customer, quote, work order or invoice carries this
        /// PaymentTermId. Each later repository is queried only while nothing has been found, so a
        /// match among customers skips the other three lookups.
        /// </summary>
        private bool IsOkToDeletePaymentTerm(Guid paymentTermId)
        {
            var exist = Repositories.CustomerRepository.All().Where(c => c.PaymentTermId.Equals(paymentTermId)).Any();
            if (!exist)
            {
                exist = Repositories.QuoteRepository.Find().Where(q => q.PaymentTermId.Equals(paymentTermId)).Any();
            }
            if (!exist)
            {
                exist = Repositories.WorkOrderRepository.Find().Where(w => w.PaymentTermId.Equals(paymentTermId)).Any();
            }
            if (!exist)
            {
                exist = Repositories.InvoiceRepository.Find().Where(i => i.PaymentTermId.Equals(paymentTermId)).Any();
            }
            return !exist;
        }

        /// <summary>
        /// Loads the stored term by the DTO's Id, or creates a new domain object when none matches.
        /// It then overwrites Id, DaysDiscount, DaysDue, Description, Discount, DueId and
        /// PaymentTermName from the DTO, and the caller decides whether to register it as new or
        /// changed.
        /// </summary>
        private IPaymentTerm GetPaymentToSave(PaymentTerm pt)
        {
            IPaymentTerm paymentTermDbRec = null;
            paymentTermDbRec = Repositories.PaymentTermRepository.FindPaymentTerm(new FindPaymentTermRequest() { Id = pt.Id }).Records.FirstOrDefault();
            if (paymentTermDbRec == null)
            {
                paymentTermDbRec = new Domain.DomainObjects.PaymentTerm();
            }

            paymentTermDbRec.Id = pt.Id;
            paymentTermDbRec.DaysDiscount = pt.DaysDiscount;
            paymentTermDbRec.DaysDue = pt.DaysDue;
            paymentTermDbRec.Description = pt.Description;
            paymentTermDbRec.Discount = pt.Discount;
            paymentTermDbRec.DueId = pt.DueId;
            paymentTermDbRec.PaymentTermName = pt.PaymentTermName;
            return paymentTermDbRec;
        }
    }
}
