/*
 * Builds the ODBC connection that every data-access class deriving from BaseDL uses, and hands out
 * commands bound to an opened connection. PortNumber and Platform are static, so one assignment
 * configures all derived classes, and both must be set before any GetCommand call.
 * ConnectionString prefers the configuration entry and otherwise builds a DSN from those two
 * values. GetCommand opens that connection and turns two known driver failures into
 * TallyNotAvailableException.
 */
using log4net;
using System;
using System.Configuration;
using System.Data.Odbc;
using System.Reflection;
using Utility;
using Utility.ExceptionHelper;

namespace DataLayer
{
    public class BaseDL
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so it is shared by every derived class; it also supplies the PORT value in the
        /// fallback string.
        /// </summary>
        public static String PortNumber { get; set; }

        public static string Platform { get; set; }

        /// <summary>
        /// Read from configuration and logged on every access. With no entry, Platform "64" and
        /// PortNumber "9000", the DSN name ends in 64_9000 and PORT is 9000.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                string connectionString = string.Empty;
                if (ConfigurationManager.ConnectionStrings["TallyOdbcConnectionString"] != null)
                {
                    connectionString = ConfigurationManager.ConnectionStrings["TallyOdbcConnectionString"].ConnectionString;
                }

                // Null, empty and whitespace-only entries all count as absent.
                if (String.IsNullOrWhiteSpace(connectionString))
                {
                    _logger.Info("connectionString is not defined in app config Connection String section. Use the hard coded string.");
                    //Remember Platform is needed only in case of ODBC.
                    connectionString = "DSN=TallyODBC" + Platform +  "_" + PortNumber + ";PORT=" + PortNumber + ";DRIVER=Tally ODBC Driver;SERVER={(local)}";
                }
                else
                {
                    _logger.Info("Connection String is defined in app config Connection String section. Get the value from there and ignore hard coded value.");
                }

                _logger.Info("Connection String: " + connectionString);

                return connectionString;
            }
        }

        /// <summary>
        /// The returned command holds an already opened connection, reachable through its
        /// Connection property. Both checks run even when configuration supplies the whole
        /// connection string.
        /// </summary>
        protected OdbcCommand GetCommand(string query)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(PortNumber))
                {
                    // Neither message matches the filters below, so this exception reaches the
                    // last catch and is logged and rethrown unchanged.
                    throw new Exception("Kindly provide valid Port number.");
                }

                if (string.IsNullOrWhiteSpace(Platform))
                {
                    throw new Exception("Kindly provide valid platform number.");
                }

                OdbcConnection conn = new OdbcConnection(ConnectionString);
                conn.Open();
                Console.WriteLine("Connected to Tally Database!");
                return new OdbcCommand(query, conn);
            }
            catch (Exception ex) when (!string.IsNullOrWhiteSpace(ex.Message) && ex.Message.Contains("[Microsoft][ODBC Driver Manager] Data source name not found and no default driver specified"))
            {
                _logger.Error("Exception while connection Tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TallyNotAvailableException();
            }
            catch (Exception ex) when (!string.IsNullOrWhiteSpace(ex.Message) && ex.Message.Contains("The connection has been disabled."))
            {
                _logger.Error("Exception while connection Tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TallyNotAvailableException();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while connecting to tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
