/*
 * Declares the contract the UI layer uses for two jobs: exchanging request and response text with
 * Tally, and storing per-company import configuration. The first members check the company, send
 * request strings (for a DataRow, a list of rows, or no row), parse response text into a
 * TallyResponse, save or export spreadsheet data, and hold local user details. Almost everything
 * after that repeats one pattern: Add, Get and Delete methods keyed by a company Guid. These cover
 * marketplace settings, field mappings and ledger mappers, named spreadsheet templates, GSTR
 * settings and ledger maps. No update member is declared for any of these stores, so this
 * interface changes stored entries only through its Delete and Add methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.ECommerce.Meesho;
using BusinessEntity.ECommerce.Shopify;
using BusinessEntity.GSTR1;
using BusinessEntity.GSTR1.JSON;
using BusinessEntity.GSTR2A;
using BusinessEntity.GSTR2B;
using BusinessEntity.Interface;
using BusinessEntity.PurchaseByColumnTemplate;
using BusinessEntity.PurchaseTemplate;
using BusinessEntity.PurchaseWithInventoryTemplate;
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;
using BusinessEntity.SalesByColumnTemplate;
using BusinessEntity.SalesTemplate;
using BusinessEntity.SalesWithInventoryByColumnTemplate;
using BusinessEntity.SalesWithInventoryTemplate;
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using BusinessEntity.StockMarket.Zerodha;
using Syncfusion.Windows.Forms.Spreadsheet;

namespace JaldeTix.Helper.Interface
{
    /// <summary>
    /// Several blocks share the same entity types, for example AmazonSettings across all five
    /// Amazon blocks and MargFieldMapping across every Marg block. The method name, not the
    /// argument type, therefore decides which stored block is read or written. Passing B2C data to
    /// a B2B method compiles without complaint.
    /// </summary>
    public interface IUIHelper
    {
        /// <summary>
        /// This overload takes no arguments, so anything it compares must come from state the
        /// implementation already holds. The overload below receives the company details
        /// explicitly.
        /// </summary>
        bool IsTallyAndPririRaCompanyMatch();

        /// <summary>
        /// Takes the details to compare as an IEntityMetadata. A caller that already holds entity
        /// metadata can use this overload instead of relying on whatever state the parameterless
        /// overload reads.
        /// </summary>
        bool IsTallyAndPririRaCompanyMatch(IEntityMetadata entityMetadata);

        #region Send Request

        /// <summary>
        /// Returns void, so whatever Tally answers is not handed back to the caller. The DataRow
        /// passed in is the only caller-visible object this call receives.
        /// </summary>
        void SendRequest(DataRow row, string request);

        /// <summary>
        /// A single request string covers every row in the list, so the same request text goes with
        /// all of them. An empty list gives the implementation no rows to work with.
        /// </summary>
        void SendRequest(List<DataRow> rows, string request);

        /// <summary>
        /// Unlike the two DataRow overloads, this one returns a TallyResponse, the same type
        /// ParseTallyResponse(string) produces. Callers that need the outcome in hand use this
        /// overload.
        /// </summary>
        TallyResponse SendRequest(string request);

        /// <summary>
        /// Returns the raw response as a string rather than a TallyResponse. Passing that string to
        /// ParseTallyResponse(string) yields the same result type SendRequest(string) returns, so a
        /// caller can inspect the raw text first.
        /// </summary>
        string SendTallyRequest(string request);

        #endregion

        #region Parse Tally Response

        /// <summary>
        /// Both parse overloads take the raw response text. This one returns the parsed
        /// TallyResponse, while the DataRow overload below returns nothing.
        /// </summary>
        TallyResponse ParseTallyResponse(string response);

        /// <summary>
        /// Returns void like the DataRow overloads of SendRequest, so its only visible target is
        /// the row passed in. Use the string overload above when the parsed object itself is
        /// needed.
        /// </summary>
        void ParseTallyResponse(DataRow row, string response);

        /// <summary>
        /// Takes a target path and the DataTable holding the results. The signature fixes neither a
        /// file format nor what happens if the path already exists.
        /// </summary>
        void Export(string strFilePath, DataTable resultDataTable);

        /// <summary>
        /// No file path is passed, so where the workbook is written is decided inside the
        /// implementation. The bool result lets the caller branch on the outcome without any other
        /// channel.
        /// </summary>
        bool SaveXlsxFile(Spreadsheet spreadSheet);

        /// <summary>
        /// headerRow and actualStartDataRow are positions in the same Spreadsheet. Passing them
        /// separately lets a sheet whose data does not begin right after the header still be
        /// checked. This signature does not say whether the positions count from zero or one.
        /// </summary>
        bool HasWorkSheetUnSavedData(Spreadsheet spreadSheet, int headerRow, int actualStartDataRow);

        #endregion

        /// <summary>
        /// Takes user details as string key/value pairs. A Dictionary rejects duplicate keys, so
        /// each key appears at most once per call. Unlike the other Add methods here, it takes no
        /// userName.
        /// </summary>
        void AddLocalUserInfo(Dictionary<string, string> userInformations);

        /// <summary>
        /// Returns the details behind the IUserInfo interface rather than as the Dictionary that
        /// AddLocalUserInfo accepts. Callers read named members instead of looking up string keys.
        /// </summary>
        IUserInfo GetUserInfo();

        #region Ledger Narrations

        /// <summary>
        /// Narrations are scoped by both company and ledger id. Reads and deletes also take an
        /// PririRaContext, but AddLedgerNarration does not.
        /// </summary>
        List<ILedgerNarrationEntity> GetLedgerNarrations(Guid companyId, string ledgerId, PririRaContext pririRaContext);

        /// <summary>
        /// Takes no narration list, so it cannot pick single narrations. It is scoped only by the
        /// company and ledger id pair.
        /// </summary>
        void DeleteLedgerNarrations(Guid companyId, string ledgerId, PririRaContext pririRaContext);

        /// <summary>
        /// Receives the whole narration list in one call, together with the userName. No
        /// single-item add is declared, so adding one narration means passing a one-element list.
        /// </summary>
        void AddLedgerNarration(Guid companyId, string ledgerId, List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName);

        #endregion

        #region Amazon-B2B SetUp

        /// <summary>
        /// Each Amazon block writes settings and GST ledger settings together in one Add call but
        /// reads them back through two separate Get methods. Field mappings have their own Add, Get
        /// and Delete keyed by the same companyId.
        /// </summary>
        void AddAmazonB2BSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> amazonGstLedgerSettings, string userName);

        /// <summary>
        /// Takes only companyId, so no argument narrows the delete below the company. The interface
        /// offers no per-entry delete for these settings.
        /// </summary>
        void DeleteAmazonB2BSettings(Guid companyId);

        List<AmazonSettings> GetAmazonB2BSettings(Guid companyId);
        List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings(Guid companyId);

        /// <summary>
        /// Field mappings for the block are read apart from the settings. Loading a full B2B setup
        /// therefore takes three Get calls: settings, GST ledger settings and field mappings.
        /// </summary>
        List<AmazonFieldMapping> GetAmazonB2BFieldMappings(Guid companyId);

        void DeleteAmazonB2BFieldMappings(Guid companyId);

        /// <summary>
        /// Takes the whole mapping list and a userName. Like the settings Add, it has no way to
        /// target an existing entry.
        /// </summary>
        void AddAmazonB2BFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName);

        #endregion

        #region Amazon-B2B-Sales-Return SetUp

        /// <summary>
        /// The sales-return block reuses AmazonSettings, AmazonGstLedgerSettings and
        /// AmazonFieldMapping, the same types as the B2B block. Only the method name keeps
        /// sales-return data apart from B2B data.
        /// </summary>
        void AddAmazonB2BSalesReturnSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> amazonGstLedgerSettings, string userName);

        void DeleteAmazonB2BSalesReturnSettings(Guid companyId);

        List<AmazonSettings> GetAmazonB2BSalesReturnSettings(Guid companyId);
        List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings(Guid companyId);
        List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings(Guid companyId);

        void DeleteAmazonB2BSalesReturnFieldMappings(Guid companyId);

        void AddAmazonB2BSalesReturnFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName);

        #endregion

        #region Amazon-B2C SetUp

        /// <summary>
        /// B2C has the same seven-method shape as B2B. Because the types are shared, calling a B2B
        /// method with B2C data would store it under B2B without a compile error.
        /// </summary>
        void AddAmazonB2CSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> amazonGstLedgerSettings, string userName);

        void DeleteAmazonB2CSettings(Guid companyId);

        List<AmazonSettings> GetAmazonB2CSettings(Guid companyId);
        List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings(Guid companyId);

        List<AmazonFieldMapping> GetAmazonB2CFieldMappings(Guid companyId);

        void DeleteAmazonB2CFieldMappings(Guid companyId);

        void AddAmazonB2CFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName);

        #endregion

        #region Amazon-Vendor SetUp

        /// <summary>
        /// The vendor block follows the same seven-method shape and the same Amazon types as the
        /// other Amazon blocks.
        /// </summary>
        void AddAmazonVendorSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> amazonGstLedgerSettings, string userName);

        void DeleteAmazonVendorSettings(Guid companyId);

        List<AmazonSettings> GetAmazonVendorSettings(Guid companyId);
        List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings(Guid companyId);

        List<AmazonFieldMapping> GetAmazonVendorFieldMappings(Guid companyId);

        void DeleteAmazonVendorFieldMappings(Guid companyId);

        void AddAmazonVendorFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName);

        #endregion

        #region Amazon-B2C-Sales-Return SetUp

        /// <summary>
        /// The B2C sales-return block pairs with B2C the way the B2B sales-return block pairs with
        /// B2B, again with shared types.
        /// </summary>
        void AddAmazonB2CSalesReturnSetting(Guid companyId, List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> amazonGstLedgerSettings, string userName);

        void DeleteAmazonB2CSalesReturnSettings(Guid companyId);

        List<AmazonSettings> GetAmazonB2CSalesReturnSettings(Guid companyId);
        List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings(Guid companyId);

        List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings(Guid companyId);

        void DeleteAmazonB2CSalesReturnFieldMappings(Guid companyId);

        void AddAmazonB2CSalesReturnFieldMapping(Guid companyId, List<AmazonFieldMapping> amazonFieldMappings, string userName);

        #endregion

        #region Amazon-TCS-Ledger-Mapper

        /// <summary>
        /// The TCS mapper has only Add, Get and Delete, with no GST ledger list. Its methods carry
        /// no B2B, B2C, vendor or sales-return qualifier, so each company has one TCS mapping for
        /// Amazon as a whole.
        /// </summary>
        void AddAmazonTcsLedgerMapper(Guid companyId, List<AmazonTcsMapping> amazonTcsMappings, string userName);

        List<AmazonTcsMapping> GetAmazonTcsLedgerMapper(Guid companyId);

        void DeleteAmazonTcsLedgerMapper(Guid companyId);

        #endregion

        #region Amazon-Payment-Settlement-Field-Mappings

        /// <summary>
        /// Payment settlement mappings also sit outside the B2B and B2C blocks and are keyed only
        /// by companyId.
        /// </summary>
        void AddAmazonPaymentSettlementFieldMapping(Guid companyId, List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName);

        List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings(Guid companyId);

        void DeleteAmazonPaymentSettlementFieldMappings(Guid companyId);

        #endregion

        #region Flipkart-B2B SetUp

        /// <summary>
        /// Flipkart repeats the Amazon layout with its own entity types. It has four seven-method
        /// blocks (B2B, B2B sales return, B2C, B2C sales return) and no vendor block.
        /// </summary>
        void AddFlipkartB2BSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2BSettings(Guid companyId);

        List<FlipkartSettings> GetFlipkartB2BSettings(Guid companyId);
        List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings(Guid companyId);

        List<FlipkartFieldMapping> GetFlipkartB2BFieldMappings(Guid companyId);

        void DeleteFlipkartB2BFieldMappings(Guid companyId);

        void AddFlipkartB2BFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        #endregion

        #region Flipkart-B2B-Sales-Return SetUp

        /// <summary>
        /// Sales-return methods here take the same Flipkart types as the B2B methods. As with
        /// Amazon, only the method name keeps the two stores apart.
        /// </summary>
        void AddFlipkartB2BSalesReturnSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2BSalesReturnSettings(Guid companyId);

        List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings(Guid companyId);
        List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings(Guid companyId);
        List<FlipkartFieldMapping> GetFlipkartB2BSalesReturnFieldMappings(Guid companyId);

        void DeleteFlipkartB2BSalesReturnFieldMappings(Guid companyId);

        void AddFlipkartB2BSalesReturnFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        #endregion

        #region Flipkart-B2C SetUp

        void AddFlipkartB2CSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2CSettings(Guid companyId);

        List<FlipkartSettings> GetFlipkartB2CSettings(Guid companyId);
        List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings(Guid companyId);

        List<FlipkartFieldMapping> GetFlipkartB2CFieldMappings(Guid companyId);

        void DeleteFlipkartB2CFieldMappings(Guid companyId);

        void AddFlipkartB2CFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        #endregion

        #region Flipkart-B2C-Sales-Return SetUp

        void AddFlipkartB2CSalesReturnSetting(Guid companyId, List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2CSalesReturnSettings(Guid companyId);

        List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings(Guid companyId);
        List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings(Guid companyId);

        List<FlipkartFieldMapping> GetFlipkartB2CSalesReturnFieldMappings(Guid companyId);

        void DeleteFlipkartB2CSalesReturnFieldMappings(Guid companyId);

        void AddFlipkartB2CSalesReturnFieldMapping(Guid companyId, List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        #endregion

        #region Flipkart-TCS-Ledger-Mapper

        /// <summary>
        /// The Flipkart TCS mapper mirrors the Amazon one: a single list per company with no block
        /// qualifier.
        /// </summary>
        void AddFlipkartTcsLedgerMapper(Guid companyId, List<FlipkartTcsMapping> flipkartTcsMappings, string userName);

        List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper(Guid companyId);

        void DeleteFlipkartTcsLedgerMapper(Guid companyId);

        #endregion

        #region Flipkart-Expense-Ledger-Mapper

        /// <summary>
        /// The expense ledger mapper has no counterpart in the Amazon section. It follows the same
        /// Add, Get and Delete pattern keyed by companyId.
        /// </summary>
        void AddFlipkartExpenseLedgerMapper(Guid companyId, List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName);

        List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper(Guid companyId);

        void DeleteFlipkartExpenseLedgerMapper(Guid companyId);

        #endregion

        #region Flipkart-Payment-Settlement-Field-Mappings

        /// <summary>
        /// Flipkart payment settlement mappings use their own entity type, so they cannot be mixed
        /// up with the Amazon ones at compile time.
        /// </summary>
        void AddFlipkartPaymentSettlementFieldMapping(Guid companyId, List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings, string userName);

        List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentSettlementFieldMappings(Guid companyId);

        void DeleteFlipkartPaymentSettlementFieldMappings(Guid companyId);

        #endregion

        #region Jio SetUp

        /// <summary>
        /// Jio has one sales block rather than separate B2B and B2C blocks. It adds a second set of
        /// field mapping methods for inventory.
        /// </summary>
        void AddJioSetting(Guid companyId, List<JioSettings> jioSettings, List<JioGstLedgerSettings> JioGstLedgerSettings, string userName);

        void DeleteJioSettings(Guid companyId);

        List<JioSettings> GetJioSettings(Guid companyId);
        List<JioGstLedgerSettings> GetJioGstLedgerSettings(Guid companyId);

        List<JioFieldMapping> GetJioFieldMappings(Guid companyId);

        void DeleteJioFieldMappings(Guid companyId);

        void AddJioFieldMapping(Guid companyId, List<JioFieldMapping> JioFieldMappings, string userName);

        /// <summary>
        /// The ForInventory methods take and return the same JioFieldMapping type as the plain
        /// field mapping methods. Only the method name separates inventory mappings from the
        /// others, so deleting one set does not name the other.
        /// </summary>
        List<JioFieldMapping> GetJioFieldMappingsForInventory(Guid companyId);
        void DeleteJioFieldMappingsForInventory(Guid companyId);
        void AddJioFieldMappingForInventory(Guid companyId, List<JioFieldMapping> JioFieldMappings, string userName);

        #endregion

        #region Jio-Sales-Return SetUp

        /// <summary>
        /// Jio sales return uses its own JioSalesReturn types. By contrast, the Amazon and Flipkart
        /// sales-return blocks share types with their sales blocks, so here a mix-up is caught at
        /// compile time.
        /// </summary>
        void AddJioSalesReturnSetting(Guid companyId, List<JioSalesReturnSettings> jioSettings, List<JioSalesReturnGstLedgerSettings> jioSalesReturnGstLedgerSettings, string userName);

        void DeleteJioSalesReturnSettings(Guid companyId);

        List<JioSalesReturnSettings> GetJioSalesReturnSettings(Guid companyId);
        List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings(Guid companyId);

        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings(Guid companyId);

        void DeleteJioSalesReturnFieldMappings(Guid companyId);

        void AddJioSalesReturnFieldMapping(Guid companyId, List<JioSalesReturnFieldMapping> jioSalesReturnFieldMappings, string userName);

        /// <summary>
        /// Inventory mappings for sales return reuse JioSalesReturnFieldMapping. They are kept
        /// apart from the plain sales-return mappings only by method name.
        /// </summary>
        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory(Guid companyId);
        void DeleteJioSalesReturnFieldMappingsForInventory(Guid companyId);
        void AddJioSalesReturnFieldMappingForInventory(Guid companyId, List<JioSalesReturnFieldMapping> jioSalesReturnFieldMappings, string userName);

        #endregion

        #region Jio-Fees-Ledger-Mapper
        
        /// <summary>
        /// Jio has a fees ledger mapper where Flipkart has an expense mapper. Both follow the Add,
        /// Get and Delete pattern keyed by companyId.
        /// </summary>
        void AddJioFeesLedgerMapper(Guid companyId, List<JioFeesMapping> jioFeesMappings, string userName);

        List<JioFeesMapping> GetJioFeesLedgerMapper(Guid companyId);

        void DeleteJioFeesLedgerMapper(Guid companyId);

        #endregion

        #region Jio-TCS-Ledger-Mapper
        
        /// <summary>
        /// The Jio TCS mapper takes its own JioTcsMapping type but otherwise matches the Amazon and
        /// Flipkart TCS mappers.
        /// </summary>
        void AddJioTcsLedgerMapper(Guid companyId, List<JioTcsMapping> jioTcsMappings, string userName);

        List<JioTcsMapping> GetJioTcsLedgerMapper(Guid companyId);

        void DeleteJioTcsLedgerMapper(Guid companyId);

        #endregion
        
        #region Jio-Payment-Settlement-Field-Mappings

        /// <summary>
        /// Jio payment settlement mappings complete the same three-method pattern used by Amazon
        /// and Flipkart.
        /// </summary>
        void AddJioPaymentSettlementFieldMapping(Guid companyId, List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName);

        List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings(Guid companyId);

        void DeleteJioPaymentSettlementFieldMappings(Guid companyId);

        #endregion

        #region Shopify-B2C SetUp

        /// <summary>
        /// Shopify has only a B2C block: settings, GST ledger settings and field mappings, kept
        /// apart for the sales return import when isSalesReturn is set.
        /// </summary>
        void AddShopifyB2CSetting(Guid companyId, List<ShopifySettings> shopifySettings, List<ShopifyGstLedgerSettings> shopifyGstLedgerSettings, string userName, bool isSalesReturn = false);

        /// <summary>
        /// isSalesReturn defaults to false, so any call that leaves it out reaches the non-return
        /// store. A sales-return caller has to pass true on every Get, Add and Delete; otherwise it
        /// reads or changes the other store.
        /// </summary>
        void DeleteShopifyB2CSettings(Guid companyId, bool isSalesReturn = false);

        /// <summary>
        /// Reading a full Shopify setup takes three calls: settings, GST ledger settings and field
        /// mappings. Each one needs the same isSalesReturn value to stay in one store.
        /// </summary>
        List<ShopifySettings> GetShopifyB2CSettings(Guid companyId, bool isSalesReturn = false);
        List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings(Guid companyId, bool isSalesReturn = false);

        List<ShopifyFieldMapping> GetShopifyB2CFieldMappings(Guid companyId, bool isSalesReturn = false);

        void DeleteShopifyB2CFieldMappings(Guid companyId, bool isSalesReturn = false);

        void AddShopifyB2CFieldMapping(Guid companyId, List<ShopifyFieldMapping> shopifyFieldMappings, string userName, bool isSalesReturn = false);

        #endregion

        #region Meesho-B2C SetUp

        /// <summary>
        /// Meesho uses the same isSalesReturn flag as Shopify instead of separate sales-return
        /// methods, with the same default of false.
        /// </summary>
        void AddMeeshoB2CSetting(Guid companyId, List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName, bool isSalesReturn = false);

        void DeleteMeeshoB2CSettings(Guid companyId, bool isSalesReturn = false);

        List<MeeshoSettings> GetMeeshoB2CSettings(Guid companyId, bool isSalesReturn = false);
        List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings(Guid companyId, bool isSalesReturn = false);

        List<MeeshoFieldMapping> GetMeeshoB2CFieldMappings(Guid companyId, bool isSalesReturn = false);

        void DeleteMeeshoB2CFieldMappings(Guid companyId, bool isSalesReturn = false);

        void AddMeeshoB2CFieldMapping(Guid companyId, List<MeeshoFieldMapping> meeshoFieldMappings, string userName, bool isSalesReturn = false);

        #endregion

        #region Marg E-Commerce SetUp
        #region Marg GSTR-1 SetUp

        /// <summary>
        /// Marg is grouped by GSTR-1 and GSTR-2, each with a notes block. The GSTR-1 blocks use
        /// MargGSTR1Settings and the GSTR-2 blocks use MargGSTR2Settings. All four blocks share
        /// MargGstLedgerSettings and MargFieldMapping.
        /// </summary>
        void AddMargGSTR1Setting(Guid companyId, List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR1Settings(Guid companyId);

        List<MargGSTR1Settings> GetMargGSTR1Settings(Guid companyId);
        List<MargGstLedgerSettings> GetMargGSTR1GstLedgerSettings(Guid companyId);

        List<MargFieldMapping> GetMargGSTR1FieldMappings(Guid companyId);

        void DeleteMargGSTR1FieldMappings(Guid companyId);

        void AddMargGSTR1FieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        /// <summary>
        /// Each Marg block has ForInventory field mapping methods that still use MargFieldMapping.
        /// Inventory and non-inventory mappings are told apart only by the method name.
        /// </summary>
        List<MargFieldMapping> GetMargGSTR1FieldMappingsForInventory(Guid companyId);
        void DeleteMargGSTR1FieldMappingsForInventory(Guid companyId);
        void AddMargGSTR1FieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);
        #endregion Marg GSTR-1 SetUp

        #region Marg GSTR-1 Credit-Notes-SetUp

        /// <summary>
        /// Credit notes have their own methods but the same types as the GSTR-1 block. Passing
        /// credit-note settings to AddMargGSTR1Setting would compile and store them in the GSTR-1
        /// block.
        /// </summary>
        void AddMargGSTR1CreditNotesSetting(Guid companyId, List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR1CreditNotesSettings(Guid companyId);

        List<MargGSTR1Settings> GetMargGSTR1CreditNotesSettings(Guid companyId);
        List<MargGstLedgerSettings> GetMargGSTR1CreditNotesGstLedgerSettings(Guid companyId);
        List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings(Guid companyId);
        void DeleteMargGSTR1CreditNotesFieldMappings(Guid companyId);

        void AddMargGSTR1CreditNotesFieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappingsForInventory(Guid companyId);
        void DeleteMargGSTR1CreditNotesFieldMappingsForInventory(Guid companyId);
        void AddMargGSTR1CreditNotesFieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        #endregion

        #region Marg GSTR-2 SetUp

        /// <summary>
        /// The GSTR-2 block has the same ten-method shape as GSTR-1: seven for settings and
        /// mappings, plus three ForInventory methods.
        /// </summary>
        void AddMargGSTR2Setting(Guid companyId, List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR2Settings(Guid companyId);

        List<MargGSTR2Settings> GetMargGSTR2Settings(Guid companyId);
        List<MargGstLedgerSettings> GetMargGSTR2GstLedgerSettings(Guid companyId);
        List<MargFieldMapping> GetMargGSTR2FieldMappings(Guid companyId);
        void DeleteMargGSTR2FieldMappings(Guid companyId);

        void AddMargGSTR2FieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        List<MargFieldMapping> GetMargGSTR2FieldMappingsForInventory(Guid companyId);
        void DeleteMargGSTR2FieldMappingsForInventory(Guid companyId);
        void AddMargGSTR2FieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        #endregion Marg GSTR-2 SetUp

        #region Marg GSTR-2 Debit-Notes-SetUp

        /// <summary>
        /// Debit notes pair with GSTR-2 the way credit notes pair with GSTR-1, sharing
        /// MargGSTR2Settings.
        /// </summary>
        void AddMargGSTR2DebitNotesSetting(Guid companyId, List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR2DebitNotesSettings(Guid companyId);

        List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings(Guid companyId);
        List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings(Guid companyId);
        List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappings(Guid companyId);
        void DeleteMargGSTR2DebitNotesFieldMappings(Guid companyId);

        void AddMargGSTR2DebitNotesFieldMapping(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappingsForInventory(Guid companyId);
        void DeleteMargGSTR2DebitNotesFieldMappingsForInventory(Guid companyId);
        void AddMargGSTR2DebitNotesFieldMappingForInventory(Guid companyId, List<MargFieldMapping> margFieldMappings, string userName);

        #endregion
        #endregion

        #region Zerodha SetUp

        #region Zerodha Contract-Notes-SetUp
        /// <summary>
        /// Zerodha blocks hold field mappings only; no settings or GST ledger methods are declared
        /// for them. Each of the three blocks has its own mapping type.
        /// </summary>
        void AddZerodhaContractNotesFieldMapping(Guid companyId, List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName);

        List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings(Guid companyId);

        void DeleteZerodhaContractNotesFieldMappings(Guid companyId);
        #endregion

        #region Zerodha Tax-PNL-SetUp
        /// <summary>
        /// Tax P&amp;L mappings use ZerodhaTaxPnlFieldMapping and are stored apart from
        /// contract-note mappings.
        /// </summary>
        void AddZerodhaTaxPnlFieldMapping(Guid companyId, List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings, string userName);

        List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings(Guid companyId);

        void DeleteZerodhaTaxPnlFieldMappings(Guid companyId);
        #endregion

        #region Zerodha Dp-And-Amc-SetUp
        /// <summary>
        /// DP and AMC mappings complete the three Zerodha blocks, each with the same Add, Get and
        /// Delete pattern.
        /// </summary>
        void AddZerodhaDpAndAmcFieldMapping(Guid companyId, List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings, string userName);

        List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings(Guid companyId);

        void DeleteZerodhaDpAndAmcFieldMappings(Guid companyId);
        #endregion
        #endregion

        #region Purchase Template SetUp

        /// <summary>
        /// Settings and GST ledger settings here are keyed only by companyId, while field mappings
        /// are keyed by companyId plus templateName. One company therefore has a single settings
        /// set alongside several named mappings.
        /// </summary>
        List<PurchaseTemplateSettings> GetPurchaseTemplateSettings(Guid companyId);
        List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings(Guid companyId);
        void DeletePurchaseTemplateSettings(Guid companyId);
        /// <summary>
        /// Like the marketplace blocks, settings and GST ledger settings are written together in
        /// one call but read through two Get methods.
        /// </summary>
        void AddPurchaseTemplateSetting(Guid companyId, List<PurchaseTemplateSettings> purchaseTemplateSettingsList,
            List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName);
        /// <summary>
        /// templateName selects which named mapping is written. GetPurchaseTemplateNames lists the
        /// names stored for a company, so a caller can take valid names from there.
        /// </summary>
        void AddPurchaseTemplateFieldMapping(Guid companyId, string templateName,
            List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName);
        /// <summary>
        /// Deletes the mappings for one template name. Other templates of the same company are not
        /// named by the call, and the company settings are untouched by its arguments.
        /// </summary>
        void DeletePurchaseTemplateFieldMappings(Guid companyId, string templateName);
        List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings(Guid companyId, string templateName);
        /// <summary>
        /// Returns names only, as plain strings, rather than mapping objects. Each name is a
        /// templateName value for the Get and Delete methods above.
        /// </summary>
        List<string> GetPurchaseTemplateNames(Guid companyId);

        #endregion

        #region Sales Template SetUp

        /// <summary>
        /// The sales template section has the same eight-method shape as the purchase template
        /// section, with sales types.
        /// </summary>
        List<SalesTemplateSettings> GetSalesTemplateSettings(Guid companyId);
        List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings(Guid companyId);
        void DeleteSalesTemplateSettings(Guid companyId);
        void AddSalesTemplateSetting(Guid companyId, List<SalesTemplateSettings> salesTemplateSettingsList,
            List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList,string userName);
        void AddSalesTemplateFieldMapping(Guid companyId, string templateName,
            List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName);
        void DeleteSalesTemplateFieldMappings(Guid companyId, string templateName);
        List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings(Guid companyId, string templateName);
        List<string> GetSalesTemplateNames(Guid companyId);

        #endregion

        #region Sales By Column Template

        /// <summary>
        /// By-column templates have no settings or GST ledger methods. Each kind has four methods:
        /// Add, Delete and Get for named field mappings, plus a name list.
        /// </summary>
        void AddSalesByColumnTemplateFieldMapping(Guid companyId, string templateName, List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName);

        void DeleteSalesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetSalesByColumnTemplateNames(Guid companyId);

        #endregion

        #region Purchase By Column Template

        /// <summary>
        /// Purchase by column mirrors sales by column with its own mapping type.
        /// </summary>
        void AddPurchaseByColumnTemplateFieldMapping(Guid companyId, string templateName, List<PurchaseByColumnTemplateFieldMapping> purchaseByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<PurchaseByColumnTemplateFieldMapping> GetPurchaseByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetPurchaseByColumnTemplateNames(Guid companyId);

        #endregion

        #region Credit Notes By Column Template

        /// <summary>
        /// These entity types are written with their full namespace because
        /// BusinessEntity.CreditNotesByColumnTemplate is not among the using directives at the top.
        /// </summary>
        void AddCreditNotesByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.CreditNotesByColumnTemplate.CreditNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName);

        void DeleteCreditNotesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.CreditNotesByColumnTemplate.CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetCreditNotesByColumnTemplateNames(Guid companyId);

        #endregion

        #region Debit Notes By Column Template

        /// <summary>
        /// Debit notes by column follows the credit-notes shape, with types from
        /// BusinessEntity.DebitNotesByColumnTemplate.
        /// </summary>
        void AddDebitNotesByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.DebitNotesByColumnTemplate.DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName);

        void DeleteDebitNotesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.DebitNotesByColumnTemplate.DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetDebitNotesByColumnTemplateNames(Guid companyId);

        #endregion

        #region Purchase With Inventory By Column Template

        /// <summary>
        /// The inventory and batch by-column kinds below keep the same four-method shape. Each is
        /// named by its full namespace where that namespace is not imported.
        /// </summary>
        void AddPurchaseWithInventoryByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.PurchaseWithInventoryByColumnTemplate.PurchaseWithInventoryByColumnTemplateFieldMapping> purchaseWithInventoryByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.PurchaseWithInventoryByColumnTemplate.PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetPurchaseWithInventoryByColumnTemplateNames(Guid companyId);

        #endregion

        #region Purchase With Inventory With Batch By Column Template

        void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate.PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate.PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetPurchaseWithInventoryWithBatchByColumnTemplateNames(Guid companyId);

        #endregion

        #region Sales With Inventory With Batch By Column Template

        void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate.SalesWithInventoryWithBatchByColumnTemplateFieldMapping> salesWithInventoryWithBatchByColumnTemplateFieldMappings, string userName);

        void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate.SalesWithInventoryWithBatchByColumnTemplateFieldMapping> GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetSalesWithInventoryWithBatchByColumnTemplateNames(Guid companyId);

        #endregion

        #region Sales With Inventory By Column Template

        void AddSalesWithInventoryByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.SalesWithInventoryByColumnTemplate.SalesWithInventoryByColumnTemplateFieldMapping> salesWithInventoryByColumnTemplateFieldMappings, string userName);

        void DeleteSalesWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.SalesWithInventoryByColumnTemplate.SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetSalesWithInventoryByColumnTemplateNames(Guid companyId);
        #endregion

        #region Sales With Inventory Template SetUp

        /// <summary>
        /// Sales with inventory, in its non-by-column form, returns to the eight-method shape:
        /// company-level settings plus named mappings.
        /// </summary>
        List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings(Guid companyId);
        List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings(Guid companyId);
        void DeleteSalesWithInventoryTemplateSettings(Guid companyId);
        void AddSalesWithInventoryTemplateSetting(Guid companyId, List<SalesWithInventoryTemplateSettings> salesWithInventoryTemplateSettingsList,
            List<SalesWithInventoryTemplateGstLedgerSettings> salesWithInventoryTemplateGstLedgerSettingsList, string userName);
        void AddSalesWithInventoryTemplateFieldMapping(Guid companyId, string templateName,
            List<SalesWithInventoryTemplateFieldMapping> salesWithInventoryTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryTemplateFieldMappings(Guid companyId, string templateName);
        List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings(Guid companyId, string templateName);
        List<string> GetSalesWithInventoryTemplateNames(Guid companyId);

        #endregion

        #region Sales With Inventory With Batch Template SetUp

        /// <summary>
        /// The batch variant adds nothing to that shape; only the entity types differ.
        /// </summary>
        List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings(Guid companyId);
        List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings(Guid companyId);
        void DeleteSalesWithInventoryWithBatchTemplateSettings(Guid companyId);
        void AddSalesWithInventoryWithBatchTemplateSetting(Guid companyId, List<SalesWithInventoryWithBatchTemplateSettings> salesWithInventoryWithBatchTemplateSettingsList,
            List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> salesWithInventoryWithBatchTemplateGstLedgerSettingsList, string userName);
        void AddSalesWithInventoryWithBatchTemplateFieldMapping(Guid companyId, string templateName,
            List<SalesWithInventoryWithBatchTemplateFieldMapping> salesWithInventoryWithBatchTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryWithBatchTemplateFieldMappings(Guid companyId, string templateName);
        List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings(Guid companyId, string templateName);
        List<string> GetSalesWithInventoryWithBatchTemplateNames(Guid companyId);

        #endregion

        #region Purchase With Inventory Template SetUp

        /// <summary>
        /// Purchase with inventory is the purchase-side counterpart, again with eight methods.
        /// </summary>
        List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings(Guid companyId);
        List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings(Guid companyId);
        void DeletePurchaseWithInventoryTemplateSettings(Guid companyId);
        void AddPurchaseWithInventoryTemplateSetting(Guid companyId, List<PurchaseWithInventoryTemplateSettings> purchaseWithInventoryTemplateSettingsList,
            List<PurchaseWithInventoryTemplateGstLedgerSettings> purchaseWithInventoryTemplateGstLedgerSettingsList, string userName);
        void AddPurchaseWithInventoryTemplateFieldMapping(Guid companyId, string templateName,
            List<PurchaseWithInventoryTemplateFieldMapping> purchaseWithInventoryTemplateFieldMappings, string userName);
        void DeletePurchaseWithInventoryTemplateFieldMappings(Guid companyId, string templateName);
        List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings(Guid companyId, string templateName);
        List<string> GetPurchaseWithInventoryTemplateNames(Guid companyId);

        #endregion
        
        #region Bank Template SetUp
        #region Bank Template
        /// <summary>
        /// Bank templates come in two kinds, plain and foreign currency. Each has its own mapping
        /// type from BusinessEntity.BankTemplate and its own name list.
        /// </summary>
        void AddBankTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.BankTemplate.BankTemplateFieldMapping> bankTemplateFieldMappings, string userName);

        void DeleteBankTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.BankTemplate.BankTemplateFieldMapping> GetBankTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetBankTemplateNames(Guid companyId);
        #endregion

        #region Bank With Foreign Currency Template
        /// <summary>
        /// Foreign-currency mappings use a separate type and name list. A template name stored here
        /// is not listed by GetBankTemplateNames unless it is also stored there.
        /// </summary>
        void AddBankWithForeignCurrencyTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.BankTemplate.BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplateFieldMappings, string userName);

        void DeleteBankWithForeignCurrencyTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.BankTemplate.BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetBankWithForeignCurrencyTemplateNames(Guid companyId);
        #endregion
        #endregion

        #region Journal By Column Template

        /// <summary>
        /// Journal templates come by column and by row. Each is a separate four-method set with its
        /// own type.
        /// </summary>
        void AddJournalByColumnTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.JournalByColumnTemplate.JournalByColumnTemplateFieldMapping> journalByColumnTemplateFieldMappings, string userName);

        void DeleteJournalByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.JournalByColumnTemplate.JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetJournalByColumnTemplateNames(Guid companyId);

        #endregion

        #region Journal By Row Template

        /// <summary>
        /// By-row journal mappings use their own namespace and type, so they cannot be passed to
        /// the by-column methods.
        /// </summary>
        void AddJournalByRowTemplateFieldMapping(Guid companyId, string templateName, List<BusinessEntity.JournalByRowTemplate.JournalByRowTemplateFieldMapping> journalByRowTemplateFieldMappings, string userName);

        void DeleteJournalByRowTemplateFieldMappings(Guid companyId, string templateName);

        List<BusinessEntity.JournalByRowTemplate.JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings(Guid companyId, string templateName);

        List<string> GetJournalByRowTemplateNames(Guid companyId);

        #endregion

        #region GSTR To Busy Tally

        #region Gstr 2B
        /// <summary>
        /// GSTR settings are one object per company rather than a list. Get returns a single
        /// GSTR2BSetting, and Add takes one.
        /// </summary>
        GSTR2BSetting GetGstr2BSettings(Guid companyId);
        void DeleteGstr2BSettings(Guid companyId);
        /// <summary>
        /// No update method is declared, so this interface changes a stored GSTR-2B setting only
        /// through Delete and Add.
        /// </summary>
        void AddGstr2BSetting(Guid companyId, GSTR2BSetting gstr2BSetting, string userName);
        #endregion Gstr 2B

        #region Gstr 2A
        /// <summary>
        /// GSTR-2A uses the same three methods with its own single setting type.
        /// </summary>
        GSTR2ASetting GetGstr2ASettings(Guid companyId);
        void DeleteGstr2ASettings(Guid companyId);
        void AddGstr2ASetting(Guid companyId, GSTR2ASetting gstr2ASetting, string userName);
        #endregion Gstr 2A

        #region E-Invoice
        /// <summary>
        /// The E-Invoice setting is typed GSTR1EInvoiceSetting and is stored apart from
        /// GSTR1JsonSetting.
        /// </summary>
        GSTR1EInvoiceSetting GetGstr1EInvoiceSettings(Guid companyId);
        void DeleteGstr1EInvoiceSettings(Guid companyId);
        void AddGstr1EInvoiceSetting(Guid companyId, GSTR1EInvoiceSetting gstr1EInvoiceSetting, string userName);
        #endregion E-Invoice

        #region Gstr 1 JSON
        /// <summary>
        /// GSTR-1 JSON settings follow the same Get, Delete and Add pattern as the other GSTR
        /// settings.
        /// </summary>
        GSTR1JsonSetting GetGstr1JsonSettings(Guid companyId);
        void DeleteGstr1JsonSettings(Guid companyId);
        /// <summary>
        /// Like the other GSTR Add methods, takes one setting object plus userName rather than a
        /// list.
        /// </summary>
        void AddGstr1JsonSetting(Guid companyId, GSTR1JsonSetting gstr1JsonSetting, string userName);
        #endregion Gstr 1 JSON
        #endregion GSTR To Busy Tally

        #region Tally Ledger Map

        /// <summary>
        /// Gets Tally Ledgers Map data
        /// </summary>
        List<ILedgerMappingEntity> GetTallyLedgersMap();

        /// <summary>
        /// Delete Tally Ledgers Map data by current Tally Company
        /// </summary>
        void DeleteTallyLedgersMap();

        /// <summary>
        /// Insert Tally Ledgers Map data
        /// </summary>
        void AddTallyLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);

        #endregion Tally Ledger Map

        #region Zoho Ledger Map

        /// <summary>
        /// Gets Zoho Ledgers Map data
        /// </summary>
        List<ILedgerMappingEntity> GetZohoLedgersMap();

        /// <summary>
        /// Delete Zoho Ledgers Map data by current Tally Company
        /// </summary>
        void DeleteZohoLedgersMap();

        /// <summary>
        /// Insert Zoho Ledgers Map data
        /// </summary>
        void AddZohoLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);

        #endregion Zoho Ledger Map
    }
}
