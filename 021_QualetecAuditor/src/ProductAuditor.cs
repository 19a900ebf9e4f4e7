/*
 * Turns product changes into audit messages. Audit picks the add, modify or delete path by
 * DataRowState, and each path passes text with entity type and id pairs to the inherited Audit
 * overload. Creation is filed under the product. Deletion is filed under the company id from
 * GetCompanyId, with the product as the second pair. Each changed member becomes its own message
 * through two private name-mapping helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.Auditor
{
    public class ProductAuditor : Auditor, IProductAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            // Null when obj is not an IProductItem; each path then reads product's properties.
            IProductItem product = obj as IProductItem;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddProduct(product, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedProduct(product, modifiedMembers,session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteProduct(product, session);
                    break;
            }
        }

        #region add product

        private void AuditAddProduct(IProductItem product, DorlaBex.Model.IApplicationSession session)
        {
            Audit(session, string.Format("Product {0} created", product.ProductDescription), TordeMex.AuditableType.Product, product.Id, null, null);
        }

        #endregion

        #region edit product

        private void AuditModifiedProduct(IProductItem product, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            foreach (IModifiedMemberInfo m in modifiedMembers)
            {
                if (m.Member.Equals("ProductType"))
                {
                    // CurrentValue is cast straight to ProductType, so it must hold that enum's
                    // value.
                    Audit(session, string.Format("Product converted to {0}", GetPoductType((TordeMex.ProductType)m.CurrentValue)), TordeMex.AuditableType.Product, product.Id, null, null);
                }
                else
                {
                    // Every other member is reported with its display name and raw new value; for
                    // example, PartNumber with value AB-12 gives "Part number changed to AB-12".
                    Audit(session, string.Format("{0} changed to {1}", GetDisplayPropertyName(m.Member), m.CurrentValue), TordeMex.AuditableType.Product, product.Id, null, null);
                }
            }
        }

        #endregion

        #region delete product

        private void AuditDeleteProduct(IProductItem product, DorlaBex.Model.IApplicationSession session)
        {
            // The message names the product by code, while creation names it by description.
            Audit(session, string.Format("Product {0} deleted", product.ProductCode), TordeMex.AuditableType.Company, GetCompanyId(), TordeMex.AuditableType.Product, product.Id);
        }

        #endregion

        #region private

        /// <summary>
        /// Maps three property names to readable labels; any other name returns an empty string, so
        /// the message starts with " changed to".
        /// </summary>
        private string GetDisplayPropertyName(string propertyName)
        {
            string displayPropertyName = "";

            if (propertyName.Equals("ProductCode"))
            {
                displayPropertyName = "Product code";
            }
            else if (propertyName.Equals("PartNumber"))
            {
                displayPropertyName = "Part number";
            }
            else if (propertyName.Equals("ProductDescription"))
            {
                displayPropertyName = "Product description";
            }

            return displayPropertyName;
        }

        /// <summary>
        /// Only Inventory and NonInventory have wording; other ProductType values yield an empty
        /// string.
        /// </summary>
        private string GetPoductType(TordeMex.ProductType currentValue)
        {
            string productType = "";

            switch (currentValue)
            {
                case TordeMex.ProductType.Inventory:
                    productType = "inventory product";
                    break;
                case TordeMex.ProductType.NonInventory:
                    productType = "non inventory product";
                    break;
            }

            return productType;
        }

        #endregion
    }
}
