/*
 * Exposes a company's e-commerce channel configuration to the UI layer as thin wrappers over the
 * local-database business layer: Flipkart B2B and B2C settings, field mappings and their
 * sales-return variants, TCS, expense and payment-settlement mappings, plus Shopify B2C settings
 * and field mappings and Meesho B2C settings. Every method builds a fresh business-layer object
 * from the company id inside its try block, makes one call on it and returns that call's result,
 * so this class holds no state between calls. Any exception, including one thrown by a
 * constructor, is logged through the class's _logger with its detail and then rethrown unchanged.
 * Shopify and Meesho pass an isSalesReturn flag into a single business class, while Flipkart uses
 * separate business classes for sales returns.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.ECommerce.Shopify;
using BusinessEntity.ECommerce.Meesho;
using log4net;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Flipkart;
using LocalDbBusinessLayer.ECommerce.Flipkart;
using LocalDbBusinessLayer.Interface.ECommerce.Shopify;
using LocalDbBusinessLayer.ECommerce.Shopify;
using LocalDbBusinessLayer.Interface.ECommerce.Meesho;
using LocalDbBusinessLayer.ECommerce.Meesho;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using LocalDbDataLayer.ECommerce.Flipkart;

namespace JaldeTix.Helper
{
    public partial class UIHelper : Interface.IUIHelper
    {
        #region Flipkart Setting B2B

        /// <summary>
        /// Returns the Flipkart B2B GST ledger settings exactly as FlipkartB2BSettingBl produces
        /// them for this company. Nothing is filtered, copied or null-checked here, so an empty or
        /// null result reaches the caller as is.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings(Guid companyId)
        {
            try
            {
                // The business object is created per call and scoped by companyId alone. Two calls
                // for different companies therefore share nothing through this class.
                IFlipkartB2BSettingBl flipkartSettingBl = new FlipkartB2BSettingBl(companyId);
                return flipkartSettingBl.GetFlipkartB2BGstLedgerSettings();
            }
            catch (Exception exception)
            {
                // GetExceptionDetail is an extension method on Exception, called here to put more
                // than the bare message into the log line.
                _logger.Error("Exception while getting flipkart settings b2b. Exception: " + exception.GetExceptionDetail());
                // The bare throw rethrows the original exception with its stack trace intact, so
                // the caller still sees the failure after it is logged. Writing throw exception
                // instead would reset the trace to this line.
                throw;
            }
        }

        /// <summary>
        /// Delegates removal of the company's B2B settings to the business layer. No existence
        /// check happens here, so the result for a company with no stored settings is whatever
        /// DeleteFlipkartB2BSettings does.
        /// </summary>
        public void DeleteFlipkartB2BSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSettingBl flipkartSettingBl = new FlipkartB2BSettingBl(companyId);
                flipkartSettingBl.DeleteFlipkartB2BSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves the B2B settings and their GST ledger settings together in one business-layer
        /// call, tagged with userName. This method does not call DeleteFlipkartB2BSettings first,
        /// so whether earlier rows are replaced depends on AddFlipkartB2BSettings itself.
        /// </summary>
        public void AddFlipkartB2BSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2BSettingBl flipkartSettingBl = new FlipkartB2BSettingBl(companyId);
                // Both lists are forwarded as given, with no null or emptiness check at this
                // level.
                flipkartSettingBl.AddFlipkartB2BSettings(flipkartSettings, flipkartGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart Field Mapping B2B

        /// <summary>
        /// Reads the B2B field mappings through FlipkartB2BFieldMappingBl. That class is separate
        /// from the settings business class, so settings and mappings are fetched by different
        /// objects.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2BFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2BFieldMappingBl flipkartFieldMappingBl = new FlipkartB2BFieldMappingBl(companyId);
                return flipkartFieldMappingBl.GetFlipkartB2BFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Removes the company's B2B field mappings. Like every method here, it constructs its
        /// business object inside the try block so that a construction failure is logged too.
        /// </summary>
        public void DeleteFlipkartB2BFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2BFieldMappingBl flipkartFieldMappingBl = new FlipkartB2BFieldMappingBl(companyId);
                flipkartFieldMappingBl.DeleteFlipkartB2BFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Stores the supplied B2B field mappings for the company under userName. The list goes to
        /// the business layer unchanged.
        /// </summary>
        public void AddFlipkartB2BFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2BFieldMappingBl flipkartFieldMappingBl = new FlipkartB2BFieldMappingBl(companyId);
                flipkartFieldMappingBl.AddFlipkartB2BFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart SalesReturn Setting B2B

        /// <summary>
        /// Sales-return settings have their own business class, FlipkartB2BSalesReturnSettingBl,
        /// rather than a flag on the B2B setting class. Edits to the sale-side methods above
        /// therefore do not touch this data.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2BSalesReturnSettingBl(companyId);
                return flipkartSalesReturnSettingBl.GetFlipkartB2BSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Reads the sales-return GST ledger list with a second, independent business object. A
        /// screen that needs both this and GetFlipkartB2BSalesReturnSettings causes two
        /// constructions for the same company.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2BSalesReturnSettingBl(companyId);
                return flipkartSalesReturnSettingBl.GetFlipkartB2BSalesReturnGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes B2B sales-return settings through the sales-return business class only; the B2B
        /// sale-side settings are reached through DeleteFlipkartB2BSettings, not here.
        /// </summary>
        public void DeleteFlipkartB2BSalesReturnSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2BSalesReturnSettingBl(companyId);
                flipkartSalesReturnSettingBl.DeleteFlipkartB2BSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// The parameter named FlipkartGstLedgerSettings shares its name with the entity type.
        /// Inside the body that name resolves to the parameter, which is what gets forwarded with
        /// the settings list and userName.
        /// </summary>
        public void AddFlipkartB2BSalesReturnSetting(Guid companyId, List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2BSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2BSalesReturnSettingBl(companyId);
                flipkartSalesReturnSettingBl.AddFlipkartB2BSalesReturnSettings(flipkartSalesReturnSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart SalesReturn Field Mapping B2B

        /// <summary>
        /// Reads B2B sales-return field mappings. They come back as the same FlipkartFieldMapping
        /// type used for sale mappings, but through FlipkartB2BSalesReturnFieldMappingBl.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2BSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2BSalesReturnFieldMappingBl(companyId);
                return flipkartSalesReturnFieldMappingBl.GetFlipkartB2BSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Removes the B2B sales-return field mappings by delegating to the sales-return mapping
        /// class. The sale-side mappings are untouched by this call.
        /// </summary>
        public void DeleteFlipkartB2BSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2BSalesReturnFieldMappingBl(companyId);
                flipkartSalesReturnFieldMappingBl.DeleteFlipkartB2BSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves sales-return field mappings for B2B under userName. The list is passed through
        /// without validation here.
        /// </summary>
        public void AddFlipkartB2BSalesReturnFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2BSalesReturnFieldMappingBl(companyId);
                flipkartSalesReturnFieldMappingBl.AddFlipkartB2BSalesReturnFieldMapping(flipkartSalesReturnFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart Setting B2C


        /// <summary>
        /// Unlike the B2B section, the B2C section reads the general settings list as well as the
        /// GST ledger list, each through its own call and its own business object.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2CSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSettingBl flipkartSettingBl = new FlipkartB2CSettingBl(companyId);
                return flipkartSettingBl.GetFlipkartB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Returns the B2C GST ledger settings. FlipkartB2CSettingBl is constructed a second time
        /// for this call even when GetFlipkartB2CSettings was just called for the same company.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSettingBl flipkartSettingBl = new FlipkartB2CSettingBl(companyId);
                return flipkartSettingBl.GetFlipkartB2CGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes the company's B2C settings through FlipkartB2CSettingBl. Failures are logged and
        /// rethrown, so the caller must handle them.
        /// </summary>
        public void DeleteFlipkartB2CSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSettingBl flipkartSettingBl = new FlipkartB2CSettingBl(companyId);
                flipkartSettingBl.DeleteFlipkartB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Sends B2C settings and GST ledger settings together with userName in one call. The
        /// capitalised parameter FlipkartGstLedgerSettings resolves to the argument inside the
        /// body, not to the type.
        /// </summary>
        public void AddFlipkartB2CSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2CSettingBl flipkartSettingBl = new FlipkartB2CSettingBl(companyId);
                flipkartSettingBl.AddFlipkartB2CSettings(flipkartSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart Field Mapping B2C

        /// <summary>
        /// Reads B2C field mappings. These use the same FlipkartFieldMapping entity as B2B, and
        /// only the business class chosen here (B2C rather than B2B) selects which set is returned.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2CFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2CFieldMappingBl flipkartFieldMappingBl = new FlipkartB2CFieldMappingBl(companyId);
                return flipkartFieldMappingBl.GetFlipkartB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Removes all B2C field mappings for the company as handled by FlipkartB2CFieldMappingBl.
        /// No list is passed, so the scope is decided by companyId alone.
        /// </summary>
        public void DeleteFlipkartB2CFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2CFieldMappingBl flipkartFieldMappingBl = new FlipkartB2CFieldMappingBl(companyId);
                flipkartFieldMappingBl.DeleteFlipkartB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Stores B2C field mappings for the company under userName. This method does not clear old
        /// mappings first; that is done only through DeleteFlipkartB2CFieldMappings.
        /// </summary>
        public void AddFlipkartB2CFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2CFieldMappingBl flipkartFieldMappingBl = new FlipkartB2CFieldMappingBl(companyId);
                flipkartFieldMappingBl.AddFlipkartB2CFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart SalesReturn Setting B2C


        /// <summary>
        /// Returns the B2C sales-return settings list through the dedicated sales-return business
        /// class, keeping sales-return data apart from the B2C sale settings.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2CSalesReturnSettingBl(companyId);
                return flipkartSalesReturnSettingBl.GetFlipkartB2CSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Reads the B2C sales-return GST ledger list with its own business object, independent of
        /// the settings read above.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2CSalesReturnSettingBl(companyId);
                return flipkartSalesReturnSettingBl.GetFlipkartB2CSalesReturnGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes B2C sales-return settings for the company; the sale-side B2C settings are not
        /// part of this call.
        /// </summary>
        public void DeleteFlipkartB2CSalesReturnSettings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2CSalesReturnSettingBl(companyId);
                flipkartSalesReturnSettingBl.DeleteFlipkartB2CSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves B2C sales-return settings and their GST ledger settings together, tagged with
        /// userName. Both lists go to the business layer unchanged.
        /// </summary>
        public void AddFlipkartB2CSalesReturnSetting(Guid companyId, List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2CSalesReturnSettingBl flipkartSalesReturnSettingBl = new FlipkartB2CSalesReturnSettingBl(companyId);
                flipkartSalesReturnSettingBl.AddFlipkartB2CSalesReturnSettings(flipkartSalesReturnSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart SalesReturn Field Mapping B2C

        /// <summary>
        /// Reads the B2C sales-return field mappings, the fourth Flipkart mapping set alongside B2B
        /// sale, B2B sales-return and B2C sale.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2CSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2CSalesReturnFieldMappingBl(companyId);
                return flipkartSalesReturnFieldMappingBl.GetFlipkartB2CSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Removes the B2C sales-return field mappings through
        /// FlipkartB2CSalesReturnFieldMappingBl. As elsewhere, an exception from construction or
        /// deletion is logged and rethrown.
        /// </summary>
        public void DeleteFlipkartB2CSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2CSalesReturnFieldMappingBl(companyId);
                flipkartSalesReturnFieldMappingBl.DeleteFlipkartB2CSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Stores the supplied B2C sales-return field mappings under userName without checking the
        /// list here.
        /// </summary>
        public void AddFlipkartB2CSalesReturnFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingBl flipkartSalesReturnFieldMappingBl = new FlipkartB2CSalesReturnFieldMappingBl(companyId);
                flipkartSalesReturnFieldMappingBl.AddFlipkartB2CSalesReturnFieldMapping(flipkartSalesReturnFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart Tcs Ledger

        /// <summary>
        /// Returns the TCS ledger mappings. The business object is keyed only by companyId, with no
        /// B2B, B2C or sales-return choice, so the whole company is served by a single TCS mapping
        /// set here.
        /// </summary>
        public List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper(Guid companyId)
        {
            try
            {
                IFlipkartTcsLedgerMapperBl flipkartTCSLedgerMapperBl = new FlipkartTcsLedgerMapperBl(companyId);
                // The local variable spelling differs from the one in the sibling methods, but it
                // is the same business class.
                return flipkartTCSLedgerMapperBl.GetFlipkartTcsLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves TCS mappings for the company under userName. The list is forwarded unchanged to
        /// AddFlipkartTcsLedgerMapper.
        /// </summary>
        public void AddFlipkartTcsLedgerMapper(Guid companyId, List<FlipkartTcsMapping> flipkartTcsMappings, string userName)
        {
            try
            {
                IFlipkartTcsLedgerMapperBl flipkartTcsLedgerMapperBl = new FlipkartTcsLedgerMapperBl(companyId);
                flipkartTcsLedgerMapperBl.AddFlipkartTcsLedgerMapper(flipkartTcsMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart Tcs ledger. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes the company's TCS ledger mappings. This method and AddFlipkartTcsLedgerMapper
        /// each build their own business object, so calling both makes two separate round trips.
        /// </summary>
        public void DeleteFlipkartTcsLedgerMapper(Guid companyId)
        {
            try
            {
                IFlipkartTcsLedgerMapperBl flipkartTcsLedgerMapperBl = new FlipkartTcsLedgerMapperBl(companyId);
                flipkartTcsLedgerMapperBl.DeleteFlipkartTcsLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkart Tcs ledger. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Flipkart Expense Ledger

        /// <summary>
        /// Returns the expense ledger mappings, again keyed only by companyId with no channel or
        /// sales-return variant.
        /// </summary>
        public List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper(Guid companyId)
        {
            try
            {
                IFlipkartExpenseLedgerMapperBl flipkartexpenseLedgerMapperBl = new FlipkartExpenseLedgerMapperBl(companyId);
                return flipkartexpenseLedgerMapperBl.GetFlipkartExpenseLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves expense ledger mappings for the company under userName. No null or empty check
        /// happens at this level.
        /// </summary>
        public void AddFlipkartExpenseLedgerMapper(Guid companyId, List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName)
        {
            try
            {
                IFlipkartExpenseLedgerMapperBl flipkartExpenseLedgerMapperBl = new FlipkartExpenseLedgerMapperBl(companyId);
                flipkartExpenseLedgerMapperBl.AddFlipkartExpenseLedgerMapper(flipkartExpenseMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding flipkart Expense ledger. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Removes the expense ledger mappings through FlipkartExpenseLedgerMapperBl. Failures are
        /// logged and rethrown.
        /// </summary>
        public void DeleteFlipkartExpenseLedgerMapper(Guid companyId)
        {
            try
            {
                IFlipkartExpenseLedgerMapperBl flipkartExpenseLedgerMapperBl = new FlipkartExpenseLedgerMapperBl(companyId);
                flipkartExpenseLedgerMapperBl.DeleteFlipkartExpenseLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting flipkart Expense ledger. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion 

        #region Flipkart PaymentSettlement Settings

        /// <summary>
        /// Stores payment-settlement field mappings for the company under userName. This section
        /// lists Add before Get and Delete, but no call order is enforced by these methods.
        /// </summary>
        public void AddFlipkartPaymentSettlementFieldMapping(Guid companyId, List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingBl flipkartPaymentSettlementFieldMappingBl = new FlipkartPaymentSettlementFieldMappingBl(companyId);
                flipkartPaymentSettlementFieldMappingBl.AddFlipkartPaymentSettlementFieldMapping(flipkartPaymentSettlementFieldMappings,userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding Flipkart payment settlement field mapping. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Reads payment-settlement field mappings. They are a distinct entity type,
        /// FlipkartPaymentSettlementFieldMapping, not the FlipkartFieldMapping used by the sale and
        /// sales-return sections.
        /// </summary>
        public List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingBl flipkartPaymentSettlementFieldMappingBl = new FlipkartPaymentSettlementFieldMappingBl(companyId);
                return flipkartPaymentSettlementFieldMappingBl.GetFlipkartPaymentSettlementFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Flipkart payment settlement field mapping. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }
     
        /// <summary>
        /// Deletes the company's payment-settlement field mappings by delegating to the business
        /// layer.
        /// </summary>
        public void DeleteFlipkartPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingBl flipkartPaymentSettlementFieldMappingBl = new FlipkartPaymentSettlementFieldMappingBl(companyId);
                flipkartPaymentSettlementFieldMappingBl.DeleteFlipkartPaymentSettlementFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting Flipkart payment settlement field mapping. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }



        #endregion

        #region Shopify Setting B2C

        /// <summary>
        /// isSalesReturn defaults to false and is passed into the ShopifyB2CSettingBl constructor,
        /// so one class serves both modes. For example, GetShopifyB2CSettings(id) builds new
        /// ShopifyB2CSettingBl(id, false), while GetShopifyB2CSettings(id, true) builds it with
        /// true.
        /// </summary>
        public List<ShopifySettings> GetShopifyB2CSettings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CSettingBl shopifySettingBl = new ShopifyB2CSettingBl(companyId, isSalesReturn);
                return shopifySettingBl.GetShopifyB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting shopify settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Reads Shopify GST ledger settings. The isSalesReturn value must match the one used when
        /// they were saved, because it is the only thing here that selects the mode.
        /// </summary>
        public List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CSettingBl shopifySettingBl = new ShopifyB2CSettingBl(companyId, isSalesReturn);
                return shopifySettingBl.GetShopifyB2CGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting shopify settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes Shopify B2C settings for the mode chosen by isSalesReturn. Omitting the argument
        /// targets the non-sales-return mode, since the default is false.
        /// </summary>
        public void DeleteShopifyB2CSettings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CSettingBl shopifySettingBl = new ShopifyB2CSettingBl(companyId, isSalesReturn);
                shopifySettingBl.DeleteShopifyB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding shopify setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Saves Shopify settings and GST ledger settings together under userName. isSalesReturn is
        /// placed last with a default so that callers which omit it get false.
        /// </summary>
        public void AddShopifyB2CSetting(Guid companyId, List<ShopifySettings> shopifySettings, List<ShopifyGstLedgerSettings> shopifyGstLedgerSettings, string userName, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CSettingBl shopifySettingBl = new ShopifyB2CSettingBl(companyId, isSalesReturn);
                shopifySettingBl.AddShopifyB2CSettings(shopifySettings, shopifyGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding shopify setting b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Shopify Field Mapping B2C

        /// <summary>
        /// Reads Shopify field mappings. As with settings, the mode is fixed when
        /// ShopifyB2CFieldMappingBl is constructed from isSalesReturn.
        /// </summary>
        public List<ShopifyFieldMapping> GetShopifyB2CFieldMappings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CFieldMappingBl shopifyFieldMappingBl = new ShopifyB2CFieldMappingBl(companyId, isSalesReturn);
                return shopifyFieldMappingBl.GetShopifyB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting shopify field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Deletes Shopify field mappings for the given company and mode. Callers that omit
        /// isSalesReturn affect the false mode only.
        /// </summary>
        public void DeleteShopifyB2CFieldMappings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CFieldMappingBl shopifyFieldMappingBl = new ShopifyB2CFieldMappingBl(companyId, isSalesReturn);
                shopifyFieldMappingBl.DeleteShopifyB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting shopify field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Stores Shopify field mappings under userName for the mode given by isSalesReturn. The
        /// list is forwarded unchanged.
        /// </summary>
        public void AddShopifyB2CFieldMapping(Guid companyId, List<ShopifyFieldMapping> shopifyFieldMappings, string userName, bool isSalesReturn = false)
        {
            try
            {
                IShopifyB2CFieldMappingBl shopifyFieldMappingBl = new ShopifyB2CFieldMappingBl(companyId, isSalesReturn);
                shopifyFieldMappingBl.AddShopifyB2CFieldMapping(shopifyFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding shopify field mapping b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        #endregion

        #region Meesho Setting B2C
       
        /// <summary>
        /// Reads Meesho B2C settings, using the same pattern as Shopify: isSalesReturn defaults to
        /// false and goes into the MeeshoB2CSettingBl constructor. For example,
        /// GetMeeshoB2CSettings(id, true) builds the business object with true.
        /// </summary>
        public List<MeeshoSettings> GetMeeshoB2CSettings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IMeeshoB2CSettingBl meeshoSettingBl = new MeeshoB2CSettingBl(companyId, isSalesReturn);
                return meeshoSettingBl.GetMeeshoB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting meesho settings b2b. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }
        #endregion
    }
}
