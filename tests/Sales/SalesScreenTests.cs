using System;
using JaldeTix;
using Xunit;

namespace Tests.Sales
{
    /// <summary>The sales side's Excel to Tally screens, run against the Tally stand-in.</summary>
    [Collection("LocalDb")]
    public class SalesScreenTests : ScreenJob
    {
        [Fact]
        public void SalesFormFlagsAnUnknownCustomerAndUploadsTheGoodRows()
        {
            var input = Sheet("SalesSheet.xlsx", "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales>Sales @ 18%,CGST,SGST,Round Off,Total",
                new object[] { 1, "Sales", April(5), "A" + Number, "Mehta Electronics", 100, 9, 9, 0, 118 },
                new object[] { 2, "Sales", April(6), "B" + Number, "Mehta Electronix", 100, 9, 9, 0, 118 },
                new object[] { 3, "Sales", April(7), "C" + Number, "Kumar Stores", 200, 18, 18, 0, 236 });
            using (var form = Screen<SalesForm>("salesSpreadSheet", input))
            {
                var (passed, flags) = Verify(form, "salesSpreadSheet");
                Assert.False(passed);
                Assert.Equal(4, Assert.Single(flags).Row);
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "salesSpreadSheet", 4));
            }
            var vouchers = Vouchers("Sales");
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }
    }
}
