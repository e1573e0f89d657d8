// Stands in for the Tally accounting program's XML server. It listens on 127.0.0.1 and localhost at
// the given port, applies each posted import (masters and vouchers in TALLYMESSAGE elements) to the
// TallyUser database that the ODBC read side serves, and answers exports with the vouchers stored there.
// Usage: mono TallyStandIn.exe <port> <odbc connection string>
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace TallyStandIn
{
    public static class Program
    {
        private const string UnknownRequest = "<RESPONSE>Unknown Request, cannot be processed</RESPONSE>";

        // Each master element of a TALLYMESSAGE: its table, the master whose table its PARENT must be in, and its name in messages.
        private static readonly Dictionary<string, (string Table, string Parent, string Label)> Masters = new Dictionary<string, (string, string, string)>
        {
            ["LEDGER"] = ("Ledger", "GROUP", "Ledger"), ["GROUP"] = ("Groups", "GROUP", "Group"), ["STOCKITEM"] = ("StockItem", "STOCKGROUP", "Stock Item"),
            ["STOCKGROUP"] = ("StockGroup", "STOCKGROUP", "Stock Group"), ["UNIT"] = ("UnitofMeasure", null, "Unit"), ["GODOWN"] = ("Godown", "GODOWN", "Godown"),
            ["COSTCENTRE"] = ("CostCentre", "COSTCENTRE", "Cost Centre"), ["VOUCHERTYPE"] = ("VoucherType", "VOUCHERTYPE", "Voucher Type"),
        };

        // Tags whose column has another name than the tag.
        private static readonly Dictionary<string, string> ColumnOfTag = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["STATE"] = "$LedStateName", ["STATENAME"] = "$LedStateName", ["COUNTRY"] = "$CountryName", ["COUNTRYOFRESIDENCE"] = "$CountryName",
            ["GSTIN"] = "$PartyGSTIN", ["EMAIL"] = "$EMail", ["EMAILADDRESS"] = "$EMail", ["GSTTYPEOFSUPPLY"] = "$GSTApplicable",
        };

        private static OdbcConnection connection;
        private static OdbcTransaction transaction;

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "9000";
            var connectionString = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("TALLY_ODBC");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var context = listener.GetContext();
                string request, response;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    // Tally marks its own names ("Primary", "Applicable", "Any") with a leading \x04,
                    // which XML does not allow: the plain name is kept.
                    request = reader.ReadToEnd().Replace("\u0004 ", "").Replace("\u0004", "");
                }
                try
                {
                    using (connection = new OdbcConnection(connectionString))
                    {
                        connection.Open();
                        response = Answer(request);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    response = new XElement("RESPONSE", new XElement("LINEERROR", ex.Message), new XElement("ERRORS", 1)).ToString();
                }
                var bytes = Encoding.UTF8.GetBytes(response);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Answer(string request)
        {
            XDocument document;
            try
            {
                // Tally envelopes may carry control characters such as &#4;, which plain XML refuses.
                document = XDocument.Load(XmlReader.Create(new StringReader(request), new XmlReaderSettings { CheckCharacters = false }));
            }
            catch (XmlException)
            {
                return UnknownRequest;
            }
            var kind = Text(document.Root, "TALLYREQUEST");
            var company = Text(document.Root, "SVCURRENTCOMPANY");
            var isImport = kind.IndexOf("Import", StringComparison.OrdinalIgnoreCase) >= 0;
            if (!isImport && kind.IndexOf("Export", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return UnknownRequest;
            }
            if (company.Length == 0)
            {
                company = Query("SELECT `$Name` FROM Company").Select(r => r[0]).FirstOrDefault() ?? "";
            }
            else if (Query("SELECT `$Name` FROM Company WHERE `$Name` = ?", company).Count == 0)
            {
                return Result(new List<string> { "Could not find Company '" + company + "'." }, 0, 0, 0, 0, 0);
            }
            // Imports and exports use the same tables whichever company is named, while Tally
            // keeps each company's data apart; the name is only checked against the Company table.
            return isImport ? Import(document) : Export(document, company);
        }

        private static string Import(XDocument document)
        {
            var errors = new List<string>();
            int created = 0, altered = 0, deleted = 0, ignored = 0, lastVoucherId = 0;
            foreach (var item in document.Descendants("TALLYMESSAGE").SelectMany(m => m.Elements()))
            {
                var tag = item.Name.LocalName;
                if (tag != "VOUCHER" && !Masters.ContainsKey(tag))
                {
                    ignored++;
                    continue;
                }
                using (transaction = connection.BeginTransaction())
                {
                    string outcome = tag == "VOUCHER" ? ImportVoucher(item, ref lastVoucherId) : ImportMaster(item, tag);
                    if (outcome == "created") created++;
                    else if (outcome == "altered") altered++;
                    else if (outcome == "deleted") deleted++;
                    else
                    {
                        errors.Add(outcome);
                        transaction.Rollback();
                        continue;
                    }
                    transaction.Commit();
                }
            }
            transaction = null;
            return Result(errors, created, altered, deleted, ignored, lastVoucherId);
        }

        private static string Result(List<string> errors, int created, int altered, int deleted, int ignored, int lastVoucherId)
        {
            // LASTMID, COMBINED and CANCELLED are always 0 in this stub, whereas Tally reports the
            // last master id and the combined and cancelled counts of the import.
            return new XElement("RESPONSE", errors.Select(e => new XElement("LINEERROR", e)),
                new XElement("CREATED", created), new XElement("ALTERED", altered), new XElement("DELETED", deleted),
                new XElement("LASTVCHID", lastVoucherId), new XElement("LASTMID", 0), new XElement("COMBINED", 0),
                new XElement("IGNORED", ignored), new XElement("ERRORS", errors.Count), new XElement("CANCELLED", 0)).ToString();
        }

        private static string ImportMaster(XElement item, string tag)
        {
            var (table, parentMaster, kind) = Masters[tag];
            var names = item.Descendants("NAME").Select(n => n.Value.Trim()).Where(n => n.Length > 0).ToList();
            var name = ((string)item.Attribute("NAME") ?? names.FirstOrDefault() ?? "").Trim();
            if (name.Length == 0)
            {
                return kind + " has no name.";
            }
            var action = ((string)item.Attribute("ACTION") ?? "").Trim().ToLowerInvariant();
            var exists = Query("SELECT `$Name` FROM `" + table + "` WHERE `$Name` = ?", name).Count > 0;
            if (action == "delete")
            {
                if (!exists) return kind + " '" + name + "' does not exist!";
                Execute("DELETE FROM `" + table + "` WHERE `$Name` = ?", name);
                return "deleted";
            }
            if (action == "create" && exists) return kind + " '" + name + "' already exists!";
            if (action == "alter" && !exists) return kind + " '" + name + "' does not exist!";

            // The table's own columns decide which tags are taken: a leaf tag goes to the column of its name.
            var columns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            using (var reader = Command("SELECT * FROM `" + table + "` WHERE 1 = 0").ExecuteReader())
            {
                for (var i = 0; i < reader.FieldCount; i++) columns[reader.GetName(i)] = reader.GetFieldType(i);
            }
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { ["$Name"] = name };
            var alias = names.FirstOrDefault(n => n != name);
            if (alias != null)
            {
                foreach (var column in new[] { "$_FirstAlias", "$AliasName" }.Where(columns.ContainsKey)) values[column] = alias;
            }
            var addressLine = 0;
            // Tags nearer the master come first, so a repeat inside a nested list does not override them.
            foreach (var leaf in item.Descendants().Where(e => !e.HasElements && e.Value.Trim().Length > 0).OrderBy(e => e.Ancestors().Count()))
            {
                var leafTag = leaf.Name.LocalName;
                var column = leafTag == "ADDRESS" ? "$_Address" + ++addressLine : ColumnOfTag.TryGetValue(leafTag, out var mapped) ? mapped : "$" + leafTag;
                if (leafTag == "NAME" || !columns.ContainsKey(column) || values.ContainsKey(column)) continue;
                var value = leaf.Value.Trim();
                if (columns[column] == typeof(string)) values[column] = value;
                else if (Number(value) is decimal number) values[column] = number;
                else return "'" + value + "' is not a valid " + leafTag + " for " + kind + " '" + name + "'.";
            }

            if (values.TryGetValue("$Parent", out var parentValue) && "Primary".Equals(parentValue)) values["$Parent"] = "";
            var hasParent = values.TryGetValue("$Parent", out parentValue);
            var parent = hasParent ? (string)parentValue : "";
            var parentRequired = table == "Ledger" || table == "VoucherType";
            if (parentMaster != null && (hasParent ? parent.Length > 0 || parentRequired : !exists && parentRequired)
                && Query("SELECT `$Name` FROM `" + Masters[parentMaster].Table + "` WHERE `$Name` = ?", parent).Count == 0)
            {
                return Masters[parentMaster].Label + " '" + parent + "' does not exist!";
            }
            if (values.TryGetValue("$BaseUnits", out var unit) && Query("SELECT `$Name` FROM UnitofMeasure WHERE `$Name` = ?", unit).Count == 0)
            {
                return "Unit '" + unit + "' does not exist!";
            }
            if (columns.ContainsKey("$_PrimaryGroup") && values.ContainsKey("$Parent"))
            {
                // A group at the top is its own primary group; anything else takes its parent group's.
                values["$_PrimaryGroup"] = table == "Groups" && parent.Length == 0 ? name
                    : Query("SELECT `$_PrimaryGroup` FROM `Groups` WHERE `$Name` = ?", parent).Select(r => r[0]).FirstOrDefault();
            }
            if (exists)
            {
                Execute("UPDATE `" + table + "` SET " + string.Join(", ", values.Keys.Select(c => "`" + c + "` = ?")) + " WHERE `$Name` = ?",
                    values.Values.Concat(new object[] { name }).ToArray());
                return "altered";
            }
            if (columns.ContainsKey("$ClosingBalance") && values.TryGetValue("$OpeningBalance", out var opening)) values["$ClosingBalance"] = opening;
            if (columns.ContainsKey("$GUID")) values["$GUID"] = NewGuid();
            Execute("INSERT INTO `" + table + "` (" + string.Join(", ", values.Keys.Select(c => "`" + c + "`")) + ") VALUES ("
                + string.Join(", ", values.Keys.Select(c => "?")) + ")", values.Values.ToArray());
            return "created";
        }

        private static string ImportVoucher(XElement voucher, ref int lastVoucherId)
        {
            // The voucher's ACTION attribute is never read, so every voucher is inserted as a new
            // one, whereas Tally also alters or deletes vouchers according to ACTION.
            var type = Text(voucher, "VOUCHERTYPENAME");
            if (type.Length == 0) type = ((string)voucher.Attribute("VCHTYPE") ?? "").Trim();
            var number = Text(voucher, "VOUCHERNUMBER");
            var party = Text(voucher, "PARTYLEDGERNAME");
            var what = "Voucher " + type + (number.Length > 0 ? " No. " + number : "");
            if (!DateTime.TryParseExact(Text(voucher, "DATE"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                return what + ": date '" + Text(voucher, "DATE") + "' is not valid.";
            }
            if (Query("SELECT `$Name` FROM VoucherType WHERE `$Name` = ?", type).Count == 0)
            {
                return what + ": Voucher Type '" + type + "' does not exist!";
            }

            // Every ledger line, the allocations inside inventory lines included; a debit is negative. A foreign amount,
            // "-$120.00 @ 83.50/$ = -10020.00" (the rate may be left out), counts at its value after '=' and keeps its symbol and figure.
            var ledgerLines = new List<(string Ledger, decimal Amount, string Symbol, decimal? Forex)>();
            foreach (var line in voucher.Descendants().Where(e => e.Name.LocalName.EndsWith("LEDGERENTRIES.LIST") || e.Name.LocalName == "ACCOUNTINGALLOCATIONS.LIST"))
            {
                var forex = Regex.Match(Text(line, "AMOUNT", false), @"^(-?)\s*([^\d\s.,=@+-]*)\s*([\d,]*\.?\d+)[^=]*=(.*)$");
                var amount = Number(forex.Success ? Regex.Replace(forex.Groups[4].Value, @"[^-\d.,]", "") : Text(line, "AMOUNT", false));
                if (amount == null) return what + ": amount '" + Text(line, "AMOUNT", false) + "' is not valid.";
                ledgerLines.Add((Text(line, "LEDGERNAME", false), amount.Value, forex.Success ? forex.Groups[2].Value : null, forex.Success ? Number(forex.Groups[1].Value + forex.Groups[3].Value) : null));
            }
            var inventoryLines = voucher.Descendants().Where(e => e.Name.LocalName.Contains("INVENTORYENTRIES")).Select(e => new
            {
                Item = Text(e, "STOCKITEMNAME", false),
                Godown = Text(e, "GODOWNNAME"),
                Quantity = Number(Text(e, Text(e, "ACTUALQTY", false).Length > 0 ? "ACTUALQTY" : "BILLEDQTY", false)) ?? 0,
                Rate = Number(Text(e, "RATE", false)) ?? 0,
                Amount = Number(Text(e, "AMOUNT", false)) ?? 0,
            }).ToList();

            if (ledgerLines.Count == 0) return what + " has no ledger entries.";
            foreach (var ledger in ledgerLines.Select(l => l.Ledger).Concat(party.Length > 0 ? new[] { party } : new string[0]).Distinct())
            {
                if (Query("SELECT `$Name` FROM Ledger WHERE `$Name` = ?", ledger).Count == 0) return what + ": Ledger '" + ledger + "' does not exist!";
            }
            foreach (var line in inventoryLines)
            {
                if (Query("SELECT `$Name` FROM StockItem WHERE `$Name` = ?", line.Item).Count == 0) return what + ": Stock Item '" + line.Item + "' does not exist!";
                if (line.Godown.Length > 0 && Query("SELECT `$Name` FROM Godown WHERE `$Name` = ?", line.Godown).Count == 0) return what + ": Godown '" + line.Godown + "' does not exist!";
            }
            var difference = ledgerLines.Sum(l => l.Amount);
            if (difference != 0)
            {
                return what + ": Voucher totals do not match! Dr: " + (-ledgerLines.Where(l => l.Amount < 0).Sum(l => l.Amount)).ToString("0.00", CultureInfo.InvariantCulture)
                    + " Cr: " + ledgerLines.Where(l => l.Amount > 0).Sum(l => l.Amount).ToString("0.00", CultureInfo.InvariantCulture);
            }

            Execute("INSERT INTO Voucher (`$GUID`, `$Date`, `$VoucherTypeName`, `$VoucherNumber`, `$PartyLedgerName`, `$Narration`) VALUES (?, ?, ?, ?, ?, ?)",
                NewGuid(), date, type, number, party, Text(voucher, "NARRATION"));
            lastVoucherId = Convert.ToInt32(Query("SELECT LAST_INSERT_ID()")[0][0]);
            foreach (var line in ledgerLines)
            {
                Execute("INSERT INTO LedgerEntry (`$VoucherId`, `$LedgerName`, `$Amount`, `$ForexSymbol`, `$ForexAmount`) VALUES (?, ?, ?, ?, ?)",
                    lastVoucherId, line.Ledger, line.Amount, line.Symbol, line.Forex);
                Execute("UPDATE Ledger SET `$ClosingBalance` = `$ClosingBalance` + ? WHERE `$Name` = ?", line.Amount, line.Ledger);
            }
            foreach (var line in inventoryLines)
            {
                Execute("INSERT INTO InventoryEntry VALUES (?, ?, ?, ?, ?, ?)", lastVoucherId, line.Item, line.Godown, line.Quantity, line.Rate, line.Amount);
            }
            return "created";
        }

        // Answers with the stored vouchers of the company: of the VOUCHERTYPENAME asked for (or a type under it),
        // dated from SVFROMDATE to SVTODATE, in the form the program's voucher report responses read.
        private static string Export(XDocument document, string company)
        {
            // Only VOUCHERTYPENAME, SVFROMDATE and SVTODATE are read from the request, so the
            // report or collection an export names is ignored and the answer is always vouchers,
            // where Tally answers with the report asked for.
            var type = Text(document.Root, "VOUCHERTYPENAME");
            if (!DateTime.TryParseExact(Text(document.Root, "SVFROMDATE"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)) from = new DateTime(1900, 1, 1);
            if (!DateTime.TryParseExact(Text(document.Root, "SVTODATE"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to)) to = new DateTime(9999, 12, 31);
            var vouchers = Query("SELECT v.`$MasterId`, v.`$Date`, v.`$VoucherTypeName`, v.`$VoucherNumber`, v.`$PartyLedgerName`, v.`$Narration` FROM Voucher v"
                + " LEFT JOIN VoucherType t ON t.`$Name` = v.`$VoucherTypeName` WHERE (? = '' OR v.`$VoucherTypeName` = ? OR t.`$Parent` = ?)"
                + " AND v.`$Date` BETWEEN ? AND ? ORDER BY v.`$Date`, v.`$MasterId`", type, type, type, from, to);
            var data = new XElement("DATA");
            foreach (var v in vouchers)
            {
                var element = new XElement("VOUCHER", new XAttribute("VCHTYPE", v[2]), new XAttribute("ACTION", "Create"),
                    new XElement("DATE", v[1]), new XElement("VOUCHERTYPENAME", v[2]), new XElement("VOUCHERNUMBER", v[3]),
                    new XElement("PARTYLEDGERNAME", v[4]), new XElement("PARTYNAME", v[4]), new XElement("NARRATION", v[5]));
                foreach (var l in Query("SELECT `$LedgerName`, `$Amount`, `$ForexSymbol`, `$ForexAmount` FROM LedgerEntry WHERE `$VoucherId` = ?", v[0]))
                {
                    var amount = l[2].Length == 0 ? l[1] : (l[3].StartsWith("-") ? "-" : "") + l[2] + l[3].TrimStart('-') + " = " + l[1];
                    element.Add(new XElement("LEDGERENTRIES.LIST", new XElement("LEDGERNAME", l[0]),
                        new XElement("ISDEEMEDPOSITIVE", l[1].StartsWith("-") ? "Yes" : "No"), new XElement("AMOUNT", amount)));
                }
                foreach (var i in Query("SELECT e.`$StockItemName`, e.`$ActualQty`, e.`$Rate`, e.`$Amount`, COALESCE(s.`$BaseUnits`, ''), e.`$GodownName`"
                    + " FROM InventoryEntry e LEFT JOIN StockItem s ON s.`$Name` = e.`$StockItemName` WHERE e.`$VoucherId` = ?", v[0]))
                {
                    var quantity = " " + Number(i[1]).Value.ToString("0.####", CultureInfo.InvariantCulture) + " " + i[4];
                    element.Add(new XElement("ALLINVENTORYENTRIES.LIST", new XElement("STOCKITEMNAME", i[0]), new XElement("RATE", i[2] + "/" + i[4]),
                        new XElement("AMOUNT", i[3]), new XElement("ACTUALQTY", quantity), new XElement("BILLEDQTY", quantity),
                        new XElement("BATCHALLOCATIONS.LIST", new XElement("GODOWNNAME", i[5]))));
                }
                data.Add(new XElement("TALLYMESSAGE", element));
            }
            return new XElement("ENVELOPE", new XElement("HEADER", new XElement("VERSION", 1), new XElement("STATUS", 1)),
                new XElement("BODY", new XElement("DESC", new XElement("STATICVARIABLES", new XElement("SVCURRENTCOMPANY", company))), data)).ToString();
        }

        // The trimmed text of the first element of that name under the element (or only among its children).
        private static string Text(XElement element, string name, bool anyDepth = true)
        {
            var found = anyDepth ? element.Descendants(name).FirstOrDefault() : element.Element(name);
            return found == null ? "" : found.Value.Trim();
        }

        // The leading number of an amount, quantity or rate such as "-1,200.50", " 5 Nos" or "100.00/Nos".
        private static decimal? Number(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return 0;
            var match = Regex.Match(text, @"^\s*([-+]?[\d,]*\.?\d+)");
            return match.Success ? decimal.Parse(match.Groups[1].Value.Replace(",", ""), CultureInfo.InvariantCulture) : (decimal?)null;
        }

        // Masters and vouchers carry the company's GUID, '-' and a number of their own, as in Tally.
        private static string NewGuid() => Query("SELECT `$GUID` FROM Company").Select(r => r[0]).FirstOrDefault()
            + "-" + ((uint)Guid.NewGuid().GetHashCode()).ToString("x8");

        private static OdbcCommand Command(string sql, params object[] values)
        {
            var command = new OdbcCommand(sql, connection, transaction);
            foreach (var value in values) command.Parameters.AddWithValue("p" + command.Parameters.Count, value ?? DBNull.Value);
            return command;
        }

        private static void Execute(string sql, params object[] values) => Command(sql, values).ExecuteNonQuery();

        // The rows as invariant text: numbers with '.' and dates as yyyyMMdd, as Tally writes them.
        private static List<string[]> Query(string sql, params object[] values)
        {
            var rows = new List<string[]>();
            using (var reader = Command(sql, values).ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "" : reader.GetValue(i) is DateTime d
                        ? d.ToString("yyyyMMdd") : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)).ToArray());
                }
            }
            return rows;
        }
    }
}
