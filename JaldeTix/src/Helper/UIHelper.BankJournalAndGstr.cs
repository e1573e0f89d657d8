/*
 * Gives the UI one place to save, delete and read per-company field mappings for import templates
 * (bank, bank with foreign currency, journal by column, journal by row), per-company GSTR-2A,
 * GSTR-2B, GSTR-1 e-invoice and GSTR-1 JSON settings, and the Tally and Zoho ledger maps. Each
 * method builds a new local-database business object for the call and forwards to it. For work on
 * one template's mappings, the company id and the template name go to the constructor. Apart from
 * the class logger, the methods share no state between calls. Any exception is logged with its
 * detail and rethrown unchanged, so callers still have to handle failures.
 */
using BusinessEntity;
using BusinessEntity.BankTemplate;
using BusinessEntity.GSTR1;
using BusinessEntity.GSTR1.JSON;
using BusinessEntity.GSTR2A;
using BusinessEntity.GSTR2B;
using BusinessEntity.Interface;
using BusinessEntity.JournalByColumnTemplate;
using BusinessEntity.JournalByRowTemplate;
using JaldeTix.Helper.Interface;
using LocalDbBusinessLayer.Interface;
using LocalDbBusinessLayer.Interface.BankTemplate;
using LocalDbBusinessLayer.Interface.GSTR1.EInvoice;
using LocalDbBusinessLayer.Interface.GSTR1.Json;
using LocalDbBusinessLayer.Interface.GSTR2A;
using LocalDbBusinessLayer.Interface.GSTR2B;
using LocalDbBusinessLayer.Interface.JournalByColumnTemplate;
using LocalDbBusinessLayer.Interface.JournalByRowTemplate;
using System;
using System.Collections.Generic;
using Utility;

namespace JaldeTix.Helper
{
    public partial class UIHelper
        : IUIHelper
    {
        /// <summary>
        /// One logger for the declaring type, created once when the type is initialized and used by
        /// every method here; in a static field initializer GetCurrentMethod().DeclaringType
        /// resolves to UIHelper.
        /// </summary>
        private static readonly log4net.ILog _logger = 
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Saves the given field mappings for one template of one company and passes userName
        /// along. The business object takes companyId and templateName in its constructor, so a
        /// fresh one is built for every call instead of being kept on the helper.
        /// </summary>
        public void AddBankTemplateFieldMapping(Guid companyId, string templateName, List<BankTemplateFieldMapping> bankTemplateFieldMappings, string userName)
        {
            try
            {
                // Construction sits inside the try, so a failure while building the business
                // object is logged and rethrown the same way as a failure in the call itself.
                IBankTemplateFieldMappingBl bankTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankTemplateFieldMappingBl(companyId, templateName);
                bankTemplateFieldMappingBl.AddBankTemplateFieldMapping(bankTemplateFieldMappings, userName);
                return;
            }
            catch (Exception e)
            {
                // Logging comes before the rethrow, so the failure is recorded here even if a
                // caller later swallows the exception; the same log-then-rethrow steps repeat in
                // every method below.
                _logger.Error("Exception while adding bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw keeps the original stack trace, while throw e would restart it at
                // this line.
                throw;
            }
        }

        /// <summary>
        /// Deletes the stored field mappings of the named template for this company; unlike the
        /// add, no user name is passed down.
        /// </summary>
        public void DeleteBankTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IBankTemplateFieldMappingBl bankTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankTemplateFieldMappingBl(companyId, templateName);
                bankTemplateFieldMappingBl.DeleteBankTemplateFieldMappings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // Rethrowing leaves it to the caller to report the failure to the user; this
                // method only logs it.
                throw;
            }
        }

        /// <summary>
        /// Returns the business layer's list as is, so what an unknown template name yields is
        /// decided there, not here.
        /// </summary>
        public List<BankTemplateFieldMapping> GetBankTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IBankTemplateFieldMappingBl bankTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankTemplateFieldMappingBl(companyId, templateName);
                return bankTemplateFieldMappingBl.GetBankTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists the company's bank template names. It uses the constructor that takes only the
        /// company id, because no template is picked yet. A name from this list can then be passed
        /// to the get, add and delete methods above.
        /// </summary>
        public List<string> GetBankTemplateNames(Guid companyId)
        {
            try
            {
                IBankTemplateFieldMappingBl bankTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankTemplateFieldMappingBl(companyId);
                return bankTemplateFieldMappingBl.GetBankTemplateNames();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting bank template names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        /// <summary>
        /// Mirrors AddBankTemplateFieldMapping but goes through the foreign currency business
        /// object and entity type, so these mappings are handled apart from the plain bank ones.
        /// </summary>
        public void AddBankWithForeignCurrencyTemplateFieldMapping(Guid companyId, string templateName, List<BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplateFieldMappings, string userName)
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingBl bankWithForeignCurrencyTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankWithForeignCurrencyTemplateFieldMappingBl(companyId, templateName);
                bankWithForeignCurrencyTemplateFieldMappingBl.AddBankWithForeignCurrencyTemplateFieldMapping(bankWithForeignCurrencyTemplateFieldMappings, userName);
                return;
            }
            catch (Exception e)
            {
                // This log text is the same as in AddBankTemplateFieldMapping, so the message
                // alone doesn't tell a foreign currency failure from a plain bank one.
                _logger.Error("Exception while adding bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the foreign currency mappings of one template for this company; the log text
        /// below is shared with the plain bank delete.
        /// </summary>
        public void DeleteBankWithForeignCurrencyTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingBl bankWithForeignCurrencyTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankWithForeignCurrencyTemplateFieldMappingBl(companyId, templateName);
                bankWithForeignCurrencyTemplateFieldMappingBl.DeleteBankWithForeignCurrencyTemplateFieldMappings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the foreign currency mappings for one template of this company straight from the
        /// business layer.
        /// </summary>
        public List<BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingBl bankWithForeignCurrencyTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankWithForeignCurrencyTemplateFieldMappingBl(companyId, templateName);
                return bankWithForeignCurrencyTemplateFieldMappingBl.GetBankWithForeignCurrencyTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting bank template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists foreign currency template names using the company-only constructor; its log text
        /// is also shared with GetBankTemplateNames.
        /// </summary>
        public List<string> GetBankWithForeignCurrencyTemplateNames(Guid companyId)
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingBl bankWithForeignCurrencyTemplateFieldMappingBl = new LocalDbBusinessLayer.BankTemplate.BankWithForeignCurrencyTemplateFieldMappingBl(companyId);
                return bankWithForeignCurrencyTemplateFieldMappingBl.GetBankWithForeignCurrencyTemplateNames();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting bank template names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves the journal-by-column template mappings for one company and template, following
        /// the same build, forward, log and rethrow steps as the bank methods.
        /// </summary>
        public void AddJournalByColumnTemplateFieldMapping(Guid companyId, string templateName, List<JournalByColumnTemplateFieldMapping> journalByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                IJournalByColumnTemplateFieldMappingBl journalByColumnTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByColumnTemplate.JournalByColumnTemplateFieldMappingBl(companyId, templateName);
                journalByColumnTemplateFieldMappingBl.AddJournalByColumnTemplateFieldMapping(journalByColumnTemplateFieldMappings, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding journalByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the journal-by-column mappings of the named template for this company.
        /// </summary>
        public void DeleteJournalByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IJournalByColumnTemplateFieldMappingBl journalByColumnTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByColumnTemplate.JournalByColumnTemplateFieldMappingBl(companyId, templateName);
                journalByColumnTemplateFieldMappingBl.DeleteJournalByColumnTemplateFieldMappings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting journalByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the journal-by-column mappings of one template for this company.
        /// </summary>
        public List<JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IJournalByColumnTemplateFieldMappingBl journalByColumnTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByColumnTemplate.JournalByColumnTemplateFieldMappingBl(companyId, templateName);
                return journalByColumnTemplateFieldMappingBl.GetJournalByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting journalByColumn template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists journal-by-column template names for the company; only companyId goes to the
        /// constructor.
        /// </summary>
        public List<string> GetJournalByColumnTemplateNames(Guid companyId)
        {
            try
            {
                IJournalByColumnTemplateFieldMappingBl journalByColumnTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByColumnTemplate.JournalByColumnTemplateFieldMappingBl(companyId);
                return journalByColumnTemplateFieldMappingBl.GetJournalByColumnTemplateNames();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting journalByColumn template names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves journal-by-row template mappings. Row and column templates use separate business
        /// objects and entity types, so a mapping list of one kind can't be passed to the other
        /// kind's method.
        /// </summary>
        public void AddJournalByRowTemplateFieldMapping(Guid companyId, string templateName, List<JournalByRowTemplateFieldMapping> journalByRowTemplateFieldMappings, string userName)
        {
            try
            {
                IJournalByRowTemplateFieldMappingBl journalByRowTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByRowTemplate.JournalByRowTemplateFieldMappingBl(companyId, templateName);
                journalByRowTemplateFieldMappingBl.AddJournalByRowTemplateFieldMapping(journalByRowTemplateFieldMappings, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding journalByRow template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the journal-by-row mappings of the named template for this company.
        /// </summary>
        public void DeleteJournalByRowTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IJournalByRowTemplateFieldMappingBl journalByRowTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByRowTemplate.JournalByRowTemplateFieldMappingBl(companyId, templateName);
                journalByRowTemplateFieldMappingBl.DeleteJournalByRowTemplateFieldMappings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting journalByRow template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the journal-by-row mappings of one template for this company.
        /// </summary>
        public List<JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings(Guid companyId, string templateName)
        {
            try
            {
                IJournalByRowTemplateFieldMappingBl journalByRowTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByRowTemplate.JournalByRowTemplateFieldMappingBl(companyId, templateName);
                return journalByRowTemplateFieldMappingBl.GetJournalByRowTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting journalByRow template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists journal-by-row template names for the company, using the company-only constructor.
        /// </summary>
        public List<string> GetJournalByRowTemplateNames(Guid companyId)
        {
            try
            {
                IJournalByRowTemplateFieldMappingBl journalByRowTemplateFieldMappingBl = new LocalDbBusinessLayer.JournalByRowTemplate.JournalByRowTemplateFieldMappingBl(companyId);
                return journalByRowTemplateFieldMappingBl.GetJournalByRowTemplateNames();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting journalByRow template names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the company's GSTR-2B settings as a single object. These settings take no template
        /// name, so each settings business object is built from companyId alone.
        /// </summary>
        public GSTR2BSetting GetGstr2BSettings(Guid companyId)
        {
            try
            {
                // Because a new business object is built per call, settings read here aren't
                // cached; each get goes back to the business layer.
                IGstr2BSettingBl gstr2BSettingBl = new LocalDbBusinessLayer.GSTR2B.Gstr2BSettingBl(companyId);
                return gstr2BSettingBl.GetGstr2BSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting gstr settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the company's GSTR-2B settings; no user name is needed, unlike the add.
        /// </summary>
        public void DeleteGstr2BSettings(Guid companyId)
        {
            try
            {
                IGstr2BSettingBl gstr2BSettingBl = new LocalDbBusinessLayer.GSTR2B.Gstr2BSettingBl(companyId);
                gstr2BSettingBl.DeleteGstr2BSettings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting gstr2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Passes the settings object and userName down unchanged; nothing checks gstr2BSetting at
        /// this level.
        /// </summary>
        public void AddGstr2BSetting(Guid companyId, GSTR2BSetting gstr2BSetting, string userName)
        {
            try
            {
                IGstr2BSettingBl gstr2BSettingBl = new LocalDbBusinessLayer.GSTR2B.Gstr2BSettingBl(companyId);
                gstr2BSettingBl.AddGstr2BSetting(gstr2BSetting, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding gstr2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the company's GSTR-2A settings, following the same pattern as the GSTR-2B methods
        /// but with their own business object and entity.
        /// </summary>
        public GSTR2ASetting GetGstr2ASettings(Guid companyId)
        {
            try
            {
                IGstr2ASettingBl gstr2ASettingBl = new LocalDbBusinessLayer.GSTR2A.Gstr2ASettingBl(companyId);
                return gstr2ASettingBl.GetGstr2ASettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting gstr settings b2A. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the GSTR-2A settings for the given company id.
        /// </summary>
        public void DeleteGstr2ASettings(Guid companyId)
        {
            try
            {
                IGstr2ASettingBl gstr2ASettingBl = new LocalDbBusinessLayer.GSTR2A.Gstr2ASettingBl(companyId);
                gstr2ASettingBl.DeleteGstr2ASettings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting gstr2A settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves GSTR-2A settings for the company with userName; the object is passed down as
        /// given.
        /// </summary>
        public void AddGstr2ASetting(Guid companyId, GSTR2ASetting gstr2ASetting, string userName)
        {
            try
            {
                IGstr2ASettingBl gstr2ASettingBl = new LocalDbBusinessLayer.GSTR2A.Gstr2ASettingBl(companyId);
                gstr2ASettingBl.AddGstr2ASetting(gstr2ASetting, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding gstr2A settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the GSTR-1 e-invoice settings of the company through the e-invoice business
        /// object.
        /// </summary>
        public GSTR1EInvoiceSetting GetGstr1EInvoiceSettings(Guid companyId)
        {
            try
            {
                IGstr1EInvoiceSettingBl gstr1EInvoiceSettingBl = new LocalDbBusinessLayer.GSTR1.EInvoice.Gstr1EInvoiceSettingBl(companyId);
                return gstr1EInvoiceSettingBl.GetGstr1EInvoiceSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting gstr1 EInvoice settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the GSTR-1 e-invoice settings for the given company id.
        /// </summary>
        public void DeleteGstr1EInvoiceSettings(Guid companyId)
        {
            try
            {
                IGstr1EInvoiceSettingBl gstr1EInvoiceSettingBl = new LocalDbBusinessLayer.GSTR1.EInvoice.Gstr1EInvoiceSettingBl(companyId);
                gstr1EInvoiceSettingBl.DeleteGstr1EInvoiceSettings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting gstr1 EInvoice settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves GSTR-1 e-invoice settings with userName; as in every method here, a business-layer
        /// exception is logged and rethrown, never swallowed.
        /// </summary>
        public void AddGstr1EInvoiceSetting(Guid companyId, GSTR1EInvoiceSetting gstr1EInvoiceSetting, string userName)
        {
            try
            {
                IGstr1EInvoiceSettingBl gstr1EInvoiceSettingBl = new LocalDbBusinessLayer.GSTR1.EInvoice.Gstr1EInvoiceSettingBl(companyId);
                gstr1EInvoiceSettingBl.AddGstr1EInvoiceSetting(gstr1EInvoiceSetting, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding gstr1 EInvoice settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the company's GSTR-1 JSON settings through a business object separate from the
        /// e-invoice one.
        /// </summary>
        public GSTR1JsonSetting GetGstr1JsonSettings(Guid companyId)
        {
            try
            {
                IGstr1JsonSettingBl gstr1JsonSettingBl = new LocalDbBusinessLayer.GSTR1.Json.Gstr1JsonSettingBl(companyId);
                return gstr1JsonSettingBl.GetGstr1JsonSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting gstr1 Json settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the GSTR-1 JSON settings for the given company id.
        /// </summary>
        public void DeleteGstr1JsonSettings(Guid companyId)
        {
            try
            {
                IGstr1JsonSettingBl gstr1JsonSettingBl = new LocalDbBusinessLayer.GSTR1.Json.Gstr1JsonSettingBl(companyId);
                gstr1JsonSettingBl.DeleteGstr1JsonSettings();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting gstr1 Json settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves GSTR-1 JSON settings for the company with userName.
        /// </summary>
        public void AddGstr1JsonSetting(Guid companyId, GSTR1JsonSetting gstr1JsonSetting, string userName)
        {
            try
            {
                IGstr1JsonSettingBl gstr1JsonSettingBl = new LocalDbBusinessLayer.GSTR1.Json.Gstr1JsonSettingBl(companyId);
                gstr1JsonSettingBl.AddGstr1JsonSetting(gstr1JsonSetting, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding gstr1 Json settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns the Tally ledger map. Unlike all the methods above, it takes no company id and
        /// builds the business object with no arguments, so the map isn't scoped to a company at
        /// this level.
        /// </summary>
        public List<ILedgerMappingEntity> GetTallyLedgersMap()
        {
            try
            {
                ITallyLedgerMappingBl tallyLedgerMappingBl =  new LocalDbBusinessLayer.TallyLedgerMappingBl();
                return tallyLedgerMappingBl.GetLedgersMap();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting ledger maps. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the Tally ledger map through a fresh parameterless business object.
        /// </summary>
        public void DeleteTallyLedgersMap()
        {
            try
            {
                ITallyLedgerMappingBl tallyLedgerMappingBl = new LocalDbBusinessLayer.TallyLedgerMappingBl();
                tallyLedgerMappingBl.DeleteLedgersMap();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves the given entities as the Tally map with userName; the list is typed by the
        /// ILedgerMappingEntity interface, so any implementing entity can be passed.
        /// </summary>
        public void AddTallyLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName)
        {
            try
            {
                ITallyLedgerMappingBl tallyLedgerMappingBl = new LocalDbBusinessLayer.TallyLedgerMappingBl();
                tallyLedgerMappingBl.AddLedgersMap(ledgerMappingEntities, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding ledger maps. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns the Zoho ledger map. Tally and Zoho share the ILedgerMappingEntity type and the
        /// method names but go through different business objects, so the two maps are handled by
        /// separate code paths.
        /// </summary>
        public List<ILedgerMappingEntity> GetZohoLedgersMap()
        {
            try
            {
                IZohoLedgerMappingBl zohoLedgerMappingBl = new LocalDbBusinessLayer.ZohoLedgerMappingBl();
                return zohoLedgerMappingBl.GetLedgersMap();
            }
            catch (Exception e)
            {
                // This message is word for word the one in GetTallyLedgersMap, so the log text
                // alone doesn't show whether the Tally or the Zoho read failed.
                _logger.Error("Exception while getting ledger maps. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Deletes the Zoho ledger map, again without a company id.
        /// </summary>
        public void DeleteZohoLedgersMap()
        {
            try
            {
                IZohoLedgerMappingBl zohoLedgerMappingBl = new LocalDbBusinessLayer.ZohoLedgerMappingBl();
                zohoLedgerMappingBl.DeleteLedgersMap();
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves ledger mapping entities as the Zoho map with userName.
        /// </summary>
        public void AddZohoLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName)
        {
            try
            {
                IZohoLedgerMappingBl zohoLedgerMappingBl = new LocalDbBusinessLayer.ZohoLedgerMappingBl();
                zohoLedgerMappingBl.AddLedgersMap(ledgerMappingEntities, userName);
                return;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding ledger maps. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
