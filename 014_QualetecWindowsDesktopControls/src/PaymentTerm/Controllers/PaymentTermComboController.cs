/*
 * Loads payment terms from the accounts receivable service into a list obtained from the combo,
 * once, while the controller is constructed. The constructor fetches the terms first and then
 * hooks the combo's Disposed event. On disposal, the handler unhooks itself and disposes _observer
 * if one is set. A failed fetch shows a warning instead of throwing, so construction still
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View.PaymentTerm;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Proxy;

namespace Qualetec.Windows.Desktop.Controls.PaymentTerm.Controllers
{
    using PaymentTerm = global::Qualetec.DorlaBex.Service.Common.DTO.PaymentTerm;

    public class PaymentTermComboController
    {
        IPaymentTermCombo combo;
        AsyncBindingList<PaymentTerm> _paymentTerms;
        IDisposable _observer;

        public PaymentTermComboController(IPaymentTermCombo combo)
        {
            this.combo = combo;
            // The source must exist before PopulatePaymentTerms runs, because the fetched terms
            // are appended to it.
            this._paymentTerms = combo.CreateSource();

            PopulatePaymentTerms();
            AddEventHandles();
        }

        private void AddEventHandles()
        {
            ((ISynchronizeControlInvoke)combo).Disposed += new EventHandler(combo_Disposed);
        }

        private void RemoveEventHandles()
        {
            ((ISynchronizeControlInvoke)combo).Disposed -= new EventHandler(combo_Disposed);
        }

        void combo_Disposed(object sender, EventArgs e)
        {
            // Unsubscribing means the combo no longer holds a reference to this controller through
            // its event.
            RemoveEventHandles();

            if (_observer != null)
            {
                _observer.Dispose();
                _observer = null;
            }
        }

        private void PopulatePaymentTerms()
        {
            try
            {
                // ToList runs the lazy iterator to the end inside the try, so a failed response
                // throws here and is caught. Because the terms are only added after the whole
                // fetch succeeds, a failure adds nothing to the list.
                _paymentTerms.AddRange(GetPaymentTerms().ToList());
            }
            catch (Exception ex)
            {
                ApplicationManager.MessageShowWarning(ex.Message, "Unable to load payment terms");
            }       
            
        }

        /// <summary>
        /// As an iterator, this method makes no request until it is enumerated; the service call
        /// and the Success check run on the first MoveNext.
        /// </summary>
        private IEnumerable<PaymentTerm> GetPaymentTerms()
        {
            var request = new DorlaBex.Service.Common.Request.FindPaymentTermRequest();
            var response = Agent.AccountReceivableService.FindPaymentTerm(request);
            if (!response.Success)
            {
                // The service's message becomes the warning text shown by PopulatePaymentTerms.
                throw new Exception(response.Message);
            }

            foreach (var item in response.PaymentTerms)
            {
                yield return item;
            }

        }

    }
}
