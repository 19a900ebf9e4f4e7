/*
 * Serializable invoice template storing a description, a memo and two decimal amounts, each read
 * and written directly.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class InvoiceTemplate : DomainObject, IInvoiceTemplate
    {
        private string _description;
        private string _memo;
        private decimal _subTotal;
        private decimal _taxTotal;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        /// <summary>
        /// Stored as given; no grand total is derived here, so a template with subtotal 100 and tax
        /// 15 keeps exactly those two numbers and any 115 must be added by the caller.
        /// </summary>
        public decimal Subtotal
        {
            get
            {
                return _subTotal;
            }
            set
            {
                _subTotal = value;
            }
        }

        public decimal TaxTotal
        {
            get
            {
                return _taxTotal;
            }
            set
            {
                _taxTotal = value;
            }
        }
    }
}
