/*
 * Forwards tax P&L field-mapping add, read and delete calls to ZerodhaTaxPnlFieldMappingDl, scoped
 * only by the company id fixed at construction. Each method creates its own data-layer object, so
 * CompanyId is the only shared state, and no call order is enforced. Failures are logged with
 * their detail and rethrown to the caller.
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
    public class ZerodhaTaxPnlFieldMappingBl : IZerodhaTaxPnlFieldMappingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Initialized during construction, so entries are logged under this class's name; since
        /// the message texts below match those of ZerodhaContractNotesFieldMappingBl, the logger
        /// name is what tells the two sources apart.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ZerodhaTaxPnlFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and userName are forwarded unchanged; empty or null input is not screened here.
        /// </summary>
        public void AddZerodhaTaxPnlFieldMapping(List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings, string userName)
        {
            try
            {
                IZerodhaTaxPnlFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaTaxPnlFieldMappingDl(CompanyId);
                zerodhaContractNotesFieldMappingDl.AddZerodhaTaxPnlFieldMapping(zerodhaTaxPnlFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zerodha Contract Notes field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw preserves the original exception and stack trace.
                throw;
            }
        }

        public List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings()
        {
            try
            {
                IZerodhaTaxPnlFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaTaxPnlFieldMappingDl(CompanyId);
                // Scoped by CompanyId alone, so the result is not narrowed by any template.
                return zerodhaContractNotesFieldMappingDl.GetZerodhaTaxPnlFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zerodha Contract Notes. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteZerodhaTaxPnlFieldMappings()
        {
            try
            {
                // Deletion is keyed only by CompanyId, so it is not limited to a single mapping.
                IZerodhaTaxPnlFieldMappingDl zerodhaContractNotesFieldMappingDl = new ZerodhaTaxPnlFieldMappingDl(CompanyId);
                zerodhaContractNotesFieldMappingDl.DeleteZerodhaTaxPnlFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Zerodha contract notes field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
