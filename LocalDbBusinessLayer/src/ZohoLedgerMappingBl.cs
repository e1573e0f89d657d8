/*
 * Gives Zoho ledger mappings the same get, delete and add operations as TallyLedgerMappingBl, each
 * forwarded to a new ZohoLedgerMappingDl. No scope is held beyond the logger, and any exception is
 * logged with detail and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.Interface;
using LocalDbBusinessLayer.Interface;
using LocalDbDataLayer;
using LocalDbDataLayer.Interface;
using Utility;

namespace LocalDbBusinessLayer
{
    public class ZohoLedgerMappingBl : IZohoLedgerMappingBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Method(s)

        /// <summary>
        /// Returns the list from the data layer as is.
        /// </summary>
        public List<ILedgerMappingEntity> GetLedgersMap()
        {
            try
            {
                return new ZohoLedgerMappingDl().GetLedgersMap();
            }
            catch (Exception ex)
            {
                // These messages match the Tally class word for word, so the logger name, taken
                // from this class, is what tells the two apart.
                _logger.Error("Exception while getting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteLedgersMap()
        {
            try
            {
                new ZohoLedgerMappingDl().DeleteLedgersMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName)
        {
            try
            {
                // The user name is forwarded with the mappings; nothing is checked here.
                new ZohoLedgerMappingDl().AddLedgersMap(ledgerMappingEntities, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
