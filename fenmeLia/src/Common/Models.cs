/*
 * Data shapes for the banking service. AccountInformation reads an account from the page's JSON,
 * and BankAccountTransactionRequest derives from it a request covering one month. The response
 * carries BankAccountTransaction rows or an error. The enums give slip types and data states
 * Description texts that EnumHelper.GetDescription shows to users.
 */
using eLogoBanking.Common.Models.Enums;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace eLogoBanking.Common.Models
{
    /// <summary>
    /// The account the dashboard page names: prms is its JSON (Iban, AccountNo, Currency).
    /// </summary>
    public class AccountInformation
    {
        public AccountInformation(string prms, string bankName)
        {
            // Parse throws on text that is not a JSON object; a missing key yields null through
            // the string cast rather than an error.
            JObject account = JObject.Parse(prms);
            Iban = (string)account["Iban"];
            AccountNo = (string)account["AccountNo"];
            Currency = (string)account["Currency"];
            BankName = bankName;
        }

        public string Iban { get; set; }
        public string AccountNo { get; set; }
        public string Currency { get; set; }
        public string BankName { get; set; }
    }

    /// <summary>
    /// Asks the service for an account's transactions, first for the last month up to today.
    /// </summary>
    public class BankAccountTransactionRequest
    {
        public BankAccountTransactionRequest(AccountInformation accountInformation)
        {
            Iban = accountInformation.Iban;
            // The window runs from the same day last month to today, both as yyyy-MM-dd. AddMonths
            // keeps the day but clamps it to the earlier month's end, so a 31st becomes the 30th,
            // or the last day of February.
            StartDate = DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd");
            EndDate = DateTime.Today.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// IdmToken and TenantId start empty rather than null until the caller sets them.
        /// </summary>
        public string IdmToken { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string Iban { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }

    public class BankAccountTransactionResponse
    {
        public List<BankAccountTransaction> Data { get; set; }
        public bool IsError { get; set; }
        public string ExceptionMessage { get; set; }
    }

    /// <summary>
    /// One statement row; Type is "Credit" or "Debit".
    /// </summary>
    public class BankAccountTransaction
    {
        public string Id { get; set; }
        public DateTime Time { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string TransactionType { get; set; }
        public string CurrencyCode { get; set; }
        public double Amount { get; set; }
        public string OppositeIban { get; set; }
        public string OppositeAccountNumber { get; set; }
        public string OppositeBankCode { get; set; }
        public string OppositeBranchCode { get; set; }
        public string ChequePnoteNumber { get; set; }
        /// <summary>
        /// Defaults to 0, which names no member, since TransactionVoucherType numbers from 1.
        /// </summary>
        public TransactionVoucherType TransactionVoucherType { get; set; }
    }

    public class Result
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string ErrorScope { get; set; }
    }
}

namespace eLogoBanking.Common.Models.Enums
{
    public enum TransactionVoucherType
    {
        /// <summary>
        /// Numbering is explicit from 1. Value order is the order of ChangeSlipTypeForm's radio
        /// buttons, and the Description texts are their labels.
        /// </summary>
        [Description("Havale/EFT Fişi")]
        Havale = 1,
        [Description("Virman Fişi")]
        HavaleEftVirman = 2,
        [Description("Banka İşlem Fişi")]
        BankaBorcAlacakDekontu = 3,
        [Description("Çek Tahsil/Ödeme Fişi")]
        CekFisi = 4,
        [Description("Senet Tahsil/Ödeme Fişi")]
        SenetFisi = 5,
        [Description("Kredi Kartı Fişi")]
        KrediKartiDekontu = 6
    }

    /// <summary>
    /// DataStatus numbers implicitly from 0 (Registered 0, Registerable 1, NonRegisterable 2), so
    /// inserting a member above another shifts the numbers of those below it.
    /// </summary>
    public enum DataStatus
    {
        [Description("Kaydedildi")]
        Registered,
        [Description("Kaydedilebilir")]
        Registerable,
        [Description("Kaydedilemez")]
        NonRegisterable
    }
}
