/*
 * Sends XML requests to the server named by TallyServerUrl and TallyServerPort, turns the reply
 * into an upload status, writes a DataTable as CSV, checks and saves a Syncfusion spreadsheet, and
 * passes settings, mapping, ledger-narration and user-info calls through to the local-database
 * business classes. Each request method reads URL and port from the injected IEntityMetadata,
 * opens a new BaseService for that call alone, and hands the reply to ParseTallyResponse, which
 * fills either a TallyResponse or a DataRow's "Status" and "StatusComments" columns. Each store
 * method builds a fresh business object keyed by company Guid and makes exactly one get, add or
 * delete call on it. Every method except Export logs an exception and rethrows it unchanged. The
 * two injected fields are set only by the two-argument constructor.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using LocalDbBusinessLayer;
using LocalDbBusinessLayer.ECommerce.Jio;
using LocalDbBusinessLayer.Interface;
using LocalDbBusinessLayer.Interface.ECommerce.Jio;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TallyServiceLayer;
using Utility;
using Utility.Interface;
using XmlDocument = System.Xml.XmlDocument;
using XmlNode = System.Xml.XmlNode;
using XmlNodeList = System.Xml.XmlNodeList;
using LocalDbDataLayer;
using LocalDbDataLayer.Interface.ECommerce.Jio;

namespace JaldeTix.Helper
{
    public partial class UIHelper : IUIHelper
    {
        /// <summary>
        /// Used only by Export, to create the target file before it is opened for writing.
        /// </summary>
        private IFileUtility fileUtility;
        /// <summary>
        /// Supplies the server URL, port and Company read by the request methods and by the
        /// parameterless IsTallyAndPririRaCompanyMatch; stays null after the parameterless
        /// constructor.
        /// </summary>
        private IEntityMetadata entityMetadata;

        /// <summary>
        /// Leaves both injected fields null, so the request methods and Export throw
        /// NullReferenceException when they read them, while IsTallyAndPririRaCompanyMatch()
        /// returns false; the store, spreadsheet and user-info methods do not read the fields.
        /// </summary>
        public UIHelper()
        {

        }

        /// <summary>
        /// The constructor the request methods, Export and the parameterless company check need,
        /// since they read these two fields.
        /// </summary>
        public UIHelper(IFileUtility fileUtility, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            this.entityMetadata = entityMetadata;
        }

        /// <summary>
        /// Sends one request and writes the parsed outcome into the given row; if sending or
        /// parsing throws, the row keeps its previous Status, and the exception is logged and
        /// rethrown.
        /// </summary>
        public void SendRequest(DataRow row, string request)
        {
            try
            {
                // URL and port are read fresh on every call, so a change to the metadata takes
                // effect on the next request.
                var serverUrl = entityMetadata.TallyServerUrl;
                var serverPort = entityMetadata.TallyServerPort;
                _logger.Info("Tally Server Url: " + entityMetadata.TallyServerUrl);
                _logger.Info("Tally Server Port: " + entityMetadata.TallyServerPort);

                // A new BaseService per call; no connection or state is kept between requests.
                var service = new BaseService(serverUrl, serverPort);
                var response = service.SendRequest(request);
                ParseTallyResponse(row, response);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while sending request. Exception: " + ExceptionUtility.GetExceptionDetail(exception) + ".");
                throw;
            }
        }

        /// <summary>
        /// One request is sent and its single reply is applied to every row, so all rows end up
        /// with the same Status and StatusComments; an empty list still sends the request but
        /// writes nothing.
        /// </summary>
        public void SendRequest(List<DataRow> rows, string request)
        {
            try
            {
                var serverUrl = entityMetadata.TallyServerUrl;
                var serverPort = entityMetadata.TallyServerPort;
                _logger.Info("Tally Server Url: " + entityMetadata.TallyServerUrl);
                _logger.Info("Tally Server Port: " + entityMetadata.TallyServerPort);

                var service = new BaseService(serverUrl, serverPort);
                var response = service.SendRequest(request);
                // The same reply string is parsed again for each row, so a reply with a LINEERROR
                // marks every row in the batch as Failed.
                foreach (DataRow row in rows)
                {
                    ParseTallyResponse(row, response);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while sending request. Exception: " + ExceptionUtility.GetExceptionDetail(exception) + ".");
                throw;
            }
        }

        /// <summary>
        /// Same send as the row overloads, but the outcome comes back as a TallyResponse instead of
        /// being written into a DataRow.
        /// </summary>
        public TallyResponse SendRequest(string request)
        {
            try
            {
                var serverUrl = entityMetadata.TallyServerUrl;
                var serverPort = entityMetadata.TallyServerPort;
                _logger.Info("Tally Server Url: " + entityMetadata.TallyServerUrl);
                _logger.Info("Tally Server Port: " + entityMetadata.TallyServerPort);

                var service = new BaseService(serverUrl, serverPort);
                var response = service.SendRequest(request);
                return ParseTallyResponse(response);

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while sending request. Exception: " + ExceptionUtility.GetExceptionDetail(exception) + ".");
                throw;
            }
        }

        /// <summary>
        /// Returns the raw reply text without any status parsing, for callers that read the XML
        /// themselves.
        /// </summary>
        public string SendTallyRequest(string request)
        {
            try
            {
                var serverUrl = entityMetadata.TallyServerUrl;
                var serverPort = entityMetadata.TallyServerPort;
                _logger.Info("Tally Server Url: " + entityMetadata.TallyServerUrl);
                _logger.Info("Tally Server Port: " + entityMetadata.TallyServerPort);

                var service = new BaseService(serverUrl, serverPort);
                return service.SendRequest(request);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while sending request. Exception: " + ExceptionUtility.GetExceptionDetail(exception) + ".");
                throw;
            }
        }

        /// <summary>
        /// Compares the company Guid selected in the local store with the Company of the metadata
        /// passed in; this parameter hides the field of the same name, so the injected metadata is
        /// not consulted here.
        /// </summary>
        public bool IsTallyAndPririRaCompanyMatch(IEntityMetadata entityMetadata)
        {
            try
            {
                // The local lookup runs before the null check, so an exception from it is logged
                // and rethrown even when the metadata is null.
                var pririRaCompanyguid = new CompanyBL().GetSelectedCompanyGuid();
                // A missing metadata object or Company is logged at Info level and reported as a
                // mismatch rather than thrown.
                if (entityMetadata == null || entityMetadata.Company == null)
                {
                    _logger.Info("Not able to find the Company from Entity Metadata.");
                    return false;
                }
                return pririRaCompanyguid.Equals(entityMetadata.Company.Guid);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same check as the overload above, but against the metadata injected through the
        /// constructor; after the parameterless constructor it returns false.
        /// </summary>
        public bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                var pririRaCompanyguid = new CompanyBL().GetSelectedCompanyGuid();
                if (entityMetadata == null || entityMetadata.Company == null)
                {
                    _logger.Info("Not able to find the Company from Entity Metadata.");
                    return false;
                }
                return pririRaCompanyguid.Equals(entityMetadata.Company.Guid);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #region Parser

        /// <summary>
        /// Loads the reply as XML and checks three tags in a fixed order: LINEERROR, then ERRORS,
        /// then RESPONSE; only the first tag present is examined, and any reply that none of them
        /// marks as failed is reported as "Uploaded". A reply that is not well-formed XML makes
        /// LoadXml throw, which is logged and rethrown.
        /// </summary>
        public TallyResponse ParseTallyResponse(string response)
        {
            try
            {
                var tallyResponse = new TallyResponse();

                var document = new XmlDocument();
                document.LoadXml(response);
                var hasStatusError = false;
                // Checked first, so a reply carrying both a LINEERROR and an ERRORS count of 0 is
                // still Failed, with the LINEERROR text as the comment.
                if (document.GetElementsByTagName("LINEERROR") != null
                    && document.GetElementsByTagName("LINEERROR").Count > 0)
                {
                    var errorNode = document.GetElementsByTagName("LINEERROR");
                    // Only the first LINEERROR element's text is kept; any further LINEERROR
                    // elements are ignored.
                    tallyResponse.StatusComments = errorNode[0].InnerText;
                    tallyResponse.Status = "Failed";
                    hasStatusError = true;
                }
                else if (document.GetElementsByTagName("ERRORS") != null
                 && document.GetElementsByTagName("ERRORS").Count > 0)
                {
                    // Reached only when no LINEERROR exists; because of the else-if, RESPONSE is
                    // never checked once an ERRORS element is present.
                    var errorNodes = document.GetElementsByTagName("ERRORS");
                    // The first ERRORS element is read as an integer count: "0" means no error and
                    // gives "Uploaded", "2" gives Failed with comment "2". Text that is not an
                    // integer makes Convert.ToInt32 throw FormatException, which is logged and
                    // rethrown.
                    if (Convert.ToInt32(errorNodes[0].InnerText) > 0)
                    {
                        tallyResponse.StatusComments = errorNodes[0].InnerText;
                        tallyResponse.Status = "Failed";
                        hasStatusError = true;
                    }
                }
                else if (document.GetElementsByTagName("RESPONSE") != null
                 && document.GetElementsByTagName("RESPONSE").Count > 0)
                {
                    // Reached only when the reply has neither LINEERROR nor ERRORS.
                    var errorNodes = document.GetElementsByTagName("RESPONSE");
                    if (errorNodes.Count > 0)
                    {
                        var errorNode = errorNodes[0];
                        // Only this exact, case-sensitive text counts as failure; any other
                        // RESPONSE content falls through to "Uploaded".
                        if ("Unknown Request, cannot be processed".Equals(errorNode.InnerText))
                        {
                            tallyResponse.StatusComments = errorNode.InnerText;
                            tallyResponse.Status = "Failed";
                            hasStatusError = true;
                        }
                    }
                }
                // Covers every path that set no error, including a reply with none of the three
                // tags; StatusComments is then left at its default.
                if (!hasStatusError)
                {
                    tallyResponse.Status = "Uploaded";
                }
                return tallyResponse;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while parsing the expense response. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same rules as the TallyResponse overload, but the outcome goes into the row's "Status"
        /// and "StatusComments" columns, which must exist or the DataRow indexer throws. On success
        /// only Status is written, so a StatusComments value from an earlier failed attempt stays
        /// in the row.
        /// </summary>
        public void ParseTallyResponse(DataRow row, string response)
        {
            try
            {
                var document = new XmlDocument();
                document.LoadXml(response);
                var hasStatusError = false;
                if (document.GetElementsByTagName("LINEERROR") != null
                    && document.GetElementsByTagName("LINEERROR").Count > 0)
                {
                    var errorNode = document.GetElementsByTagName("LINEERROR");
                    // The first LINEERROR text is stored as the row's comment; the remaining error
                    // tags are not examined.
                    row["StatusComments"] = errorNode[0].InnerText;
                    row["Status"] = "Failed";
                    hasStatusError = true;
                }
                else if (document.GetElementsByTagName("ERRORS") != null
                 && document.GetElementsByTagName("ERRORS").Count > 0)
                {
                    var errorNodes = document.GetElementsByTagName("ERRORS");
                    // Same integer reading as above: a count of 0 leaves the row as "Uploaded",
                    // and non-numeric text throws FormatException.
                    if (Convert.ToInt32(errorNodes[0].InnerText) > 0)
                    {
                        row["StatusComments"] = errorNodes[0].InnerText;
                        row["Status"] = "Failed";
                        hasStatusError = true;
                    }
                }
                else if (document.GetElementsByTagName("RESPONSE") != null
                 && document.GetElementsByTagName("RESPONSE").Count > 0)
                {
                    var errorNodes = document.GetElementsByTagName("RESPONSE");
                    if (errorNodes.Count > 0)
                    {
                        var errorNode = errorNodes[0];
                        // Only this exact text marks the row Failed; other RESPONSE contents leave
                        // it "Uploaded".
                        if ("Unknown Request, cannot be processed".Equals(errorNode.InnerText))
                        {
                            row["StatusComments"] = errorNode.InnerText;
                            row["Status"] = "Failed";
                            hasStatusError = true;
                        }
                    }
                }
                if (!hasStatusError)
                {
                    // StatusComments is not cleared here, so it keeps whatever value the row
                    // already had.
                    row["Status"] = "Uploaded";
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while parsing the expense response. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion

        #region CSV Export

        /// <summary>
        /// Writes the table as comma-separated text: a header line from each column's ToString(),
        /// then one line per row, with line breaks from the writer's NewLine. There is no
        /// try/catch, so file errors reach the caller without being logged.
        /// </summary>
        public void Export(string strFilePath, DataTable resultDataTable)
        {
            // The file is created first; the StreamWriter below opens it with append set to false,
            // so any existing content is replaced rather than added to.
            fileUtility.CreateFile(strFilePath);
            var sw = new StreamWriter(strFilePath, false);
            for (var i = 0; i < resultDataTable.Columns.Count; i++)
            {
                sw.Write(resultDataTable.Columns[i]);
                // The separator goes only between columns, so three columns A, B, C give "A,B,C"
                // with no trailing comma.
                if (i < resultDataTable.Columns.Count - 1)
                {
                    sw.Write(",");
                }
            }
            sw.Write(sw.NewLine);

            foreach (DataRow dr in resultDataTable.Rows)
            {
                for (var i = 0; i < resultDataTable.Columns.Count; i++)
                {
                    // A DBNull cell writes nothing, but the separator below is still written, so a
                    // row (1, null, "x") becomes "1,,x" and later columns stay in place.
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        var value = dr[i].ToString();
                        // Only values containing a comma are wrapped, so "a, b" is written as "a,
                        // b" in double quotes; quote characters already in a value are written as
                        // they are.
                        if (value.Contains(','))
                        {
                            value = string.Format("\"{0}\"", value);
                            sw.Write(value);
                        }
                        else
                        {
                            sw.Write(dr[i].ToString());
                        }
                    }
                    if (i < resultDataTable.Columns.Count - 1)
                    {
                        sw.Write(",");
                    }
                }
                sw.Write(sw.NewLine);
            }
            // Flushes the buffered text and releases the file; nothing is on disk in full until
            // this runs.
            sw.Close();
        }
        #endregion

        #region File Operations

        /// <summary>
        /// Returns true when some data row has a blank Status cell but at least one non-blank cell
        /// to the left of the Status column. The Status column is looked up in headerRow, and rows
        /// are scanned from actualStartDataRow - 1 up to the used-range row count; without a Status
        /// column the answer is always false.
        /// </summary>
        public bool HasWorkSheetUnSavedData(Spreadsheet spreadSheet, int headerRow, int actualStartDataRow)
        {
            try
            {
                var statusColumnIndex = -1;
                // Column count comes from UsedRange.Rows[1] and row count from UsedRange.Rows, so
                // cells outside the used range are never examined.
                var columnCount = spreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var rowCount = spreadSheet.ActiveSheet.UsedRange.Rows.Count();

                for (var cIndex = 0; cIndex < columnCount; cIndex++)
                {
                    // Exact, case-sensitive match on the displayed text; the first matching column
                    // wins.
                    if ("Status".Equals(spreadSheet.ActiveSheet.Rows[headerRow].Columns[cIndex].DisplayText))
                    {
                        statusColumnIndex = cIndex;
                        break;
                    }
                }
                if (statusColumnIndex != -1)
                {
                    for (var rIndex = actualStartDataRow - 1; rIndex < rowCount; rIndex++)
                    {
                        // A row counts only if the whole range from column 1 to columnCount is
                        // non-blank and its Status text is empty or whitespace; a row that already
                        // has any Status is treated as saved.
                        if (!spreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, columnCount].IsBlank && string.IsNullOrWhiteSpace(spreadSheet.ActiveSheet.Rows[rIndex].Columns[statusColumnIndex].DisplayText))
                        {
                            // Only columns before Status are scanned, so a row whose only content
                            // sits to the right of the Status column does not count as unsaved.
                            for (var cIndex = 0; cIndex < statusColumnIndex; cIndex++)
                            {
                                if (!string.IsNullOrWhiteSpace(spreadSheet.ActiveSheet.Rows[rIndex].Columns[cIndex].DisplayText))
                                {
                                    // Stops at the first unsaved row found; the remaining rows are
                                    // not checked.
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking has wotksheet contains unsaved data. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows a modal save dialog limited to .xlsx files and saves the whole spreadsheet to the
        /// chosen path. Returns true after saving and false when the user cancels; a SaveAs failure
        /// is logged and rethrown.
        /// </summary>
        public bool SaveXlsxFile(Spreadsheet spreadSheet)
        {
            try
            {
                // ShowDialog must run on the UI thread, so this method belongs in form code, not
                // background work.
                var saveFileDialog = new SaveFileDialog
                {
                    InitialDirectory = @"C:\",
                    Title = "Save CSV File",
                    CheckPathExists = true,
                    DefaultExt = "xlsx",
                    Filter = "Xlsx files (*.xlsx)|*.xlsx",
                    FilterIndex = 1,
                    RestoreDirectory = true
                };

                // Any dialog result other than OK, including Cancel or closing the dialog, returns
                // false without saving.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // SaveAs writes to the chosen path; CheckPathExists has already ensured the
                    // folder exists.
                    spreadSheet.SaveAs(saveFileDialog.FileName);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving csv file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Hands the key/value pairs to UserInfoBl.AddUserInfo; how the keys are stored is decided
        /// there.
        /// </summary>
        public void AddLocalUserInfo(Dictionary<string, string> userInformations)
        {
            try
            {
                var userInfo = new UserInfo();
                var userInfoBl = new UserInfoBl();
                userInfoBl.AddUserInfo(userInformations);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding user local information. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the stored user information through a new UserInfoBl; the returned IUserInfo comes
        /// straight from that call.
        /// </summary>
        public IUserInfo GetUserInfo()
        {
            try
            {
                var userInfoBl = new UserInfoBl();
                return userInfoBl.GetUserInfo();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting user local information. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// LedgerBl is scoped to one company and ledger id; pririRaContext picks which narrations
        /// it returns.
        /// </summary>
        public List<ILedgerNarrationEntity> GetLedgerNarrations(Guid companyId, string ledgerId, PririRaContext pririRaContext)
        {
            try
            {
                var ledgerBl = new LedgerBl(companyId, ledgerId);
                return ledgerBl.GetLedgerNarrations(pririRaContext);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting ledger narration entities information. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deletes through a LedgerBl scoped the same way as the read above; the context is part of
        /// the logged message, so a failure shows which context was being deleted.
        /// </summary>
        public void DeleteLedgerNarrations(Guid companyId, string ledgerId, PririRaContext pririRaContext)
        {
            try
            {
                var ledgerBl = new LedgerBl(companyId, ledgerId);
                ledgerBl.DeleteLedgerNarration(pririRaContext);
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while deleting ledger narration for context {pririRaContext}. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Passes the whole list and userName to LedgerBl in one call; no context argument is given
        /// here.
        /// </summary>
        public void AddLedgerNarration(Guid companyId, string ledgerId, List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName)
        {
            try
            {
                var ledgerBl = new LedgerBl(companyId, ledgerId);
                ledgerBl.AddLedgerNarration(ledgerNarrationEntities, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding ledger narration map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// Each store method from here on builds a new business object scoped by companyId and
        /// makes a single call on it, so nothing is cached and every read reflects the store at
        /// call time.
        /// </summary>
        public List<JioSettings> GetJioSettings(Guid companyId)
        {
            try
            {
                var jioSettingBl = new JioSettingBl(companyId);
                return jioSettingBl.GetJioSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Uses the same JioSettingBl as GetJioSettings but returns the GST-ledger settings list
        /// instead.
        /// </summary>
        public List<JioGstLedgerSettings> GetJioGstLedgerSettings(Guid companyId)
        {
            try
            {
                var jioSettingBl = new JioSettingBl(companyId);
                return jioSettingBl.GetJioGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Removes the company's settings through JioSettingBl; which tables are cleared is decided
        /// by that class.
        /// </summary>
        public void DeleteJioSettings(Guid companyId)
        {
            try
            {
                var jioSettingBl = new JioSettingBl(companyId);
                jioSettingBl.DeleteJioSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Both settings lists and userName go to the store together in one AddJioSettings call.
        /// </summary>
        public void AddJioSetting(Guid companyId, List<JioSettings> jioSettings, List<JioGstLedgerSettings> jioGstLedgerSettings, string userName)
        {
            try
            {
                var jioSettingBl = new JioSettingBl(companyId);
                jioSettingBl.AddJioSettings(jioSettings, jioGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Jio Field Mapping
        public List<JioFieldMapping> GetJioFieldMappings(Guid companyId)
        {
            // Reads mappings through JioFieldMappingBl for the given company.
            try
            {
                var jioFieldMappingBl = new JioFieldMappingBl(companyId);
                return jioFieldMappingBl.GetJioFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void DeleteJioFieldMappings(Guid companyId)
        {
            try
            {
                // Deletes the company's mappings through the same business class the read above
                // uses.
                var jioFieldMappingBl = new JioFieldMappingBl(companyId);
                jioFieldMappingBl.DeleteJioFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void AddJioFieldMapping(Guid companyId, List<JioFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                // Passes the whole list and userName to JioFieldMappingBl in one call.
                var jioFieldMappingBl = new JioFieldMappingBl(companyId);
                jioFieldMappingBl.AddJioFieldMapping(jioFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Jio Field Mapping for inventory
        public List<JioFieldMapping> GetJioFieldMappingsForInventory(Guid companyId)
        {
            // Uses JioFieldMappingForInventoryBl rather than JioFieldMappingBl, although both hand
            // back lists of JioFieldMapping.
            try
            {
                var jioFieldMappingBl = new JioFieldMappingForInventoryBl(companyId);
                return jioFieldMappingBl.GetJioFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void DeleteJioFieldMappingsForInventory(Guid companyId)
        {
            try
            {
                // Deletes through the inventory business class, not through JioFieldMappingBl.
                var jioFieldMappingBl = new JioFieldMappingForInventoryBl(companyId);
                jioFieldMappingBl.DeleteJioFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void AddJioFieldMappingForInventory(Guid companyId, List<JioFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                // Adds the list through the inventory business class together with userName.
                var jioFieldMappingBl = new JioFieldMappingForInventoryBl(companyId);
                jioFieldMappingBl.AddJioFieldMappingForInventory(jioFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // jio sales return setting
        public List<JioSalesReturnSettings> GetJioSalesReturnSettings(Guid companyId)
        {
            // Sales-return settings go through JioSalesReturnSettingBl, apart from the
            // JioSettingBl used above.
            try
            {
                var jioSettingBl = new JioSalesReturnSettingBl(companyId);
                return jioSettingBl.GetJioSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings(Guid companyId)
        {
            try
            {
                // Same business class as the read above, returning the sales-return GST-ledger
                // settings.
                var jioSettingBl = new JioSalesReturnSettingBl(companyId);
                return jioSettingBl.GetJioSalesReturnGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void DeleteJioSalesReturnSettings(Guid companyId)
        {
            try
            {
                // Deletes the company's sales-return settings through JioSalesReturnSettingBl.
                var jioSettingBl = new JioSalesReturnSettingBl(companyId);
                jioSettingBl.DeleteJioSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Both sales-return lists and userName go to the store together in one
        /// AddJioSalesReturnSettings call.
        /// </summary>
        public void AddJioSalesReturnSetting(Guid companyId, List<JioSalesReturnSettings> jioSettings, List<JioSalesReturnGstLedgerSettings> jioGstLedgerSettings, string userName)
        {
            try
            {
                var jioSettingBl = new JioSalesReturnSettingBl(companyId);
                jioSettingBl.AddJioSalesReturnSettings(jioSettings, jioGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Sales Return Field Mapping
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings(Guid companyId)
        {
            // Reads sales-return mappings through JioSalesReturnFieldMappingBl for the given
            // company.
            try
            {
                var jioFieldMappingBl = new JioSalesReturnFieldMappingBl(companyId);
                return jioFieldMappingBl.GetJioSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void DeleteJioSalesReturnFieldMappings(Guid companyId)
        {
            try
            {
                // Deletes through the same business class the read above uses.
                var jioFieldMappingBl = new JioSalesReturnFieldMappingBl(companyId);
                jioFieldMappingBl.DeleteJioSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void AddJioSalesReturnFieldMapping(Guid companyId, List<JioSalesReturnFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                // Passes the whole list and userName to JioSalesReturnFieldMappingBl in one call.
                var jioFieldMappingBl = new JioSalesReturnFieldMappingBl(companyId);
                jioFieldMappingBl.AddJioSalesReturnFieldMapping(jioFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Jio Sales Return Field Mapping for inventory
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory(Guid companyId)
        {
            // Inventory variant of the sales-return mappings, read through
            // JioSalesReturnFieldMappingForInventoryBl.
            try
            {
                var jioFieldMappingBl = new JioSalesReturnFieldMappingForInventoryBl(companyId);
                return jioFieldMappingBl.GetJioSalesReturnFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void DeleteJioSalesReturnFieldMappingsForInventory(Guid companyId)
        {
            try
            {
                // Deletes through the inventory sales-return business class.
                var jioFieldMappingBl = new JioSalesReturnFieldMappingForInventoryBl(companyId);
                jioFieldMappingBl.DeleteJioSalesReturnFieldMappingsForInventory();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public void AddJioSalesReturnFieldMappingForInventory(Guid companyId, List<JioSalesReturnFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                // Adds the list through the inventory sales-return business class together with
                // userName.
                var jioFieldMappingBl = new JioSalesReturnFieldMappingForInventoryBl(companyId);
                jioFieldMappingBl.AddJioSalesReturnFieldMappingForInventory(jioFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        // Jio fess Ledger Mapper
        public List<JioFeesMapping> GetJioFeesLedgerMapper(Guid companyId)
        {
            // The fees and TCS mappers below are taken from the LocalDbDataLayer.ECommerce.Jio
            // namespace by full name, unlike the other store classes, which come from the imported
            // business-layer namespaces.
            try
            {
                // A new mapper scoped to companyId; the returned list comes straight from it.
                var jioFeesMapping = new LocalDbDataLayer.ECommerce.Jio.JioFeesLedgerMapperBl(companyId);
                return jioFeesMapping.GetJioFeesLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public void AddJioFeesLedgerMapper(Guid companyId, List<JioFeesMapping> jioFeesMappings, string userName)
        {
            try
            {
                // Passes the whole list and userName to the fees mapper in one call.
                var jioFeesMapping = new LocalDbDataLayer.ECommerce.Jio.JioFeesLedgerMapperBl(companyId);
                jioFeesMapping.AddJioFeesLedgerMapper(jioFeesMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio fees ledger. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public void DeleteJioFeesLedgerMapper(Guid companyId)
        {
            try
            {
                // Deletes the company's fees-ledger mappings through the same mapper class used to
                // read and add them.
                var jioFeesMapping = new LocalDbDataLayer.ECommerce.Jio.JioFeesLedgerMapperBl(companyId);
                jioFeesMapping.DeleteJioFeesLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio fees ledger. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        // Jio Tcs Ledger Mapper
        public List<JioTcsMapping> GetJioTcsLedgerMapper(Guid companyId)
        {
            // Same pattern as the fees mapper, using JioTcsLedgerMapperBl.
            try
            {
                var jioTcsMapping = new LocalDbDataLayer.ECommerce.Jio.JioTcsLedgerMapperBl(companyId);
                return jioTcsMapping.GetJioTcsLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public void AddJioTcsLedgerMapper(Guid companyId, List<JioTcsMapping> jioTcsMappings, string userName)
        {
            try
            {
                // Passes the whole list and userName to the TCS mapper in one call.
                var jioTcsMapping = new LocalDbDataLayer.ECommerce.Jio.JioTcsLedgerMapperBl(companyId);
                jioTcsMapping.AddJioTcsLedgerMapper(jioTcsMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding jio Tcs ledger. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public void DeleteJioTcsLedgerMapper(Guid companyId)
        {
            try
            {
                // Deletes the company's TCS-ledger mappings through the same mapper class used to
                // read and add them.
                var jioTcsMapping = new LocalDbDataLayer.ECommerce.Jio.JioTcsLedgerMapperBl(companyId);
                jioTcsMapping.DeleteJioTcsLedgerMapper();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting jio Tcs ledger. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

    }
}
