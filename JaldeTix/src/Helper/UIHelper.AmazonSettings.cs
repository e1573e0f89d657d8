/*
 * Forwards marketplace configuration requests from the UI layer to per-company business objects:
 * Jio and Amazon payment settlement mappings, Amazon TCS ledger mappings, Amazon B2B, B2C, vendor
 * and sales-return settings with their field mappings, and Flipkart B2B settings. Every method
 * builds a fresh business object from the company id, makes exactly one call on it, and returns
 * that call's result unchanged. The methods share no state apart from the class logger, so their
 * order does not matter to this layer. On failure each method logs the exception detail and
 * rethrows with a bare throw, so the caller still gets the original exception.
 */
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.ECommerce.Jio;
using DeviceManagerUtility;
using LocalDbBusinessLayer.ECommerce;
using LocalDbBusinessLayer.ECommerce.Amazon;
using LocalDbBusinessLayer.ECommerce.Flipkart;
using LocalDbBusinessLayer.ECommerce.Jio;
using LocalDbDataLayer.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using Utility;

namespace JaldeTix.Helper
{
    public partial class UIHelper : Interface.IUIHelper
    {
        #region Jio Payment Settlement

        /// <summary>
        /// Saves the given Jio settlement mappings for one company. The list and the user name are
        /// passed through unchecked, so a null or empty list reaches
        /// JioPaymentSettlementFieldMappingBl as it is, and any validation happens there.
        /// </summary>
        public void AddJioPaymentSettlementFieldMapping(Guid companyId, List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                // A new business object is built on each call and scoped by companyId. Nothing
                // from an earlier call for another company carries over, because the instance is
                // dropped as soon as the call returns.
                new JioPaymentSettlementFieldMappingBl(companyId).AddJioPaymentSettlementFieldMapping(jioPaymentSettlementFieldMappings, userName);
            }
            catch (Exception ex)
            {
                // The log entry names the operation and includes the full exception detail. It is
                // written before the rethrow, so the record exists even if a caller further up
                // swallows the exception.
                _logger.Error("Exception while adding Jio payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace. Writing throw ex would reset the
                // trace to this line and hide where in the business or data layer the failure
                // started.
                throw;
            }
        }

        /// <summary>
        /// Returns the business object's list exactly as produced. This method adds no copy, sort
        /// or null check, so callers must handle whatever comes back.
        /// </summary>
        public List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                return new JioPaymentSettlementFieldMappingBl(companyId).GetJioPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Takes no list and no user name. Which rows are removed is therefore decided by the
        /// business object from the company id alone.
        /// </summary>
        public void DeleteJioPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                // Any failure during the delete is logged below with the Jio settlement wording
                // and then passed on unchanged.
                new JioPaymentSettlementFieldMappingBl(companyId).DeleteJioPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Amazon Tcs Ledger

        /// <summary>
        /// Reads TCS ledger mappings for the company. The read, add and delete methods in this
        /// region all go through one company-scoped business type, AmazonTcsLedgerMapperBl.
        /// </summary>
        public List<AmazonTcsMapping> GetAmazonTcsLedgerMapper(Guid companyId)
        {
            try
            {
                return new AmazonTcsLedgerMapperBl(companyId).GetAmazonTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The user name is forwarded together with the mappings, and neither is checked here. A
        /// null list or name reaches AmazonTcsLedgerMapperBl unchanged.
        /// </summary>
        public void AddAmazonTcsLedgerMapper(Guid companyId, List<AmazonTcsMapping> amazonTcsMappings, string userName)
        {
            try
            {
                // As in every wrapper here, the business object serves this single call and is
                // then discarded. Storing it in a field would tie the helper to one company.
                new AmazonTcsLedgerMapperBl(companyId).AddAmazonTcsLedgerMapper(amazonTcsMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon Tcs ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// No list is passed, so what gets removed is decided by AmazonTcsLedgerMapperBl from the
        /// company id alone.
        /// </summary>
        public void DeleteAmazonTcsLedgerMapper(Guid companyId)
        {
            try
            {
                new AmazonTcsLedgerMapperBl(companyId).DeleteAmazonTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon Tcs ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Amazon B2B

        /// <summary>
        /// B2B settings and their GST ledger settings are read through two separate methods. Each
        /// one builds its own AmazonB2BSettingBl, so a caller that needs both makes two calls and
        /// gets two independent results.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2BSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2BSettingBl(companyId).GetAmazonB2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the GST ledger half of the B2B configuration. The other half comes from
        /// GetAmazonB2BSettings, and AddAmazonB2BSetting writes both halves in one call.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2BSettingBl(companyId).GetAmazonB2BGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A single delete call on AmazonB2BSettingBl; this region has no separate GST ledger
        /// delete. Whether ledger rows are removed too therefore depends entirely on
        /// DeleteAmazonB2BSettings.
        /// </summary>
        public void DeleteAmazonB2BSettings(Guid companyId)
        {
            try
            {
                new AmazonB2BSettingBl(companyId).DeleteAmazonB2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both lists go over in one call, so the settings and their GST ledger entries reach the
        /// business object together, with the same user name. The capitalised parameter is an
        /// ordinary list argument.
        /// </summary>
        public void AddAmazonB2BSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // A failure while handling either list surfaces from this one call, so it is
                // logged once by the catch below.
                new AmazonB2BSettingBl(companyId).AddAmazonB2BSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// B2B field mappings use their own business type, AmazonB2BFieldMappingBl, which is
        /// separate from the settings type above. The returned list is not checked here.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2BFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonB2BFieldMappingBl(companyId).GetAmazonB2BFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The company id is the only input. Nothing in this class links this delete to
        /// AddAmazonB2BFieldMapping or wraps the two calls in one unit.
        /// </summary>
        public void DeleteAmazonB2BFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonB2BFieldMappingBl(companyId).DeleteAmazonB2BFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Forwards the mapping list and user name in one call. Whether new mappings replace or add
        /// to the existing ones is decided by AmazonB2BFieldMappingBl, not here.
        /// </summary>
        public void AddAmazonB2BFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                new AmazonB2BFieldMappingBl(companyId).AddAmazonB2BFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sales-return settings use the same AmazonSettings type as sales settings but come from
        /// AmazonB2BSalesReturnSettingBl. The two sets are therefore read independently of each
        /// other.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2BSalesReturnSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2BSalesReturnSettingBl(companyId).GetAmazonB2BSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// GST ledger entries for B2B sales returns, the companion to
        /// GetAmazonB2BSalesReturnSettings. AddAmazonB2BSalesReturnSetting writes both in one call.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2BSalesReturnSettingBl(companyId).GetAmazonB2BSalesReturnGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removal is scoped only by the company id passed to AmazonB2BSalesReturnSettingBl. No
        /// list or user name is involved.
        /// </summary>
        public void DeleteAmazonB2BSalesReturnSettings(Guid companyId)
        {
            try
            {
                new AmazonB2BSalesReturnSettingBl(companyId).DeleteAmazonB2BSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like AddAmazonB2BSetting: the settings list and the GST ledger list travel
        /// together with the user name. A failure in either reaches this single catch block.
        /// </summary>
        public void AddAmazonB2BSalesReturnSetting(Guid companyId, List<AmazonSettings> amazonSalesReturnSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                new AmazonB2BSalesReturnSettingBl(companyId).AddAmazonB2BSalesReturnSettings(amazonSalesReturnSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sales-return field mappings reuse AmazonFieldMapping but are read through
        /// AmazonB2BSalesReturnFieldMappingBl, which keeps them apart from the B2B sales mappings.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonB2BSalesReturnFieldMappingBl(companyId).GetAmazonB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Takes only the company id. Which sales-return mappings are removed is decided by the
        /// business object.
        /// </summary>
        public void DeleteAmazonB2BSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonB2BSalesReturnFieldMappingBl(companyId).DeleteAmazonB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The list and user name pass through unchecked, so a null or empty list reaches
        /// AddAmazonB2BSalesReturnFieldMapping as it is.
        /// </summary>
        public void AddAmazonB2BSalesReturnFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                new AmazonB2BSalesReturnFieldMappingBl(companyId).AddAmazonB2BSalesReturnFieldMapping(amazonSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Amazon B2C

        /// <summary>
        /// B2C reads follow the same split as B2B. Settings and GST ledger settings come from two
        /// separate AmazonB2CSettingBl instances.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2CSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2CSettingBl(companyId).GetAmazonB2CSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the GST ledger list that AddAmazonB2CSetting writes alongside the B2C settings.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2CSettingBl(companyId).GetAmazonB2CGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes through AmazonB2CSettingBl with the company id as the only input.
        /// </summary>
        public void DeleteAmazonB2CSettings(Guid companyId)
        {
            try
            {
                new AmazonB2CSettingBl(companyId).DeleteAmazonB2CSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The settings, GST ledger settings and user name are forwarded in one call, so both lists
        /// reach AddAmazonB2CSettings together.
        /// </summary>
        public void AddAmazonB2CSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                new AmazonB2CSettingBl(companyId).AddAmazonB2CSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// B2C field mappings go through AmazonB2CFieldMappingBl, which is separate from the
        /// settings business type in this region.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2CFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonB2CFieldMappingBl(companyId).GetAmazonB2CFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The exception detail is logged before the rethrow, so the record survives even if a
        /// caller catches and ignores the exception.
        /// </summary>
        public void DeleteAmazonB2CFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonB2CFieldMappingBl(companyId).DeleteAmazonB2CFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Nothing here ties this add to the delete above. Whether new mappings replace or add to
        /// existing ones is up to AmazonB2CFieldMappingBl.
        /// </summary>
        public void AddAmazonB2CFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                new AmazonB2CFieldMappingBl(companyId).AddAmazonB2CFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Amazon Vendor

        /// <summary>
        /// Vendor settings share the AmazonSettings and AmazonGstLedgerSettings types with B2B and
        /// B2C but are read through AmazonVendorSettingBl.
        /// </summary>
        public List<AmazonSettings> GetAmazonVendorSettings(Guid companyId)
        {
            try
            {
                return new AmazonVendorSettingBl(companyId).GetAmazonVendorSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Companion list to GetAmazonVendorSettings. AddAmazonVendorSetting writes both in one
        /// call.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new AmazonVendorSettingBl(companyId).GetAmazonVendorGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The company id is the sole input, and AmazonVendorSettingBl decides the scope of the
        /// removal.
        /// </summary>
        public void DeleteAmazonVendorSettings(Guid companyId)
        {
            try
            {
                new AmazonVendorSettingBl(companyId).DeleteAmazonVendorSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both vendor lists and the user name are passed together in a single call to
        /// AddAmazonVendorSettings.
        /// </summary>
        public void AddAmazonVendorSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                new AmazonVendorSettingBl(companyId).AddAmazonVendorSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Vendor field mappings are read through their own business type. The list comes back
        /// unchanged, with no null check at this layer.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonVendorFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonVendorFieldMappingBl(companyId).GetAmazonVendorFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The deletion scope comes from the company id alone, through a fresh
        /// AmazonVendorFieldMappingBl.
        /// </summary>
        public void DeleteAmazonVendorFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonVendorFieldMappingBl(companyId).DeleteAmazonVendorFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The mapping list and user name pass through unchecked to AddAmazonVendorFieldMapping.
        /// </summary>
        public void AddAmazonVendorFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                new AmazonVendorFieldMappingBl(companyId).AddAmazonVendorFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Amazon B2C Sales Return

        /// <summary>
        /// B2C sales-return settings come from AmazonB2CSalesReturnSettingBl. They are kept apart
        /// from the B2C sales settings even though both use AmazonSettings.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2CSalesReturnSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2CSalesReturnSettingBl(companyId).GetAmazonB2CSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// GST ledger companion to GetAmazonB2CSalesReturnSettings. AddAmazonB2CSalesReturnSetting
        /// writes both lists together.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings(Guid companyId)
        {
            try
            {
                return new AmazonB2CSalesReturnSettingBl(companyId).GetAmazonB2CSalesReturnGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Takes only the company id, so AmazonB2CSalesReturnSettingBl decides what is deleted.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnSettings(Guid companyId)
        {
            try
            {
                new AmazonB2CSalesReturnSettingBl(companyId).DeleteAmazonB2CSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The settings list, GST ledger list and user name go over in one call, so a failure in
        /// either list is caught and logged once here.
        /// </summary>
        public void AddAmazonB2CSalesReturnSetting(Guid companyId, List<AmazonSettings> amazonSalesReturnSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                new AmazonB2CSalesReturnSettingBl(companyId).AddAmazonB2CSalesReturnSettings(amazonSalesReturnSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// B2C sales-return mappings are returned exactly as AmazonB2CSalesReturnFieldMappingBl
        /// builds them.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonB2CSalesReturnFieldMappingBl(companyId).GetAmazonB2CSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// The company id is the only input. Nothing here orders this delete against the add below.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonB2CSalesReturnFieldMappingBl(companyId).DeleteAmazonB2CSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The list and user name are forwarded unchecked. A null or empty list reaches the
        /// business object as it is.
        /// </summary>
        public void AddAmazonB2CSalesReturnFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                new AmazonB2CSalesReturnFieldMappingBl(companyId).AddAmazonB2CSalesReturnFieldMapping(amazonSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Amazon Payment Settlement

        /// <summary>
        /// Amazon settlement mappings use their own entity type,
        /// AmazonPaymentSettlementFieldMapping, rather than AmazonFieldMapping. They are saved
        /// through AmazonPaymentSettlementFieldMappingBl with the user name.
        /// </summary>
        public void AddAmazonPaymentSettlementFieldMapping(Guid companyId, List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                new AmazonPaymentSettlementFieldMappingBl(companyId).AddAmazonPaymentSettlementFieldMapping(amazonPaymentSettlementFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Amazon payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the business object's settlement mapping list unchanged.
        /// </summary>
        public List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                return new AmazonPaymentSettlementFieldMappingBl(companyId).GetAmazonPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Amazon payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The delete takes only the company id, and AmazonPaymentSettlementFieldMappingBl decides
        /// which rows go.
        /// </summary>
        public void DeleteAmazonPaymentSettlementFieldMappings(Guid companyId)
        {
            try
            {
                new AmazonPaymentSettlementFieldMappingBl(companyId).DeleteAmazonPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Amazon payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
         
        #region Flipkart B2B

        /// <summary>
        /// Reads Flipkart B2B settings through FlipkartB2BSettingBl, scoped by the company id, and
        /// returns them unchanged.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2BSettings(Guid companyId)
        {
            try
            {
                return new FlipkartB2BSettingBl(companyId).GetFlipkartB2BSettings();
            }
            catch (Exception ex)
            {
                // Logged with the Flipkart wording, then rethrown with a bare throw, so the caller
                // sees the original exception and stack trace.
                _logger.Error("Exception while getting flipkart settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
