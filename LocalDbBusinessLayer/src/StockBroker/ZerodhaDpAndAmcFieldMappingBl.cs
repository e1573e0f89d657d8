/*
 * Forwards DP and AMC field-mapping add, read and delete calls to ZerodhaDpAndAmcFieldMappingDl,
 * scoped by the company id given to the constructor. There is no template name, so CompanyId is
 * the only key passed down and the only state shared between calls. Each method builds a new
 * data-layer object, and every exception is logged and then rethrown.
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
    public class ZerodhaDpAndAmcFieldMappingBl : IZerodhaDpAndAmcFieldMappingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Set during construction, so the logger carries this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ZerodhaDpAndAmcFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and userName are passed on unchanged, with no check for empty or duplicate
        /// entries.
        /// </summary>
        public void AddZerodhaDpAndAmcFieldMapping(List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings, string userName)
        {
            try
            {
                IZerodhaDpAndAmcFieldMappingDl zerodhaDpAndAmcFieldMappingDl = new ZerodhaDpAndAmcFieldMappingDl(CompanyId);
                zerodhaDpAndAmcFieldMappingDl.AddZerodhaDpAndAmcFieldMapping(zerodhaDpAndAmcFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zerodha DpAndAmc field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the same exception with its stack trace after logging.
                throw;
            }
        }

        public List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings()
        {
            try
            {
                // The read is scoped by CompanyId alone, so it is not filtered by any template
                // name.
                IZerodhaDpAndAmcFieldMappingDl zerodhaDpAndAmcFieldMappingDl = new ZerodhaDpAndAmcFieldMappingDl(CompanyId);
                return zerodhaDpAndAmcFieldMappingDl.GetZerodhaDpAndAmcFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zerodha DpAndAmc. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteZerodhaDpAndAmcFieldMappings()
        {
            try
            {
                // Keyed only by CompanyId, so the delete is not limited to any single mapping.
                IZerodhaDpAndAmcFieldMappingDl zerodhaDpAndAmcFieldMappingDl = new ZerodhaDpAndAmcFieldMappingDl(CompanyId);
                zerodhaDpAndAmcFieldMappingDl.DeleteZerodhaDpAndAmcFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Zerodha DpAndAmc field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
