/*
 * Reads, deletes and adds Tally ledger mappings by forwarding each call to a new
 * TallyLedgerMappingDl. No company or other scope is held, so as far as this class is concerned,
 * every instance acts on the same data. Errors are logged with exception detail and rethrown
 * unchanged.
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
    public class TallyLedgerMappingBl : ITallyLedgerMappingBl
    {
        #region Private Variable(s)

        /// <summary>
        /// Per-instance logger named after this class.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Method(s)

        public List<ILedgerMappingEntity> GetLedgersMap()
        {
            try
            {
                return new TallyLedgerMappingDl().GetLedgersMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Takes no filter; the delete covers whatever TallyLedgerMappingDl removes, and nothing
        /// here narrows it.
        /// </summary>
        public void DeleteLedgersMap()
        {
            try
            {
                new TallyLedgerMappingDl().DeleteLedgersMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Takes a user name along with the list; any validation of either is up to the data layer.
        /// </summary>
        public void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName)
        {
            try
            {
                new TallyLedgerMappingDl().AddLedgersMap(ledgerMappingEntities, userName);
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
