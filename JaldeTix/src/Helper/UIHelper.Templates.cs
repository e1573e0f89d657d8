/*
 * Gives the UI layer access to the stored settings and field mappings of the import templates, as
 * thin wrappers over the local-database business layer. Every method builds a new business-layer
 * object from the company id, and from the template name where one is given. It then makes exactly
 * one call on that object and returns the result unchanged. No state is kept between calls apart
 * from the shared _logger field, so the methods can be called in any order and each one sees
 * whatever the business layer holds at that moment. Any exception is logged with the detail text
 * from ExceptionUtility and then rethrown, so callers still receive the original exception.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.CreditNotesByColumnTemplate;
using BusinessEntity.DebitNotesByColumnTemplate;
using BusinessEntity.PurchaseByColumnTemplate;
using BusinessEntity.PurchaseTemplate;
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;
using BusinessEntity.SalesByColumnTemplate;
using BusinessEntity.SalesTemplate;
using BusinessEntity.StockMarket.Zerodha;
using JaldeTix.Helper.Interface;
using LocalDbBusinessLayer.CreditNotesByColumnTemplate;
using LocalDbBusinessLayer.DebitNotesByColumnTemplate;
using LocalDbBusinessLayer.Interface.CreditNotesByColumnTemplate;
using LocalDbBusinessLayer.Interface.DebitNotesByColumnTemplate;
using LocalDbBusinessLayer.Interface.PurchaseByColumnTemplate;
using LocalDbBusinessLayer.Interface.PurchaseTemplate;
using LocalDbBusinessLayer.Interface.PurchaseWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.Interface.SalesByColumnTemplate;
using LocalDbBusinessLayer.Interface.SalesTemplate;
using LocalDbBusinessLayer.Interface.StockBroker;
using LocalDbBusinessLayer.PurchaseByColumnTemplate;
using LocalDbBusinessLayer.PurchaseTemplate;
using LocalDbBusinessLayer.PurchaseWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.SalesByColumnTemplate;
using LocalDbBusinessLayer.SalesTemplate;
using LocalDbBusinessLayer.StockBroker;
using Utility;

namespace JaldeTix.Helper
{
    public partial class UIHelper : IUIHelper
    {
        #region Settings

        #region Template

        #region Purchase

        /// <summary>
        /// Stores the contract-notes column mappings for one company. The list and userName go
        /// unchanged to a ZerodhaContractNotesFieldMappingBl bound to companyId. Nothing is checked
        /// here, so a null or empty list reaches the business layer as it is, and the business
        /// layer decides whether existing rows are replaced or extended.
        /// </summary>
        public void AddZerodhaContractNotesFieldMapping(Guid companyId,
            List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName)
        {
            // The try covers the construction of the business-layer object as well as the call, so
            // a failure in either one is logged and rethrown the same way.
            try
            {
                // A new object is built on every call and the company id is fixed when it is
                // built, so one UIHelper can serve several companies without any reset between
                // them.
                IZerodhaContractNotesFieldMappingBl zerodhaContractNotesFieldMappingBl =
                    new ZerodhaContractNotesFieldMappingBl(companyId);
                // userName is passed through untouched. This wrapper neither reads it nor defaults
                // it.
                zerodhaContractNotesFieldMappingBl.AddZerodhaContractNotesFieldMapping(
                    zerodhaContractNotesFieldMappings, userName);
            }
            catch (Exception ex)
            {
                // The message names the operation and the mapping kind, so log entries from the
                // many near-identical wrappers in this class can be told apart.
                _logger.Error($"Exception while adding Zerodha contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // A bare throw rethrows the caught exception with its original stack trace intact,
                // so the UI still sees where inside the business layer the failure began.
                throw;
            }
        }

        /// <summary>
        /// Returns the contract-notes mappings exactly as the business layer supplies them. The
        /// list is not copied, sorted or filtered on the way out.
        /// </summary>
        public List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaContractNotesFieldMappingBl zerodhaContractNotesFieldMappingBl =
                    new ZerodhaContractNotesFieldMappingBl(companyId);
                return zerodhaContractNotesFieldMappingBl.GetZerodhaContractNotesFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Zerodha contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the contract-notes mappings for the company. No template name is taken, so this
        /// mapping kind is addressed only per company at this level.
        /// </summary>
        public void DeleteZerodhaContractNotesFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaContractNotesFieldMappingBl zerodhaContractNotesFieldMappingBl =
                    new ZerodhaContractNotesFieldMappingBl(companyId);
                zerodhaContractNotesFieldMappingBl.DeleteZerodhaContractNotesFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Zerodha contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Uses the same pattern as the contract-notes methods for the tax Pnl mapping kind. A new
        /// ZerodhaTaxPnlFieldMappingBl scoped to companyId receives the list and userName
        /// unchanged.
        /// </summary>
        public void AddZerodhaTaxPnlFieldMapping(Guid companyId,
            List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings, string userName)
        {
            try
            {
                IZerodhaTaxPnlFieldMappingBl zerodhaTaxPnlFieldMappingBl = new ZerodhaTaxPnlFieldMappingBl(companyId);
                // What happens on duplicate or empty entries is left entirely to the
                // business-layer add. This wrapper only forwards the call.
                zerodhaTaxPnlFieldMappingBl.AddZerodhaTaxPnlFieldMapping(zerodhaTaxPnlFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Zerodha tax pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reads the tax Pnl mappings for the company and passes the business layer's list straight
        /// back to the caller.
        /// </summary>
        public List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaTaxPnlFieldMappingBl zerodhaTaxPnlFieldMappingBl = new ZerodhaTaxPnlFieldMappingBl(companyId);
                return zerodhaTaxPnlFieldMappingBl.GetZerodhaTaxPnlFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Zerodha tax pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes the tax Pnl mappings for the company in one business-layer call. A failure is
        /// logged here and then reaches the caller unchanged.
        /// </summary>
        public void DeleteZerodhaTaxPnlFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaTaxPnlFieldMappingBl zerodhaTaxPnlFieldMappingBl = new ZerodhaTaxPnlFieldMappingBl(companyId);
                zerodhaTaxPnlFieldMappingBl.DeleteZerodhaTaxPnlFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Zerodha tax pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Saves the DpAndAmc mappings for the company through a new ZerodhaDpAndAmcFieldMappingBl,
        /// forwarding both arguments unchanged.
        /// </summary>
        public void AddZerodhaDpAndAmcFieldMapping(Guid companyId,
            List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings, string userName)
        {
            try
            {
                IZerodhaDpAndAmcFieldMappingBl zerodhaDpAndAmcFieldMappingBl = new ZerodhaDpAndAmcFieldMappingBl(companyId);
                zerodhaDpAndAmcFieldMappingBl.AddZerodhaDpAndAmcFieldMapping(zerodhaDpAndAmcFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Zerodha DP and AMC field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the DpAndAmc mappings that the business layer holds for companyId, without
        /// changing them.
        /// </summary>
        public List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaDpAndAmcFieldMappingBl zerodhaDpAndAmcFieldMappingBl = new ZerodhaDpAndAmcFieldMappingBl(companyId);
                return zerodhaDpAndAmcFieldMappingBl.GetZerodhaDpAndAmcFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Zerodha DP and AMC field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the DpAndAmc mappings for the company. Like the other broker mapping kinds, it
        /// is scoped by company id alone.
        /// </summary>
        public void DeleteZerodhaDpAndAmcFieldMappings(Guid companyId)
        {
            try
            {
                IZerodhaDpAndAmcFieldMappingBl zerodhaDpAndAmcFieldMappingBl = new ZerodhaDpAndAmcFieldMappingBl(companyId);
                zerodhaDpAndAmcFieldMappingBl.DeleteZerodhaDpAndAmcFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Zerodha DP and AMC field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reads the purchase template settings rows for the company. The GST ledger settings are
        /// held in a separate list, which GetPurchaseTemplateGstLedgerSettings fetches through the
        /// same PurchaseTemplateSettingBl type.
        /// </summary>
        public List<PurchaseTemplateSettings> GetPurchaseTemplateSettings(Guid companyId)
        {
            try
            {
                IPurchaseTemplateSettingBl purchaseTemplateSettingBl = new PurchaseTemplateSettingBl(companyId);
                return purchaseTemplateSettingBl.GetPurchaseTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase template settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Uses its own PurchaseTemplateSettingBl instance, separate from the one in
        /// GetPurchaseTemplateSettings. Nothing here coordinates the two reads, so a caller that
        /// needs both lists makes two independent calls.
        /// </summary>
        public List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings(Guid companyId)
        {
            try
            {
                IPurchaseTemplateSettingBl purchaseTemplateSettingBl = new PurchaseTemplateSettingBl(companyId);
                return purchaseTemplateSettingBl.GetPurchaseTemplateGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase template settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the purchase template settings for the company in a single business-layer call.
        /// Whether the GST ledger settings are removed with them is decided inside
        /// DeletePurchaseTemplateSettings.
        /// </summary>
        public void DeletePurchaseTemplateSettings(Guid companyId)
        {
            try
            {
                IPurchaseTemplateSettingBl purchaseTemplateSettingBl = new PurchaseTemplateSettingBl(companyId);
                purchaseTemplateSettingBl.DeletePurchaseTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding purchase template setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Hands the settings list and the GST ledger settings list to the business layer in one
        /// call, so both are saved as one operation rather than through two separate wrappers.
        /// </summary>
        public void AddPurchaseTemplateSetting(Guid companyId, List<PurchaseTemplateSettings> purchaseTemplateSettingsList,
            List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                IPurchaseTemplateSettingBl purchaseTemplateSettingBl = new PurchaseTemplateSettingBl(companyId);
                purchaseTemplateSettingBl.AddPurchaseTemplateSettings(purchaseTemplateSettingsList, purchaseTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding purchase template setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Unlike the settings above, field mappings are scoped to a template. The template name
        /// goes to the business-layer constructor alongside companyId, not to the add call.
        /// </summary>
        public void AddPurchaseTemplateFieldMapping(Guid companyId, string templateName,
            List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName)
        {
            try
            {
                IPurchaseTemplateFieldMappingBl purchaseTemplateFieldMappingBl = new PurchaseTemplateFieldMappingBl(companyId, templateName);
                // The mapping list and userName are forwarded as they stand. Null or empty lists
                // are not filtered here.
                purchaseTemplateFieldMappingBl.AddPurchaseTemplateFieldMapping(purchaseTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding purchase template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the field mappings of one named purchase template. The name is fixed when the
        /// business-layer object is built.
        /// </summary>
        public void DeletePurchaseTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseTemplateFieldMappingBl purchaseTemplateFieldMappingBl = new PurchaseTemplateFieldMappingBl(companyId, templateName);
                purchaseTemplateFieldMappingBl.DeletePurchaseTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting purchase template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the field mappings of one named purchase template for the company, unchanged
        /// from the business layer.
        /// </summary>
        public List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseTemplateFieldMappingBl purchaseTemplateFieldMappingBl = new PurchaseTemplateFieldMappingBl(companyId, templateName);
                return purchaseTemplateFieldMappingBl.GetPurchaseTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the business-layer object from companyId alone, with no template name, because
        /// this call asks for the list of template names and not for one template's mappings.
        /// </summary>
        public List<string> GetPurchaseTemplateNames(Guid companyId)
        {
            try
            {
                IPurchaseTemplateFieldMappingBl purchaseTemplateFieldMappingBl = new PurchaseTemplateFieldMappingBl(companyId);
                return purchaseTemplateFieldMappingBl.GetPurchaseTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion

        #region Sales

        /// <summary>
        /// Works like GetPurchaseTemplateSettings for the sales side. SalesTemplateSettingBl, built
        /// from companyId, supplies the list.
        /// </summary>
        public List<SalesTemplateSettings> GetSalesTemplateSettings(Guid companyId)
        {
            try
            {
                ISalesTemplateSettingBl purchaseTemplateSettingBl = new SalesTemplateSettingBl(companyId);
                return purchaseTemplateSettingBl.GetSalesTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the sales GST ledger settings as a separate list from the sales settings. Each
        /// list needs its own call and its own business-layer object.
        /// </summary>
        public List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings(Guid companyId)
        {
            try
            {
                ISalesTemplateSettingBl purchaseTemplateSettingBl = new SalesTemplateSettingBl(companyId);
                return purchaseTemplateSettingBl.GetSalesTemplateGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the sales template settings for the company in one business-layer call. Any
        /// exception is logged and rethrown.
        /// </summary>
        public void DeleteSalesTemplateSettings(Guid companyId)
        {
            try
            {
                ISalesTemplateSettingBl purchaseTemplateSettingBl = new SalesTemplateSettingBl(companyId);
                purchaseTemplateSettingBl.DeleteSalesTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding sales template setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Saves the sales settings and the sales GST ledger settings together through one
        /// AddSalesTemplateSettings call, in the same way as the purchase counterpart.
        /// </summary>
        public void AddSalesTemplateSetting(Guid companyId, List<SalesTemplateSettings> salesTemplateSettingsList,
            List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                ISalesTemplateSettingBl purchaseTemplateSettingBl = new SalesTemplateSettingBl(companyId);
                purchaseTemplateSettingBl.AddSalesTemplateSettings(salesTemplateSettingsList, salesTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding sales template setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds field mappings to one named sales template. Company and template name go into the
        /// SalesTemplateFieldMappingBl constructor, and the list and userName go to the add call.
        /// </summary>
        public void AddSalesTemplateFieldMapping(Guid companyId, string templateName,
            List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName)
        {
            try
            {
                ISalesTemplateFieldMappingBl salesTemplateFieldMappingBl = new SalesTemplateFieldMappingBl(companyId, templateName);
                salesTemplateFieldMappingBl.AddSalesTemplateFieldMapping(salesTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding sales template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the field mappings of the named sales template through a business-layer object
        /// scoped to that name.
        /// </summary>
        public void DeleteSalesTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ISalesTemplateFieldMappingBl salesTemplateFieldMappingBl = new SalesTemplateFieldMappingBl(companyId, templateName);
                salesTemplateFieldMappingBl.DeleteSalesTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting sales template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the field mappings of the named sales template for the company, without copying
        /// or changing them.
        /// </summary>
        public List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ISalesTemplateFieldMappingBl salesTemplateFieldMappingBl = new SalesTemplateFieldMappingBl(companyId, templateName);
                return salesTemplateFieldMappingBl.GetSalesTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Lists the sales template names. The business-layer object is built without a template
        /// name because the whole list of names is wanted.
        /// </summary>
        public List<string> GetSalesTemplateNames(Guid companyId)
        {
            try
            {
                ISalesTemplateFieldMappingBl salesTemplateFieldMappingBl = new SalesTemplateFieldMappingBl(companyId);
                return salesTemplateFieldMappingBl.GetSalesTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion

        #region SalesByColumn

        /// <summary>
        /// Adds mappings for a sales template laid out by column. It follows the same scoping as
        /// the row-based sales mappings: company id and template name at construction, data at the
        /// call.
        /// </summary>
        public void AddSalesByColumnTemplateFieldMapping(Guid companyId, string templateName,
            List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                ISalesByColumnTemplateFieldMappingBl salesByColumnTemplateFieldMappingBl = new SalesByColumnTemplateFieldMappingBl(companyId, templateName);
                salesByColumnTemplateFieldMappingBl.AddSalesByColumnTemplateFieldMapping(salesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding salesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes the by-column sales mappings for the template named at construction of the
        /// business-layer object.
        /// </summary>
        public void DeleteSalesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ISalesByColumnTemplateFieldMappingBl salesByColumnTemplateFieldMappingBl = new SalesByColumnTemplateFieldMappingBl(companyId, templateName);
                salesByColumnTemplateFieldMappingBl.DeleteSalesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting salesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches the by-column sales mappings of one template. The result is returned inside the
        /// try, so a failure in the read is still logged before it propagates.
        /// </summary>
        public List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ISalesByColumnTemplateFieldMappingBl salesByColumnTemplateFieldMappingBl = new SalesByColumnTemplateFieldMappingBl(companyId, templateName);
                return salesByColumnTemplateFieldMappingBl.GetSalesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting salesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Returns the names of the by-column sales templates for the company, using the
        /// business-layer constructor that takes companyId alone.
        /// </summary>
        public List<string> GetSalesByColumnTemplateNames(Guid companyId)
        {
            try
            {
                ISalesByColumnTemplateFieldMappingBl salesByColumnTemplateFieldMappingBl = new SalesByColumnTemplateFieldMappingBl(companyId);
                return salesByColumnTemplateFieldMappingBl.GetSalesByColumnTemplateNames();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting salesByColumn template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        #endregion

        #region PurchaseByColumn

        /// <summary>
        /// Adds by-column purchase mappings for one named template. The list and userName reach
        /// PurchaseByColumnTemplateFieldMappingBl unchanged.
        /// </summary>
        public void AddPurchaseByColumnTemplateFieldMapping(Guid companyId, string templateName,
            List<PurchaseByColumnTemplateFieldMapping> purchaseByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingBl purchaseByColumnTemplateFieldMappingBl = new PurchaseByColumnTemplateFieldMappingBl(companyId, templateName);
                purchaseByColumnTemplateFieldMappingBl.AddPurchaseByColumnTemplateFieldMapping(purchaseByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding purchaseByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the by-column purchase mappings of the named template. Other templates of the
        /// company are not named in this call.
        /// </summary>
        public void DeletePurchaseByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingBl purchaseByColumnTemplateFieldMappingBl = new PurchaseByColumnTemplateFieldMappingBl(companyId, templateName);
                purchaseByColumnTemplateFieldMappingBl.DeletePurchaseByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting purchaseByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the by-column purchase mappings of one template exactly as the business layer
        /// gives them.
        /// </summary>
        public List<PurchaseByColumnTemplateFieldMapping> GetPurchaseByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingBl purchaseByColumnTemplateFieldMappingBl = new PurchaseByColumnTemplateFieldMappingBl(companyId, templateName);
                return purchaseByColumnTemplateFieldMappingBl.GetPurchaseByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchaseByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Lists the by-column purchase template names for the company. No template name is passed
        /// when the object is built.
        /// </summary>
        public List<string> GetPurchaseByColumnTemplateNames(Guid companyId)
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingBl purchaseByColumnTemplateFieldMappingBl = new PurchaseByColumnTemplateFieldMappingBl(companyId);
                return purchaseByColumnTemplateFieldMappingBl.GetPurchaseByColumnTemplateNames();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchaseByColumn template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        #endregion

        #region CreditNotesByColumn

        /// <summary>
        /// Adds credit-note mappings for a by-column template. Company id and template name scope
        /// the CreditNotesByColumnTemplateFieldMappingBl, and the mapping list and userName go to
        /// the add call.
        /// </summary>
        public void AddCreditNotesByColumnTemplateFieldMapping(Guid companyId, string templateName,
            List<CreditNotesByColumnTemplateFieldMapping> creditNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingBl creditNotesByColumnTemplateFieldMappingBl = new CreditNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                creditNotesByColumnTemplateFieldMappingBl.AddCreditNotesByColumnTemplateFieldMapping(creditNotesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding creditNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the credit-note by-column mappings of the named template through one
        /// business-layer call.
        /// </summary>
        public void DeleteCreditNotesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingBl creditNotesByColumnTemplateFieldMappingBl = new CreditNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                creditNotesByColumnTemplateFieldMappingBl.DeleteCreditNotesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting creditNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the credit-note by-column mappings of the named template, passed back without
        /// changes.
        /// </summary>
        public List<CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingBl creditNotesByColumnTemplateFieldMappingBl = new CreditNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                return creditNotesByColumnTemplateFieldMappingBl.GetCreditNotesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting creditNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Lists the credit-note by-column template names for the company through the constructor
        /// that takes only companyId.
        /// </summary>
        public List<string> GetCreditNotesByColumnTemplateNames(Guid companyId)
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingBl creditNotesByColumnTemplateFieldMappingBl = new CreditNotesByColumnTemplateFieldMappingBl(companyId);
                return creditNotesByColumnTemplateFieldMappingBl.GetCreditNotesByColumnTemplateNames();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting creditNotesByColumn template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }
        #endregion

        #region DebitNotesByColumn

        /// <summary>
        /// Adds debit-note mappings for a by-column template. It mirrors the credit-note method,
        /// using DebitNotesByColumnTemplateFieldMappingBl.
        /// </summary>
        public void AddDebitNotesByColumnTemplateFieldMapping(Guid companyId, string templateName,
            List<DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingBl debitNotesByColumnTemplateFieldMappingBl = new DebitNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                debitNotesByColumnTemplateFieldMappingBl.AddDebitNotesByColumnTemplateFieldMapping(debitNotesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding debitNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the debit-note by-column mappings of the named template. A failure is logged and
        /// then rethrown to the caller.
        /// </summary>
        public void DeleteDebitNotesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingBl debitNotesByColumnTemplateFieldMappingBl = new DebitNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                debitNotesByColumnTemplateFieldMappingBl.DeleteDebitNotesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting debitNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the debit-note by-column mappings of the named template as the business layer
        /// supplies them.
        /// </summary>
        public List<DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingBl debitNotesByColumnTemplateFieldMappingBl = new DebitNotesByColumnTemplateFieldMappingBl(companyId, templateName);
                return debitNotesByColumnTemplateFieldMappingBl.GetDebitNotesByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting debitNotesByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Lists the debit-note by-column template names for the company, with the business-layer
        /// object scoped by company only.
        /// </summary>
        public List<string> GetDebitNotesByColumnTemplateNames(Guid companyId)
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingBl debitNotesByColumnTemplateFieldMappingBl = new DebitNotesByColumnTemplateFieldMappingBl(companyId);
                return debitNotesByColumnTemplateFieldMappingBl.GetDebitNotesByColumnTemplateNames();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting debitNotesByColumn template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }
        #endregion

        #region PurchaseWithInventoryByColumn

        /// <summary>
        /// Adds by-column purchase-with-inventory mappings for one named template. Both arguments
        /// are forwarded unchanged to PurchaseWithInventoryByColumnTemplateFieldMappingBl.
        /// </summary>
        public void AddPurchaseWithInventoryByColumnTemplateFieldMapping(Guid companyId, string templateName,
            List<PurchaseWithInventoryByColumnTemplateFieldMapping> purchaseWithInventoryByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                IPurchaseWithInventoryByColumnTemplateFieldMappingBl purchaseWithInventoryByColumnTemplateFieldMappingBl = new PurchaseWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName);
                purchaseWithInventoryByColumnTemplateFieldMappingBl.AddPurchaseWithInventoryByColumnTemplateFieldMapping(purchaseWithInventoryByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding purchaseWithInventoryByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the purchase-with-inventory by-column mappings of the template named at
        /// construction.
        /// </summary>
        public void DeletePurchaseWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseWithInventoryByColumnTemplateFieldMappingBl purchaseWithInventoryByColumnTemplateFieldMappingBl = new PurchaseWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName);
                purchaseWithInventoryByColumnTemplateFieldMappingBl.DeletePurchaseWithInventoryByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting purchaseWithInventoryByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the purchase-with-inventory by-column mappings of one template for the company.
        /// As everywhere in this class, any failure is logged with ExceptionUtility detail and then
        /// rethrown.
        /// </summary>
        public List<PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IPurchaseWithInventoryByColumnTemplateFieldMappingBl purchaseWithInventoryByColumnTemplateFieldMappingBl = new PurchaseWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName);
                return purchaseWithInventoryByColumnTemplateFieldMappingBl.GetPurchaseWithInventoryByColumnTemplateFieldMappings();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchaseWithInventoryByColumn template field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        #endregion

        #endregion

        #endregion
    }
}
