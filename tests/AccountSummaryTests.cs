using eLogoBanking.Common.Models.Enums;
using fenmeLia.Process;
using System.Windows.Forms;
using Xunit;

namespace fenmeLia.Tests
{
    public class AccountSummaryTests
    {
        [Fact]
        public void OpeningAnAccountListsItsRowsWithCodesStatusAndSlipDefaults()
        {
            using (var summary = Summary.Open())
            {
                var customer = summary.Data("tl-02");
                Assert.Equal("320.01.001", customer.ErpCustomerCode);
                Assert.Equal("B", customer.DebitOrCredit);
                Assert.Equal("Havale/EFT Fişi", customer.FicheType);
                Assert.Equal("P01", customer.PlasiyerCode);
                Assert.Equal("Kaydedilebilir", customer.Status);

                var bank = summary.Data("tl-08");
                Assert.Equal("770.01.001", bank.AccountingCode);
                Assert.Equal("BD", bank.DekontSeriNo);
                Assert.Equal("MC0001;MC0002", summary.Data("tl-09").ErpCheckBillNo);
                Assert.Equal("Kaydedilemez", summary.Data("tl-04").Status);
                Assert.False(summary.Has("tl-15"));
            }
        }

        [Fact]
        public void AnAccountTheErpDoesNotKnowIsRefusedWithANotice()
        {
            var opening = Ui.Start(() => Ui.Scripting.OpenAccountSummary("{\"Iban\":\"TR990009990000000000000099\",\"AccountNo\":\"99999999\",\"Currency\":\"TRY\"}", "Başka Banka"));
            Assert.StartsWith("Seçmiş olduğunuz hesaba ait IBAN veya Hesap Numarası", Ui.Answer());
            opening.Wait();
        }
    }
}
