/*
 * Read, delete and save per-company settings for Meesho B2C and for Marg GSTR1, GSTR1 credit
 * notes, GSTR2 and GSTR2 debit notes. These cover main settings, GST ledger settings, field
 * mappings and inventory field mappings. Each method builds a new business-layer object from
 * companyId (plus isSalesReturn for Meesho), makes one call on it through its interface, and
 * returns or drops the result. Nothing is kept between calls; the only instance member touched is
 * the class's _logger. Every failure is logged with its full detail and then rethrown unchanged,
 * so callers still receive the original exception.
 */
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.ECommerce.Meesho;
using log4net;
using LocalDbBusinessLayer.Interface.ECommerce.Marg;
using LocalDbBusinessLayer.Interface.ECommerce.Meesho;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LocalDbBusinessLayer.ECommerce.Marg;
using LocalDbBusinessLayer.ECommerce.Meesho;

namespace JaldeTix.Helper
{
    public partial class UIHelper : JaldeTix.Helper.Interface.IUIHelper
    {
        // Get Meesho GST Ledger Settings
        public List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings(Guid companyId, bool isSalesReturn = false)
        {
            // Returns the GST ledger settings for one company and sales-return flag. With
            // isSalesReturn left at its default, false goes to the business layer. Defaults on
            // optional parameters are bound at the call site from the static type used, so a
            // caller going through IUIHelper gets that interface's default.
            try
            {
                // A new business-layer instance is made on every call rather than held in a field,
                // so this class caches nothing between calls. The flag reaches the business layer
                // only through this constructor.
                IMeeshoB2CSettingBl meeshoB2BSettingBl = new MeeshoB2CSettingBl(companyId, isSalesReturn);
                // The list is returned as the business layer gives it; no copy, filter or null
                // check is made here, so an empty or null result reaches the caller unchanged.
                return meeshoB2BSettingBl.GetMeeshoB2CGstLedgerSettings();
            }
            catch (Exception exception)
            {
                // GetExceptionDetail turns the exception into text for the log. The prefix is
                // fixed text and holds neither companyId nor isSalesReturn, so the log line alone
                // does not say which company's call failed.
                _logger.Error("Exception while getting meesho settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw rethrows the same exception object with its original stack trace.
                // Writing throw exception instead would reset the trace to this line and hide
                // where the failure began.
                throw;
            }
        }

        /// <summary>
        /// Removes the Meesho B2C settings for the company and flag. Nothing is returned, so
        /// success is known only by no exception reaching the caller.
        /// </summary>
        public void DeleteMeeshoB2CSettings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                // Construction sits inside the try, so a failure while building the business layer
                // is logged and rethrown the same way as one from the delete call.
                IMeeshoB2CSettingBl meeshoB2BSettingBl = new MeeshoB2CSettingBl(companyId, isSalesReturn);
                meeshoB2BSettingBl.DeleteMeeshoB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding meesho setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Hands the settings list and the GST ledger list to the business layer in a single call,
        /// with userName passed along. No null or empty check is made on any argument here, so that
        /// handling is left entirely to the business layer.
        /// </summary>
        public void AddMeeshoB2CSetting(Guid companyId, List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName, bool isSalesReturn = false)
        {
            try
            {
                IMeeshoB2CSettingBl meeshoB2BSettingBl = new MeeshoB2CSettingBl(companyId, isSalesReturn);
                // Nothing in this method deletes existing settings first. Whether earlier entries
                // are kept, replaced or duplicated is decided by the business layer, not here.
                meeshoB2BSettingBl.AddMeeshoB2CSettings(meeshoSettings, meeshoGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding meesho setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Meesho B2C Field Mapping
        public List<MeeshoFieldMapping> GetMeeshoB2CFieldMappings(Guid companyId, bool isSalesReturn = false)
        {
            // Reads field mappings through a business-layer class separate from the settings one.
            // companyId and isSalesReturn again go only to the constructor, and the list returns
            // unchanged.
            try
            {
                IMeeshoB2CFieldMappingBl meeshoB2BFieldMappingBl = new MeeshoB2CFieldMappingBl(companyId, isSalesReturn);
                return meeshoB2BFieldMappingBl.GetMeeshoB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting meesho field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes field mappings only. Meesho settings and GST ledger settings are removed through
        /// DeleteMeeshoB2CSettings, which builds a different business-layer class.
        /// </summary>
        public void DeleteMeeshoB2CFieldMappings(Guid companyId, bool isSalesReturn = false)
        {
            try
            {
                IMeeshoB2CFieldMappingBl meeshoB2BFieldMappingBl = new MeeshoB2CFieldMappingBl(companyId, isSalesReturn);
                meeshoB2BFieldMappingBl.DeleteMeeshoB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting meesho field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The mapping list goes to the business layer as given, so its order and any duplicate
        /// entries reach it unchanged. userName is forwarded without checks.
        /// </summary>
        public void AddMeeshoB2CFieldMapping(Guid companyId, List<MeeshoFieldMapping> meeshoFieldMappings, string userName, bool isSalesReturn = false)
        {
            try
            {
                IMeeshoB2CFieldMappingBl meeshoB2BFieldMappingBl = new MeeshoB2CFieldMappingBl(companyId, isSalesReturn);
                meeshoB2BFieldMappingBl.AddMeeshoB2CFieldMapping(meeshoFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding meesho field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marg business layers are built from companyId alone, unlike the Meesho ones, so no Marg
        /// method here takes a sales-return flag. Credit and debit notes get their own
        /// business-layer classes further down instead.
        /// </summary>
        public List<MargGSTR1Settings> GetMargGSTR1Settings(Guid companyId)
        {
            try
            {
                IMargGSTR1SettingBl margB2BSettingBl = new MargGSTR1SettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR1Settings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds the same GSTR1 settings business layer as GetMargGSTR1Settings but asks for the
        /// GST ledger part. The two lists come from separate calls on separate instances, so
        /// nothing here keeps them in step with each other.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR1GstLedgerSettings(Guid companyId)
        {
            try
            {
                IMargGSTR1SettingBl margB2BSettingBl = new MargGSTR1SettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR1GstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// No list is passed to the delete. Which settings go is fixed by the companyId given to
        /// the constructor and by the business layer itself.
        /// </summary>
        public void DeleteMargGSTR1Settings(Guid companyId)
        {
            try
            {
                IMargGSTR1SettingBl margB2BSettingBl = new MargGSTR1SettingBl(companyId);
                margB2BSettingBl.DeleteMargGSTR1Settings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same shape as the Meesho add but without isSalesReturn. Both lists and userName go
        /// through in one business-layer call, unchanged.
        /// </summary>
        public void AddMargGSTR1Setting(Guid companyId, List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                IMargGSTR1SettingBl margB2BSettingBl = new MargGSTR1SettingBl(companyId);
                margB2BSettingBl.AddMargGSTR1Settings(margSettings, margGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // GetMargGSTR1FieldMappings
        public List<MargFieldMapping> GetMargGSTR1FieldMappings(Guid companyId)
        {
            // Every Marg mapping method in this file returns MargFieldMapping. The business-layer
            // class built here, not the element type, decides which mappings come back.
            try
            {
                IMargGSTR1FieldMappingBl margB2BFieldMappingBl = new MargGSTR1FieldMappingBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR1FieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the plain GSTR1 field mappings. The inventory mappings have their own
        /// business-layer class and their own delete method below.
        /// </summary>
        public void DeleteMargGSTR1FieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR1FieldMappingBl margB2BFieldMappingBl = new MargGSTR1FieldMappingBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR1FieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Because plain and inventory mappings share MargFieldMapping, a list meant for inventory
        /// would compile if passed here. Which method is called is the only thing that routes it.
        /// </summary>
        public void AddMargGSTR1FieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1FieldMappingBl margB2BFieldMappingBl = new MargGSTR1FieldMappingBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR1FieldMapping(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // GetMargGSTR1FieldMappingsForInventory
        public List<MargFieldMapping> GetMargGSTR1FieldMappingsForInventory(Guid companyId)
        {
            // Inventory mappings go through MargGSTR1FieldMappingForInventoryBl yet come back as
            // the same list type as the plain GSTR1 mappings.
            try
            {
                IMargGSTR1FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1FieldMappingForInventoryBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR1FieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Removes only the GSTR1 inventory mappings for the company. Nothing in this method
        /// touches the plain GSTR1 mappings.
        /// </summary>
        public void DeleteMargGSTR1FieldMappingsForInventory(Guid companyId)
        {
            try
            {
                IMargGSTR1FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1FieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR1FieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Saves inventory mappings through their own business layer. The list and userName pass
        /// through as given.
        /// </summary>
        public void AddMargGSTR1FieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1FieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR1FieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #region MargGSTR1Settings

        //MargGSTR1CreditNotesSetting
        public List<MargGSTR1Settings> GetMargGSTR1CreditNotesSettings(Guid companyId)
        {
            // Credit-note settings come back as MargGSTR1Settings, the same type
            // GetMargGSTR1Settings returns. Only the MargGSTR1CreditNotesSettingBl class makes
            // them a distinct set.
            try
            {
                IMargGSTR1CreditNotesSettingBl margB2BSettingBl = new MargGSTR1CreditNotesSettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR1CreditNotesSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the GST ledger settings for credit notes through the credit-notes business
        /// layer. MargGstLedgerSettings is the type for every Marg ledger method here: GSTR1,
        /// credit notes, GSTR2 and debit notes.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR1CreditNotesGstLedgerSettings(Guid companyId)
        {
            try
            {
                IMargGSTR1CreditNotesSettingBl margB2BSettingBl = new MargGSTR1CreditNotesSettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR1CreditNotesGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes credit-note settings through their own business layer. Plain GSTR1 settings are
        /// handled by DeleteMargGSTR1Settings instead.
        /// </summary>
        public void DeleteMargGSTR1CreditNotesSettings(Guid companyId)
        {
            try
            {
                IMargGSTR1CreditNotesSettingBl margB2BSettingBl = new MargGSTR1CreditNotesSettingBl(companyId);
                margB2BSettingBl.DeleteMargGSTR1CreditNotesSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Has exactly the argument types of AddMargGSTR1Setting, so calling the wrong one still
        /// compiles. Only the business-layer class built here routes the data to credit notes.
        /// </summary>
        public void AddMargGSTR1CreditNotesSetting(Guid companyId, List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesSettingBl margB2BSettingBl = new MargGSTR1CreditNotesSettingBl(companyId);
                margB2BSettingBl.AddMargGSTR1CreditNotesSettings(margSettings, margGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // GetMargGSTR1CreditNotesFieldMappings
        public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings(Guid companyId)
        {
            // Credit-note field mappings, read through a business layer built for this company
            // alone.
            try
            {
                IMargGSTR1CreditNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR1CreditNotesFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes only the non-inventory credit-note mappings. Inventory ones go through
        /// DeleteMargGSTR1CreditNotesFieldMappingsForInventory.
        /// </summary>
        public void DeleteMargGSTR1CreditNotesFieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR1CreditNotesFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Forwards the list and userName to the credit-notes mapping business layer, with no
        /// validation of either here.
        /// </summary>
        public void AddMargGSTR1CreditNotesFieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR1CreditNotesFieldMapping(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        //GetMargGSTR1CreditNotesFieldMappingsForInventory
        public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappingsForInventory(Guid companyId)
        {
            // This is the fourth MargFieldMapping source on the GSTR1 side: plain, inventory,
            // credit notes, and this credit-notes inventory set.
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingForInventoryBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR1CreditNotesFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Removes credit-note inventory mappings for the company through their own business layer.
        /// The other three GSTR1 mapping sets are not touched by this method.
        /// </summary>
        public void DeleteMargGSTR1CreditNotesFieldMappingsForInventory(Guid companyId)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR1CreditNotesFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Saves credit-note inventory mappings. As with every add here, any failure is logged and
        /// rethrown, and nothing is returned on success.
        /// </summary>
        public void AddMargGSTR1CreditNotesFieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR1CreditNotesFieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR1CreditNotesFieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region MargGSTR2Settings

        // GetMargGSTR2Settings
        public List<MargGSTR2Settings> GetMargGSTR2Settings(Guid companyId)
        {
            // GSTR2 settings have their own entity type, MargGSTR2Settings, while the GSTR1
            // credit-note methods reuse the GSTR1 type. The list is returned from the business
            // layer as is.
            try
            {
                IMargGSTR2SettingBl margB2BSettingBl = new MargGSTR2SettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR2Settings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Uses the same MargGstLedgerSettings type as the GSTR1 ledger methods, so only
        /// MargGSTR2SettingBl decides that GSTR2 ledger settings are read.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2GstLedgerSettings(Guid companyId)
        {
            try
            {
                IMargGSTR2SettingBl margB2BSettingBl = new MargGSTR2SettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR2GstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes GSTR2 settings for the company. Debit-note settings go through
        /// DeleteMargGSTR2DebitNotesSettings, a separate business layer.
        /// </summary>
        public void DeleteMargGSTR2Settings(Guid companyId)
        {
            try
            {
                IMargGSTR2SettingBl margB2BSettingBl = new MargGSTR2SettingBl(companyId);
                margB2BSettingBl.DeleteMargGSTR2Settings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The settings and ledger lists are passed side by side in one call. Any pairing or
        /// cross-check between them is up to the business layer, since none is done here.
        /// </summary>
        public void AddMargGSTR2Setting(Guid companyId, List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                IMargGSTR2SettingBl margB2BSettingBl = new MargGSTR2SettingBl(companyId);
                margB2BSettingBl.AddMargGSTR2Settings(margSettings, margGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// GSTR2 field mappings through their own business layer, returned as the shared
        /// MargFieldMapping list type.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2FieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR2FieldMappingBl margB2BFieldMappingBl = new MargGSTR2FieldMappingBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR2FieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes the plain GSTR2 mappings. Inventory mappings are left to
        /// DeleteMargGSTR2FieldMappingsForInventory.
        /// </summary>
        public void DeleteMargGSTR2FieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR2FieldMappingBl margB2BFieldMappingBl = new MargGSTR2FieldMappingBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR2FieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Forwards GSTR2 mappings and userName unchanged. A null list is passed on and its
        /// handling is decided by the business layer.
        /// </summary>
        public void AddMargGSTR2FieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2FieldMappingBl margB2BFieldMappingBl = new MargGSTR2FieldMappingBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR2FieldMapping(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// GSTR2 inventory mappings, read through MargGSTR2FieldMappingForInventoryBl and returned
        /// without change.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2FieldMappingsForInventory(Guid companyId)
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2FieldMappingForInventoryBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR2FieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Removes only the GSTR2 inventory mappings for the company.
        /// </summary>
        public void DeleteMargGSTR2FieldMappingsForInventory(Guid companyId)
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2FieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR2FieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Saves GSTR2 inventory mappings through their own business layer. The list and userName
        /// go through as given.
        /// </summary>
        public void AddMargGSTR2FieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2FieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR2FieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region MargGSTR2DebitNotes

        // GetMargGSTR2DebitNotesSettings
        public List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings(Guid companyId)
        {
            // Debit-note settings reuse MargGSTR2Settings, as the GSTR1 credit notes reuse the
            // GSTR1 type. The business-layer class is what selects the debit-note set.
            try
            {
                IMargGSTR2DebitNotesSettingBl margB2BSettingBl = new MargGSTR2DebitNotesSettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR2DebitNotesSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns debit-note GST ledger settings. The type is shared with all other Marg ledger
        /// methods, so the debit-notes business layer alone fixes the source.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings(Guid companyId)
        {
            try
            {
                IMargGSTR2DebitNotesSettingBl margB2BSettingBl = new MargGSTR2DebitNotesSettingBl(companyId);
                return margB2BSettingBl.GetMargGSTR2DebitNotesGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes debit-note settings through their own business layer. Plain GSTR2 settings stay
        /// with DeleteMargGSTR2Settings.
        /// </summary>
        public void DeleteMargGSTR2DebitNotesSettings(Guid companyId)
        {
            try
            {
                IMargGSTR2DebitNotesSettingBl margB2BSettingBl = new MargGSTR2DebitNotesSettingBl(companyId);
                margB2BSettingBl.DeleteMargGSTR2DebitNotesSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same argument types as AddMargGSTR2Setting, so the two are interchangeable to the
        /// compiler. Routing rests on which method the caller picks.
        /// </summary>
        public void AddMargGSTR2DebitNotesSetting(Guid companyId, List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                IMargGSTR2DebitNotesSettingBl margB2BSettingBl = new MargGSTR2DebitNotesSettingBl(companyId);
                margB2BSettingBl.AddMargGSTR2DebitNotesSettings(margSettings, margGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Debit-note field mappings, read through a business layer built from companyId alone.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR2DebitNotesFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes only the non-inventory debit-note mappings. The inventory set has its own delete
        /// below.
        /// </summary>
        public void DeleteMargGSTR2DebitNotesFieldMappings(Guid companyId)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR2DebitNotesFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Forwards debit-note mappings and userName without checks to their business layer.
        /// </summary>
        public void AddMargGSTR2DebitNotesFieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR2DebitNotesFieldMapping(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // GetMargGSTR2DebitNotesFieldMappingsForInventory

        public List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappingsForInventory(Guid companyId)
        {
            // This is the last of the four GSTR2-side MargFieldMapping sources: plain, inventory,
            // debit notes, and this debit-notes inventory set.
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingForInventoryBl(companyId);
                return margB2BFieldMappingBl.GetMargGSTR2DebitNotesFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Removes debit-note inventory mappings for the company through their own business layer.
        /// </summary>
        public void DeleteMargGSTR2DebitNotesFieldMappingsForInventory(Guid companyId)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.DeleteMargGSTR2DebitNotesFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Saves debit-note inventory mappings. A failure from either the constructor or the add
        /// call is logged and rethrown unchanged.
        /// </summary>
        public void AddMargGSTR2DebitNotesFieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryBl margB2BFieldMappingBl = new MargGSTR2DebitNotesFieldMappingForInventoryBl(companyId);
                margB2BFieldMappingBl.AddMargGSTR2DebitNotesFieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding marg field mapping b2b. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion
    }
}
