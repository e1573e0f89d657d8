using System;
using System.IO;
using System.Linq;
using JaldeTix.ECommerce.Flipkart;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>Flipkart's B2B sales, payment and fees reports from the Flipkart screen to their vouchers in Tally.</summary>
    [Collection("LocalDb")]
    public class FlipkartTests
    {
        [Fact]
        public void B2BReportBecomesSalesVouchers() => MarketplaceTests.SalesReport<FlipkartToTallyForm>("btnFlipkartB2BSalesToTally", "Order Item ID", "Inventory does not exists in tally.", n => new[]
        {
            "Event Type,Order ID,Order Item ID,Order Date,Buyer Invoice ID,Buyer Invoice Date,Customer's GSTIN,Customer's Delivery State,SKU,HSN Code,Item Quantity,Taxable Value (Final Invoice Amount -Taxes),SGST Rate (or UTGST as applicable),Igst Rate",
            $"Sale,OD-1,I-1,2024-04-14,A{n},2024-04-15,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,2,16000,9,0",
            $"Sale,OD-2,I-2,2024-04-15,B{n},2024-04-16,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
        });
    }
}
