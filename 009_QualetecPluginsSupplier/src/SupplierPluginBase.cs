/*
 * Base class for supplier price-file formats: it turns a delimited file into ProductPriceBook
 * records and sends them to the product service in batches. ImportProduct first parses every row
 * through ValidProduct and WriteProductLine, which a derived format can override. Only if parsing
 * succeeds does it check product codes and import. Column positions come from ProductField, and
 * the CSV layout from Delimiter, Quote, Escape and ProductHasHeaderField, which a derived format
 * sets before importing. Results go back through the shared ImportInfo, progress goes out through
 * the ImportStart, Importing and ImportComplete events, and StopImport can end the batch loop
 * early.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Plugins.Supplier.Events;
using Qualetec.Windows.Plugins;
using Net.Code.Csv;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Qualetec.Plugins.Supplier
{
    public abstract class SupplierPluginBase : Plugin, IPluginSupplier
    {
        /// <summary>
        /// Number of products sent per ImportProduct service call. It also scales the progress
        /// ratio, so a ratio of 0.4 is reported as 40.
        /// </summary>
        private const int FlushCount = 100; //Do the import in blocks of records

        protected bool ProductHasHeaderField { get; set; }

        protected char Delimiter { get; set; }

        protected char Quote { get; set; }

        protected char Escape { get; set; }

        protected bool SupportImportProduct { get; private set; }

        protected bool SupportImportSupplierInvoice { get; private set; }

        public bool IsOkToImportProducts { get; set; }

        public ProductField ProductField { get; set; }

        public event Action<ImportProgressEventArgs> ImportStart;

        public event Action<ImportProgressEventArgs> Importing;

        public event Action ImportComplete;

        /// <summary>
        /// Checked before each product is queued; setting it ends the loop, but products already
        /// queued are still sent after it.
        /// </summary>
        public bool StopImport { get; set; }

        /// <summary>
        /// Quote and escape default to a double quote. Delimiter is not set here and stays '\0'
        /// unless a derived format assigns it.
        /// </summary>
        public SupplierPluginBase(string pluginName, bool supportProductImport = false, bool supportSupplierInvoiceImport = false)
            : base(pluginName)
        {
            SupportImportProduct = supportProductImport;
            SupportImportSupplierInvoice = supportSupplierInvoiceImport;
            Quote = '"';
            Escape = '"';
        }

        /// <summary>
        /// Parsing runs first and sets IsOkToImportProducts; a format error clears it, so nothing
        /// is sent. A plugin built without product support only reports failure and keeps any error
        /// message already set.
        /// </summary>
        public virtual void ImportProduct(ImportInfo info)
        {
            if (SupportImportProduct)
            {
                var products = WriteProductRecord(info);
                if (IsOkToImportProducts)
                {
                    DoImportProducts(products, info);
                }
            }
            else
            {
                info.ImportOk = false;
                if (string.IsNullOrWhiteSpace(info.ErrorMsg))
                {
                    info.ErrorMsg = "This supplier does not support importing price files";
                }
            }
        }

        private IList<ProductPriceBook> WriteProductRecord(ImportInfo info)
        {
            var products = new List<ProductPriceBook>();
            // Reset on every call, so a failure on an earlier file does not block this one.
            IsOkToImportProducts = true;

            var containsError = false;

            try
            {
                using (var file = new StreamReader(info.FilePath))
                {
                    // The layout uses the plugin's quote, delimiter and escape characters, with
                    // '#' as the comment character. Missing fields are read as empty instead of
                    // failing the row.
                    var reader = file.ReadStreamAsCsv(
                        new CsvLayout(Quote, Delimiter, Escape, '#', ProductHasHeaderField),
                        new CsvBehaviour(ValueTrimmingOptions.None, MissingFieldAction.ReplaceByEmpty, true, QuotesInsideQuotedFieldAction.Ignore),
                        new Converter(),
                        4096);

                    while (reader.Read())
                    {
                        // A row that fails validation is skipped, not fatal. A row that validates
                        // but fails WriteProductLine is dropped without marking an error.
                        if (ValidProduct(ProductField, reader, info))
                        {
                            var product = CreateProductRecord(info);

                            var success = WriteProductLine(product, reader, info);

                            if (success)
                            {
                                products.Add(product);
                            }
                        }
                        else
                        {
                            containsError = true;
                        }
                    }
                }
                // Example: a file in the wrong layout fails every row, which leaves containsError
                // true and the list empty, so the throw lands in the catch below. A file with some
                // good rows imports just those rows.
                if (containsError && !products.Any())
                {
                    //If could not write one product without any succes it means the format is the wrong format.
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                // Any failure here, including the file not opening, reports the same format
                // message and blocks the import.
                info.ImportOk = false;
                info.ErrorMsg =
                    "The import cannot proceed.\nThe format of the file is incorrect, or does not match what is expected for this supplier.";
                IsOkToImportProducts = false;
            }

            return products;
        }

        /// <summary>
        /// Sends the parsed products in blocks of FlushCount. ImportComplete is raised in finally
        /// whether the import succeeds, throws or has nothing to send.
        /// </summary>
        private void DoImportProducts(IList<ProductPriceBook> products, ImportInfo info)
        {
            try
            {
                if (products != null && products.Any())
                {
                    // Drops products with blank or over-40-character codes, so TotalItem counts
                    // only what will be sent.
                    var productsToImport = ValidateProducts(products, info);
                    var request = new ImportProductPriceBookRequest
                    {
                        SupplierId = info.SupplierId,
                        UpdateBeforeImport = true
                    };


                    // One event args instance is reused for the start event, every progress report
                    // and the final report.
                    var e = new ImportProgressEventArgs { TotalItem = productsToImport.Count };
                    OnImportStart(e);

                    var progress = 0;
                    var processed = (decimal)0;
                    var productList = new List<ProductPriceBook>();
                    foreach (var product in productsToImport)
                    {
                        if (StopImport)
                        {
                            //stop import.resulting not all is imported
                            break;
                        }

                        productList.Add(product);
                        progress++;
                        processed += decimal.One;


                        if (progress >= FlushCount)
                        {
                            request.Products = productList.ToArray();
                            Agent.ProductService.ImportProduct(request);
                            // Only the first service call carries UpdateBeforeImport = true; later
                            // blocks of the same import send false.
                            request.UpdateBeforeImport = false;
                            progress = 0;
                            e.Processed = (int)processed;
                            // Example: 250 products give service calls at 100 and 200, reporting
                            // 40 and 80. The last 50 are sent after the loop, and 100 is reported.
                            e.PercentComplete = (double)((processed / productsToImport.Count) * FlushCount);
                            OnImportProgress(e);
                            productList.Clear();
                        }
                    }

                    // Sends the remainder that did not fill a block, including products queued
                    // before StopImport ended the loop.
                    if (productList.Any())
                    {
                        request.Products = productList.ToArray();
                        Agent.ProductService.ImportProduct(request);
                        productList.Clear();
                    }

                    // This final report always runs, so a file with fewer than FlushCount products
                    // gets its only progress event here.
                    e.Processed = (int)processed;
                    e.PercentComplete = (double)((processed / productsToImport.Count) * FlushCount);
                    OnImportProgress(e);
                    info.ImportOk = true;
                }
                else
                {
                    // ImportOk is not changed on this path; only the message is set.
                    info.ErrorMsg = "The Price Book file is empty, so there is nothing to import";
                }


            }
            catch (Exception ex)
            {
                // A service failure ends the import with the exception message; blocks sent before
                // the failure are not resent.
                info.ImportOk = false;
                info.ErrorMsg = ex.Message;
            }
            finally
            {
                OnImportComplete();
            }
        }

        /// <summary>
        /// Events are raised only when a handler is attached; the start and progress hooks are
        /// virtual, so a derived format can override them.
        /// </summary>
        protected virtual void OnImportStart(ImportProgressEventArgs e)
        {
            if (ImportStart != null)
            {
                ImportStart(e);
            }
        }

        protected virtual void OnImportProgress(ImportProgressEventArgs e)
        {
            if (Importing != null)
            {
                Importing(e);
            }
        }

        private void OnImportComplete()
        {
            if (ImportComplete != null)
            {
                ImportComplete();
            }
        }

        /// <summary>
        /// A row is valid when a non-blank code has at most 40 characters, a non-blank description
        /// at most 255, and non-blank prices parse as decimals after leading and trailing '$' are
        /// trimmed, e.g. "$12.50" gives 12.50. Blank values pass. Any reader exception marks the
        /// row invalid. Null arguments throw instead, and the parse loop turns that into a format
        /// error.
        /// </summary>
        protected virtual bool ValidProduct(ProductField field, IDataReader reader, ImportInfo info)
        {
            var result = true;

            if (field == null)
            {
                throw new ArgumentNullException("Field");
            }
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            try
            {
                var text = "";
                decimal d;

                text = reader.GetString(field.ProductCode);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (text.Length > 40)
                    {
                        result = false;
                    }
                }

                text = reader.GetString(field.ProductDescription);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (text.Length > 255)
                    {
                        result = false;
                    }
                }

                text = reader.GetString(field.TradePrice);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (!decimal.TryParse(text.Trim('$'), out d))
                    {
                        result = false;
                    }
                }

                text = reader.GetString(field.BuyPrice);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (!decimal.TryParse(text.Trim('$'), out d))
                    {
                        result = false;
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Keeps each product whose code is non-blank and at most 40 characters. The flag is reset
        /// after every product, so one rejection does not carry over to the next.
        /// </summary>
        protected IList<ProductPriceBook> ValidateProducts(IList<ProductPriceBook> priceBooks, ImportInfo info)
        {
            var products = new List<ProductPriceBook>();

            var canbeImported = true;

            priceBooks.ToList().ForEach(p =>
            {
                if (string.IsNullOrWhiteSpace(p.ProductCode))
                {
                    canbeImported = false;
                }

                if (p.ProductCode.Length > 40)
                {
                    canbeImported = false;
                }


                if (canbeImported)
                {
                    products.Add(p);
                }

                canbeImported = true;
            });

            return products;

        }

        /// <summary>
        /// Each record is created new and tagged with the importing supplier's id before its fields
        /// are read.
        /// </summary>
        private ProductPriceBook CreateProductRecord(ImportInfo info)
        {
            var product = ProductPriceBook.CreateNew();
            product.SupplierId = info.SupplierId;
            return product;
        }

        /// <summary>
        /// Blank or unparseable prices become 0, because a failed TryParse leaves its output at
        /// zero. Only a reader exception makes the line fail.
        /// </summary>
        protected virtual bool WriteProductLine(ProductPriceBook product, IDataReader reader, ImportInfo info)
        {
            var result = true;
            try
            {
                decimal unitCost;
                decimal unitSell;
                decimal.TryParse(reader.GetString(ProductField.BuyPrice).Trim('$'), out unitCost);
                decimal.TryParse(reader.GetString(ProductField.TradePrice).Trim('$'), out unitSell);

                product.ProductCode = reader.GetString(ProductField.ProductCode);
                product.ProductDescription = reader.GetString(ProductField.ProductDescription);
                product.UnitCost = unitCost;
                product.UnitSell = unitSell;

            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

    }
}
