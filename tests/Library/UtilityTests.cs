/*
 * Pins the results of the utility helpers: state codes, GST rate slabs, round-off rules, escaping
 * for requests, the financial year start and shortened amounts.
 */
using System;
using Utility;
using Xunit;

namespace Tests.Library
{
    public class UtilityTests
    {
        [Fact]
        public void GstinStateMapKeysAreTwoDigitCodes()
        {
            var map = new GstInUtility().GetStateAndGstNumberMap();
            Assert.Equal("DELHI", map["07"]);
            Assert.False(map.ContainsKey("7"));
        }

        [Fact]
        public void GstRateMapsHoldTheSlabsWithAndWithoutZero()
        {
            var rates = new JaldeTix.Utility.GstRateUtility();
            // Assert.Equal on sequences also checks order, so the keys must come out in rising
            // order.
            Assert.Equal(new[] { 0m, 3m, 5m, 12m, 18m, 28m }, rates.GetTaxRatesMap().Keys);
            Assert.Equal("Tax - 18%", rates.GetTaxRatesMap()[18m]);
            Assert.False(rates.GetTaxWithoutZeroRatesMap().ContainsKey(0m));
        }

        /// <summary>
        /// Each case rounds 100.40. Upward gives 101 with +0.60, downward and normal give 100 with
        /// -0.40, and no rounding keeps 100.40 with 0. The lower-case name matches no rule and
        /// leaves both outputs 0. Amounts are doubles because attribute arguments cannot be
        /// decimals, and decimal equality ignores scale.
        /// </summary>
        [Theory]
        [InlineData("Upward Rounding", 101, 0.60)]
        [InlineData("Downward Rounding", 100, -0.40)]
        [InlineData("Normal Rounding", 100, -0.40)]
        [InlineData("No Rounding", 100.40, 0)]
        [InlineData("upward rounding", 0, 0)]
        public void RoundOffFollowsTheChosenRule(string type, double total, double roundOff)
        {
            new NumberUtility().GetRoundOffAndTotalValues(type, 100.40m, out var newTotal, out var newRoundOff);
            Assert.Equal((decimal)total, newTotal);
            Assert.Equal((decimal)roundOff, newRoundOff);
        }

        [Fact]
        public void NormalRoundingTakesHalvesAwayFromZero()
        {
            // Banker's rounding would turn 100.50 into 100; 101 shows that halves go away from
            // zero.
            new NumberUtility().GetRoundOffAndTotalValues("Normal Rounding", 100.50m, out var newTotal, out _);
            Assert.Equal(101m, newTotal);
        }

        [Fact]
        public void RequestTextEscapesAmpersandBeforeQuote()
        {
            var utility = new StringUtility();
            // The ampersand has to be escaped first, or the & of an already written &quot; would
            // become &amp;quot;.
            Assert.Equal("A &amp; B &quot;C&quot;", utility.HandleSpecialCharacterForRequest("A & B \"C\""));
            Assert.Equal("Brand", utility.ProcessSpecialCharacters("Brand™"));
        }

        [Fact]
        public void FinancialYearStartsInApril()
        {
            var utility = new DateTimeUtility();
            // February 2024 still belongs to the year that starts on 1 April 2023, while 1 April
            // itself opens a new year.
            Assert.Equal(new DateTime(2023, 4, 1), utility.GetStartDateForFinancialYear(new DateTime(2024, 2, 15)));
            Assert.Equal(new DateTime(2024, 4, 1), utility.GetStartDateForFinancialYear(new DateTime(2024, 4, 1)));
        }

        [Fact]
        public void AmountsShortenInIndianUnits()
        {
            // 2,500,000 is 25 lakh, shown with L; 1250 shows one decimal as 1.2K; 999 stays as it
            // is.
            Assert.Equal("25L", 2500000m.ToKMB());
            Assert.Equal("1.2K", 1250m.ToKMB());
            Assert.Equal("999", 999m.ToKMB());
        }
    }
}
