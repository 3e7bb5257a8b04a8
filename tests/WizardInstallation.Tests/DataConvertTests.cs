/*
 * Checks that the discount parser reads "." as the decimal point even under a culture that writes
 * decimals with a comma.
 */
using System.Globalization;
using Xunit;

namespace WizardInstallation.Tests
{
    public class DataConvertTests
    {
        [Fact]
        public void DiscountReadsItsDecimalPointWhateverTheCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting uses "," for decimals, so a culture-bound parse would misread
            // "2.5".
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // 12.5 is 2.5 plus 10% of the 100 left after it; 10% of the full 102.5 would have
                // given 12.75.
                Assert.Equal(12.5m, GARLABEX.DataConvert.CalculateDiscountAmount("2.5+10%", 102.5m));
            }
            finally
            {
                // Restoring the culture keeps the German setting from leaking into later tests on
                // this thread.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
