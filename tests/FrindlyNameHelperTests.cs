/*
 * Checks the friendly-name lookup: a known key gives its label in parentheses after a space, and
 * the same key in other casing gives an empty string.
 */
using NetOpenX.Rest.Service.HelpPage;
using Xunit;

namespace fenmeLia.Tests
{
    public class FrindlyNameHelperTests
    {
        [Fact]
        public void KnownKeyGivesLabelInParenthesesAndUnknownKeyGivesEmpty()
        {
            Assert.Equal(" (Stok)", FrindlyNameHelper.GetFriendlyName("Items_v2_"));
            Assert.Equal("", FrindlyNameHelper.GetFriendlyName("items_v2_"));
        }
    }
}
