/*
 * Exposes the inventory template operations of the IUIHelper implementation for the purchase and
 * sales template families, with and without batches and by-column layouts. Each method creates a
 * new business-layer object for that one call, scoped by company id, and also by template name for
 * field-mapping work, then hands the arguments straight to it. Template names, field mappings and
 * company-wide settings with their GST ledger settings are read, added and deleted this way. No
 * state is kept between calls except the shared _logger. Every failure is logged with its
 * exception detail and rethrown, so callers still see the original exception.
 */
using BusinessEntity.PurchaseWithInventoryTemplate;
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;
using BusinessEntity.SalesWithInventoryByColumnTemplate;
using BusinessEntity.SalesWithInventoryTemplate;
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using JaldeTix.Helper.Interface;
using LocalDbBusinessLayer.PurchaseWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.PurchaseWithInventoryTemplate;
using LocalDbBusinessLayer.PurchaseWithInventoryWithBatchByColumnTemplate;
using LocalDbBusinessLayer.SalesWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.SalesWithInventoryTemplate;
using LocalDbBusinessLayer.SalesWithInventoryWithBatchByColumnTemplate;
using LocalDbBusinessLayer.SalesWithInventoryWithBatchTemplate;
using System;
using System.Collections.Generic;
using Utility;

namespace JaldeTix.Helper
{
    public partial class UIHelper : IUIHelper
    {
        #region PurchaseWithInventoryByColumn Template

        /// <summary>
        /// Returns the template names stored for the by-column purchase variant. The business
        /// object is built from the company id alone because the list covers every template of that
        /// company. This region holds only this name lookup.
        /// </summary>
        public List<string> GetPurchaseWithInventoryByColumnTemplateNames(Guid companyId)
        {
            try
            {
                // The list is returned exactly as the business layer produced it; this wrapper
                // does not sort, filter or check it for null.
                return new PurchaseWithInventoryByColumnTemplateFieldMappingBl(companyId).GetPurchaseWithInventoryByColumnTemplateNames();
            }
            catch (Exception exception)
            {
                // The text from ExceptionUtility.GetExceptionDetail is appended to a fixed prefix,
                // so the log line names which template operation failed as well as what went
                // wrong.
                _logger.Error("Exception while getting purchaseWithInventoryByColumn template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw rethrows the caught exception with its original stack trace, so
                // logging here adds context without hiding where the failure began.
                throw;
            }
        }

        #endregion

        #region PurchaseWithInventoryWithBatchByColumn Template

        #region FieldMapping

        /// <summary>
        /// Passes a list of field mappings for one named template of one company to the business
        /// layer, along with userName. Whether an add replaces or appends to existing mappings is
        /// decided in the business layer; this wrapper does not call the matching delete first.
        /// </summary>
        public void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(Guid companyId, String templateName, List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, String userName)
        {
            try
            {
                // The two-argument constructor binds the business object to companyId and
                // templateName, so the mapping list carries no template key of its own. The object
                // is discarded when the call returns.
                new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // The exception is logged before it propagates, so a failed add leaves a trace
                // even if a caller further up swallows the exception.
                _logger.Error("Exception while adding purchaseWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the field mappings of one named template. Unlike the settings deletes further
        /// down, this is scoped by template name as well as company.
        /// </summary>
        public void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                // Returns nothing, so a caller learns of a failure only through the rethrown
                // exception, never from a result value.
                new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting purchaseWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads back the mappings stored for one template, as the same entity type that the add
        /// method above accepts. A caller can therefore load, edit and re-add a template's mappings
        /// without converting between types.
        /// </summary>
        public List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists template names for the batch by-column purchase variant through the company-only
        /// constructor. A caller can pick one of these names and pass it as templateName to the
        /// mapping methods of this region.
        /// </summary>
        public List<String> GetPurchaseWithInventoryWithBatchByColumnTemplateNames(Guid companyId)
        {
            try
            {
                // Uses the same business-layer class as the mapping methods but its one-argument
                // constructor, because no single template is being addressed.
                return new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId).GetPurchaseWithInventoryWithBatchByColumnTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventoryWithBatchByColumn template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #endregion

        #region SalesWithInventoryWithBatchByColumn Template

        #region FieldMapping

        /// <summary>
        /// Adds field mappings for one sales template of the batch by-column kind. It follows the
        /// same pattern as the purchase version above: a per-call business object keyed by company
        /// and template, with userName passed through.
        /// </summary>
        public void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(Guid companyId, String templateName, List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> salesWithInventoryWithBatchByColumnTemplateFieldMappings, String userName)
        {
            try
            {
                // Nothing is checked before delegating, so a null list or name reaches the
                // business layer as it is, and any error it raises comes back through the catch
                // below.
                new SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(salesWithInventoryWithBatchByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the batch by-column sales mappings of one template of the company.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                // A fresh business object is created here too, so no state from an earlier add or
                // read in this class can affect the delete.
                new SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting salesWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the stored batch by-column sales mappings for one template, typed as the entity
        /// list the matching add method takes.
        /// </summary>
        public List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId, templateName).GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatchByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists the batch by-column sales template names for a company; no template name is
        /// needed, so the company-only constructor is used.
        /// </summary>
        public List<String> GetSalesWithInventoryWithBatchByColumnTemplateNames(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(companyId).GetSalesWithInventoryWithBatchByColumnTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatchByColumn template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The rethrow keeps the original exception type, so callers can still catch
                // specific business-layer exceptions after this log entry.
                throw;
            }
        }

        #endregion

        #endregion

        #region SalesWithInventoryByColumn Template

        #region FieldMapping

        /// <summary>
        /// Adds by-column sales field mappings for one template, passing the list and userName
        /// unchanged to a business object bound to that company and template.
        /// </summary>
        public void AddSalesWithInventoryByColumnTemplateFieldMapping(Guid companyId, String templateName, List<SalesWithInventoryByColumnTemplateFieldMapping> salesWithInventoryByColumnTemplateFieldMappings, String userName)
        {
            try
            {
                new SalesWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName).AddSalesWithInventoryByColumnTemplateFieldMapping(salesWithInventoryByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventoryByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the by-column sales mappings of one template of the company.
        /// </summary>
        public void DeleteSalesWithInventoryByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                new SalesWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName).DeleteSalesWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting salesWithInventoryByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the by-column sales mappings of one template, in the same entity type the add
        /// method takes.
        /// </summary>
        public List<SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new SalesWithInventoryByColumnTemplateFieldMappingBl(companyId, templateName).GetSalesWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns every by-column sales template name for the company through the company-only
        /// constructor of the mapping business class.
        /// </summary>
        public List<String> GetSalesWithInventoryByColumnTemplateNames(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryByColumnTemplateFieldMappingBl(companyId).GetSalesWithInventoryByColumnTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryByColumn template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #endregion

        #region SalesWithInventory Template

        #region Settings

        /// <summary>
        /// Reads the sales-with-inventory settings for the company. There is no template parameter,
        /// so settings in this region are kept per company rather than per template.
        /// </summary>
        public List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings(Guid companyId)
        {
            try
            {
                // A new settings business object is created for each call, so reading settings and
                // then reading GST ledger settings are two independent business-layer calls.
                return new SalesWithInventoryTemplateSettingBl(companyId).GetSalesWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventory template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the GST ledger settings that go with the sales-with-inventory settings. They
        /// come from the same settings business class but from a separate method and a separate
        /// instance.
        /// </summary>
        public List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryTemplateSettingBl(companyId).GetSalesWithInventoryTemplateGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventory template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the company's sales-with-inventory settings. It takes no template name, so it
        /// covers the company as a whole.
        /// </summary>
        public void DeleteSalesWithInventoryTemplateSettings(Guid companyId)
        {
            try
            {
                // Any error raised by the business layer is logged and rethrown, so a caller can
                // tell a failed delete from a successful one.
                new SalesWithInventoryTemplateSettingBl(companyId).DeleteSalesWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventory template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Saves both settings lists in one call to the business layer together with userName. The
        /// wrapper does not delete first, so any clearing of earlier settings is left to the caller
        /// or the business layer.
        /// </summary>
        public void AddSalesWithInventoryTemplateSetting(Guid companyId, List<SalesWithInventoryTemplateSettings> salesWithInventoryTemplateSettingsList, 
            List<SalesWithInventoryTemplateGstLedgerSettings> salesWithInventoryTemplateGstLedgerSettingsList, String userName)
        {
            try
            {
                // Both lists go to a single business-layer method, so they are handled together
                // rather than through two separate wrapper calls.
                new SalesWithInventoryTemplateSettingBl(companyId).AddSalesWithInventoryTemplateSettings(salesWithInventoryTemplateSettingsList, salesWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventory template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region FieldMapping

        /// <summary>
        /// Adds field mappings for one sales-with-inventory template; the list and userName go
        /// straight to a business object bound to the company and template name.
        /// </summary>
        public void AddSalesWithInventoryTemplateFieldMapping(Guid companyId, String templateName, List<SalesWithInventoryTemplateFieldMapping> salesWithInventoryTemplateFieldMappings, String userName)
        {
            try
            {
                new SalesWithInventoryTemplateFieldMappingBl(companyId, templateName).AddSalesWithInventoryTemplateFieldMapping(salesWithInventoryTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the sales-with-inventory field mappings of one template; company settings in the
        /// region above are not touched by this call.
        /// </summary>
        public void DeleteSalesWithInventoryTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                new SalesWithInventoryTemplateFieldMappingBl(companyId, templateName).DeleteSalesWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting salesWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the sales-with-inventory mappings of one template, in the entity type the add
        /// method above takes.
        /// </summary>
        public List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new SalesWithInventoryTemplateFieldMappingBl(companyId, templateName).GetSalesWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists the sales-with-inventory template names for the company without naming a template,
        /// using the one-argument constructor.
        /// </summary>
        public List<String> GetSalesWithInventoryTemplateNames(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryTemplateFieldMappingBl(companyId).GetSalesWithInventoryTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventory template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #endregion

        #region SalesWithInventoryWithBatch Template

        #region Settings
        /// <summary>
        /// Reads the company's batch sales settings. Like the non-batch version, it takes only the
        /// company id, so the settings apply to the company and not to one template.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryWithBatchTemplateSettingBl(companyId).GetSalesWithInventoryWithBatchTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatch template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the GST ledger settings of the batch sales family through its own call on a new
        /// settings business object.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryWithBatchTemplateSettingBl(companyId).GetSalesWithInventoryWithBatchTemplateGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatch template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the batch sales settings of the company; only companyId reaches the business
        /// layer.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchTemplateSettings(Guid companyId)
        {
            try
            {
                new SalesWithInventoryWithBatchTemplateSettingBl(companyId).DeleteSalesWithInventoryWithBatchTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventoryWithBatch template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Passes both batch sales lists, settings and GST ledger settings, to one business-layer
        /// call with userName, in the same way as the non-batch sales settings add.
        /// </summary>
        public void AddSalesWithInventoryWithBatchTemplateSetting(Guid companyId, List<SalesWithInventoryWithBatchTemplateSettings> salesWithInventoryWithBatchTemplateSettingsList,
            List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> salesWithInventoryWithBatchTemplateGstLedgerSettingsList, String userName)
        {
            try
            {
                new SalesWithInventoryWithBatchTemplateSettingBl(companyId).AddSalesWithInventoryWithBatchTemplateSettings(salesWithInventoryWithBatchTemplateSettingsList, salesWithInventoryWithBatchTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventoryWithBatch template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region FieldMapping

        /// <summary>
        /// Adds batch sales field mappings for one template; the business object is bound to
        /// companyId and templateName for this call only.
        /// </summary>
        public void AddSalesWithInventoryWithBatchTemplateFieldMapping(Guid companyId, String templateName, List<SalesWithInventoryWithBatchTemplateFieldMapping> salesWithInventoryWithBatchTemplateFieldMappings, String userName)
        {
            try
            {
                new SalesWithInventoryWithBatchTemplateFieldMappingBl(companyId, templateName).AddSalesWithInventoryWithBatchTemplateFieldMapping(salesWithInventoryWithBatchTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding salesWithInventoryWithBatch template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the batch sales mappings of one template of the company.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                new SalesWithInventoryWithBatchTemplateFieldMappingBl(companyId, templateName).DeleteSalesWithInventoryWithBatchTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting salesWithInventoryWithBatch template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the batch sales mappings of one template, in the entity type the matching add
        /// accepts.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new SalesWithInventoryWithBatchTemplateFieldMappingBl(companyId, templateName).GetSalesWithInventoryWithBatchTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatch template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists the batch sales template names for the company; the one-argument constructor is
        /// used because no template is being addressed.
        /// </summary>
        public List<String> GetSalesWithInventoryWithBatchTemplateNames(Guid companyId)
        {
            try
            {
                return new SalesWithInventoryWithBatchTemplateFieldMappingBl(companyId).GetSalesWithInventoryWithBatchTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting salesWithInventoryWithBatch template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #endregion

        #region PurchaseWithInventory Template

        #region Settings
        /// <summary>
        /// Reads the company's purchase-with-inventory settings; as with the sales settings, there
        /// is no template parameter.
        /// </summary>
        public List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings(Guid companyId)
        {
            try
            {
                return new PurchaseWithInventoryTemplateSettingBl(companyId).GetPurchaseWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventory template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the purchase GST ledger settings through a separate call and a separate instance
        /// from the settings read above.
        /// </summary>
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new PurchaseWithInventoryTemplateSettingBl(companyId).GetPurchaseWithInventoryTemplateGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventory template settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the purchase-with-inventory settings of the company; only the company id is
        /// passed on.
        /// </summary>
        public void DeletePurchaseWithInventoryTemplateSettings(Guid companyId)
        {
            try
            {
                new PurchaseWithInventoryTemplateSettingBl(companyId).DeletePurchaseWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding purchaseWithInventory template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Passes the purchase settings and GST ledger settings lists to one business-layer call
        /// along with userName. Nothing is deleted beforehand.
        /// </summary>
        public void AddPurchaseWithInventoryTemplateSetting(Guid companyId, List<PurchaseWithInventoryTemplateSettings> purchaseWithInventoryTemplateSettingsList, 
            List<PurchaseWithInventoryTemplateGstLedgerSettings> purchaseWithInventoryTemplateGstLedgerSettingsList, String userName)
        {
            try
            {
                // The call spans two lines but is a single invocation, so both lists reach the
                // business layer together.
                new PurchaseWithInventoryTemplateSettingBl(companyId).AddPurchaseWithInventoryTemplateSettings(purchaseWithInventoryTemplateSettingsList, 
                    purchaseWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding purchaseWithInventory template setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region FieldMapping

        /// <summary>
        /// Adds purchase-with-inventory field mappings for one template, passing the list and
        /// userName to a business object bound to that company and template.
        /// </summary>
        public void AddPurchaseWithInventoryTemplateFieldMapping(Guid companyId, String templateName, List<PurchaseWithInventoryTemplateFieldMapping> purchaseWithInventoryTemplateFieldMappings, String userName)
        {
            try
            {
                new PurchaseWithInventoryTemplateFieldMappingBl(companyId, templateName).AddPurchaseWithInventoryTemplateFieldMapping(purchaseWithInventoryTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding purchaseWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the purchase-with-inventory mappings of one template; the purchase settings
        /// above are not affected.
        /// </summary>
        public void DeletePurchaseWithInventoryTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                new PurchaseWithInventoryTemplateFieldMappingBl(companyId, templateName).DeletePurchaseWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting purchaseWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the purchase-with-inventory mappings of one template, in the entity type the add
        /// method accepts.
        /// </summary>
        public List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings(Guid companyId, String templateName)
        {
            try
            {
                return new PurchaseWithInventoryTemplateFieldMappingBl(companyId, templateName).GetPurchaseWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventory template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists the purchase-with-inventory template names for the company through the
        /// company-only constructor, in the same way as every other name lookup in this class.
        /// </summary>
        public List<String> GetPurchaseWithInventoryTemplateNames(Guid companyId)
        {
            try
            {
                return new PurchaseWithInventoryTemplateFieldMappingBl(companyId).GetPurchaseWithInventoryTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchaseWithInventory template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // This final rethrow follows the same pattern as every method above: log with
                // detail, then let the original exception continue to the caller.
                throw;
            }
        }

        #endregion

        #endregion
    }
}
