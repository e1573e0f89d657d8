using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.Tally.Template.Bank;
using JaldeTix.Tally.Template.Sales;
using BusinessEntity.SalesTemplate;
using Utility;
using Xunit;

namespace Tests.Template
{
    /// <summary>
    /// Runs the template jobs as the main window opens them; the application data folder (XDG_CONFIG_HOME
    /// under Mono), where the mappings are kept, is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class TemplateJobTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "templ-" + Guid.NewGuid().ToString("N"));
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly EntityMetadata metadata = new EntityMetadata(new CompanyMaster { CompanyName = "Sample Traders Pvt Ltd", Guid = Guid.NewGuid() }) { TallyServerPort = "9000" };
        private readonly List<string> messages = new List<string>();
        private readonly Timer timer = new Timer { Interval = 200 };

        public TemplateJobTests()
        {
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
            // Message boxes are closed as they come up, their texts kept.
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    messages.Add(box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string ?? box.Text);
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            Directory.Delete(root, true);
        }

        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static object Call(object target, string method, params object[] args) =>
            target.GetType().BaseType.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        private static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        private string WriteFile(string text)
        {
            string file = Path.Combine(root, Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, text);
            return file;
        }

        private void RunBankTemplate(string file)
        {
            using (var form = new BankTemplateFieldMappingForm(new FileUtility(), new UIHelper(new FileUtility(), metadata), metadata))
            {
                form.Show();
                Call(form, "LoadTemplateFile", file);
                Find<ComboBox>(form, "cbTemplateName").Text = "HDFC";
                Find<ComboBox>(form, "cbTransactionDate").SelectedItem = "Date";
                Find<ComboBox>(form, "cbLedgerName").SelectedItem = "Party";
                Find<ComboBox>(form, "cbDeposit").SelectedItem = "Received";
                Find<ComboBox>(form, "cbWithdrawal").SelectedItem = "Paid";
                Find<ComboBox>(form, "cbNarration").SelectedItem = "Note";
                Find<Button>(form, "btnNext").PerformClick();
            }
        }

        [Fact]
        public void BankTemplateMappingIsOfferedAgainAndItsRowsGoToTheBankScreen()
        {
            const string header = "Date,Party,Received,Paid,Note\n";
            // A mistyped amount stops the load, naming its row and column, and nothing goes on.
            RunBankTemplate(WriteFile(header + "2024-04-15,Mehta Electronics,1180,,Receipt\n2024-04-16,Sharma Suppliers,,59O,Payment\n"));
            Assert.Contains(messages, m => m.Contains("RowIndex: 3, ColumnName: Paid"));
            Assert.Empty(Application.OpenForms.OfType<BankOrCashForm>());

            string file = WriteFile(header + "2024-04-15,Mehta Electronics,1180,,Receipt\n\n2024-04-16,Sharma Suppliers,,590,Payment\n");
            RunBankTemplate(file);
            var bankForm = Application.OpenForms.OfType<BankOrCashForm>().Single();
            var entities = Get<List<BankStatementEntity>>(bankForm, "BankStatementEntities");
            bankForm.Close();
            Assert.Equal(new[] { "Mehta Electronics", "Sharma Suppliers" }, entities.Select(e => e.LedgerName));
            Assert.Equal(1180m, entities[0].Deposit);
            Assert.Null(entities[0].Withdrawal);
            Assert.Equal(new DateTime(2024, 4, 16), entities[1].TransactionDate);

            // The next opening offers the saved template with its columns.
            using (var form = new BankTemplateFieldMappingForm(new FileUtility(), new UIHelper(new FileUtility(), metadata), metadata))
            {
                form.Show();
                Assert.Equal("HDFC", Find<ComboBox>(form, "cbTemplateName").Text);
                Call(form, "LoadTemplateFile", file);
                Assert.Equal("Paid", Find<ComboBox>(form, "cbWithdrawal").SelectedItem);
                Assert.Equal("", Find<ComboBox>(form, "cbCostCentre").SelectedItem);
            }
        }
    
        [Fact]
        public void SalesTemplateMappingIsOfferedAgainAndTheRowsGoToTheQuestionnaire()
        {
            string file = WriteFile("Inv No,Inv Date,Party,Taxable,CGST %,CGST Amt,SGST %,SGST Amt,IGST %,IGST Amt\n" +
                "S1,2024-04-15,Mehta Electronics,1000,9,90,9,90,,\nS1,2024-04-15,Mehta Electronics,500,9,45,9,45,,\n");
            string[] columns = { "Invoice_Number", "Invoice_Date", "Customer_Name", "Taxable_Amount", "CGST_Rate", "CGST_Value", "SGST_Rate", "SGST_Value", "IGST_Rate", "IGST_Value" };
            using (var form = new SalesTemplateFieldMappingForm(new FileUtility(), new UIHelper(new FileUtility(), metadata), metadata))
            {
                form.Show();
                Call(form, "LoadTemplateFile", file);
                Find<ComboBox>(form, "cbTemplateName").Text = "Tally Export";
                var fileColumns = Find<ComboBox>(form, "cbInvoiceNumber").Items.Cast<string>().Skip(1).ToList();
                for (int i = 0; i < columns.Length; i++)
                {
                    Find<ComboBox>(form, "cb" + columns[i].Replace("_", "")).SelectedItem = fileColumns[i];
                }
                Find<Button>(form, "btnNext").PerformClick();
            }
            var questionnaire = Application.OpenForms.OfType<SalesTemplateQuestionnaireForm>().Single();
            var settings = (SalesTemplateDataSettings)questionnaire.GetType().GetProperty("SalesTemplateDataSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(questionnaire);
            questionnaire.Close();
            Assert.Equal(2, settings.SalesTemplateDataTable.Rows.Count);
            Assert.Equal("CGST Amt", settings.SalesTemplateFieldMappingList.Single(m => m.PririRaColumnName == "CGST_Value").SalesTemplateColumnName);
            Assert.Equal("", settings.SalesTemplateFieldMappingList.Single(m => m.PririRaColumnName == "Cess_Value").SalesTemplateColumnName);

            using (var form = new SalesTemplateFieldMappingForm(new FileUtility(), new UIHelper(new FileUtility(), metadata), metadata))
            {
                form.Show();
                Call(form, "LoadTemplateFile", file);
                Assert.Equal("Tally Export", Find<ComboBox>(form, "cbTemplateName").Text);
                Assert.Equal("Party", Find<ComboBox>(form, "cbCustomerName").SelectedItem);
            }
        }
    }
}
