/*
 * Forwards contract-note field-mapping add, read and delete calls to
 * ZerodhaContractNotesFieldMappingDl, scoped only by the company id fixed at construction. Unlike
 * the template classes there is no template name, so one company has a single set of these
 * mappings as far as this layer is concerned. Each method creates its own data-layer object, and
 * failures are logged with their detail and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.StockMarket.Zerodha;
using LocalDbBusinessLayer.Interface.StockBroker;
using LocalDbDataLayer.Interface.StockMarket.Zerodha;
using LocalDbDataLayer.StockMarket.Zerodha;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.StockBroker
{
    public class ZerodhaContractNotesFieldMappingBl : IZerodhaContractNotesFieldMappingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Initialized during construction, so the declaring type resolves to this class and names
        /// the logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ZerodhaContractNotesFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The whole list and userName go to the data layer in one call; an empty or null list is
        /// not filtered here.
        /// </summary>
        public void AddZerodhaContractNotesFieldMapping(List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName)
        {
            try
            {
                IZerodhaContractNotesFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaContractNotesFieldMappingDl(CompanyId);
                zerodhaContractNotesFieldMappingDl.AddZerodhaContractNotesFieldMapping(zerodhaContractNotesFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zerodha Contract Notes field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so callers see the data layer's
                // exception after it is logged.
                throw;
            }
        }

        public List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings()
        {
            try
            {
                // Only CompanyId scopes the read, so the result is not narrowed by any template.
                IZerodhaContractNotesFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaContractNotesFieldMappingDl(CompanyId);
                return zerodhaContractNotesFieldMappingDl.GetZerodhaContractNotesFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zerodha Contract Notes. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteZerodhaContractNotesFieldMappings()
        {
            try
            {
                // Deletion is keyed by CompanyId alone, so it covers this company's contract-note
                // mappings as a whole rather than a single entry.
                IZerodhaContractNotesFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaContractNotesFieldMappingDl(CompanyId);
                zerodhaContractNotesFieldMappingDl.DeleteZerodhaContractNotesFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Zerodha contract notes field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
