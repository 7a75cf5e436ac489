using System;
using System.Collections.Generic;

namespace fenmeLia.Models
{
    /// <summary>
    /// A line of a dekont (TBLDEKOTRA).
    /// </summary>
    public class DekoTraDetail
    {
        public string SeriNo { get; set; }
        public int DekontNo { get; set; }
        public int SiraNo { get; set; }
        public string FisNo { get; set; }
        public string EntegrefKey { get; set; }
        public string CM { get; set; }
        public string Kod { get; set; }
        public string ProjeKodu { get; set; }
        public string PlasiyerKodu { get; set; }
        public string MuhRefKodu { get; set; }
        public string ACIKLAMA1 { get; set; }
        public string ACIKLAMA2 { get; set; }
    }

    /// <summary>
    /// A transfer document (TBLBNKLOGTRA).
    /// </summary>
    public class BankLogTraDetail
    {
        public int IslemTipi { get; set; }
        public string KarsiHesKod { get; set; }
        public string BA { get; set; }
        public string PlasiyerKodu { get; set; }
        public string MuhRefKod { get; set; }
        public string ProjeKodu { get; set; }
        public double Tutar { get; set; }
        public int DovizTipi { get; set; }
    }

    /// <summary>
    /// A cheque or note in portfolio, or its payment line (TBLCEKSENDEK).
    /// </summary>
    public class CheckBillModel
    {
        public string CheckBillNo { get; set; }
        public DateTime DueDate { get; set; }
        public double Amount { get; set; }
        public string SeriNo { get; set; }
        public string PlasiyerCode { get; set; }
        public string ProjectCode { get; set; }
        public string MuhRefCode { get; set; }
        public string ScVerilenK { get; set; }
        public string BankaKodu { get; set; }
        public string VirmanHesapKodu { get; set; }
        public string BorcCariKodu { get; set; }
        public string Description { get; set; }
    }

    public class BnkHesSabitDetail
    {
        public string IbanNo { get; set; }
        public string BankaHesNo { get; set; }
        public int DovizTipi { get; set; }
        public string NetHesKodu { get; set; }
    }

    /// <summary>
    /// The forecast totals the dashboard page shows.
    /// </summary>
    public class ApproximateData
    {
        public string Debt { get; set; }
        public string CreditBalance { get; set; }
        public string BankTitle { get; set; }
    }

    public class FirmSettingsResponse
    {
        public List<SlipSetting> SlipSettings { get; set; }
    }

    /// <summary>
    /// The default codes of one slip type, set on the dashboard page.
    /// </summary>
    public class SlipSetting
    {
        public int TransactionVoucherType { get; set; }
        public string PlasiyerCode { get; set; }
        public string AccountingReferenceCode { get; set; }
        public string ProjectCode { get; set; }
        public string ReceiptSerialNo { get; set; }
        public string AccountingCode { get; set; }
        public string CreditCardNo { get; set; }
    }

    /// <summary>
    /// The licence the service holds for the firm; no end date means none.
    /// </summary>
    public class PackageModel
    {
        public DateTime? LicenseEndDate { get; set; }

        public override string ToString() => "LicenseEndDate: " + (LicenseEndDate?.ToString() ?? "-");
    }

    public class TCMBCurrencyRequest
    {
        public string BuyingOrSelling { get; set; }
        public string PresentCurrency { get; set; }
        public DateTime DateOfExchangeRate { get; set; }
        public string TargetCurrency { get; set; }
        public string ResponseType { get; set; }
    }

    public static class Enums
    {
        /// <summary>
        /// ERP currency numbers (KUR.NETSISSIRA); the local currency is 0.
        /// </summary>
        public enum CurrencyType
        {
            TL = 0,
            USD = 1,
            EUR = 2
        }

        public enum NetsisLookUpDataType
        {
            ProgramData = 0
        }
    }
}
