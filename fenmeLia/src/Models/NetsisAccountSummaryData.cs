/*
 * Holds one bank transaction together with the ERP slip codes picked for it. Most members are
 * plain settable values that the grid reads and writes. The last three are worked out on each
 * read: DebitOrCredit comes from Type, StringAmount from Amount and that letter, and FicheType
 * from VoucherType.
 */
using eLogoBanking.Common.Models.Enums;
using eLogoBanking.Common.Utility;
using System;

namespace fenmeLia.Models
{
    /// <summary>
    /// One row of the account summary grid: the bank's transaction and the ERP codes of its slip.
    /// </summary>
    public class NetsisAccountSummaryData
    {
        public string DebtorIban { get; set; }
        public string UniqueId { get; set; }
        public DateTime Date { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string TransactionCode { get; set; }
        public string ProcessType { get; set; }
        public string Currency { get; set; }
        public double Amount { get; set; }
        public string ErpFicheNo { get; set; }
        public int VoucherType { get; set; }
        public bool HasVoucherTypeChanged { get; set; }
        public string ReceiverBankBranchCode { get; set; }
        public string ReceiverAccountIban { get; set; }
        public string ReceiverAccountNo { get; set; }
        public string ReceiverIban { get; set; }
        public string ReceiverBankCode { get; set; }
        public string ReceiverBranchCode { get; set; }
        public string ErpBankCode { get; set; }
        public string ErpCustomerCode { get; set; }
        public bool CustomerCodeManual { get; set; }
        public bool BankCodeManual { get; set; }
        public string PlasiyerCode { get; set; }
        public string ProjectCode { get; set; }
        public string MuhRefCode { get; set; }
        public string AccountingCode { get; set; }
        public string ErpCreditCardNo { get; set; }
        public string DekontSeriNo { get; set; }
        public string ErpCheckBillNo { get; set; }
        public string Status { get; set; }
        public string TransactionResult { get; set; }
        public string GeneralExplanation { get; set; }

        /// <summary>
        /// "A" for the bank's credit rows, "B" for the others.
        /// </summary>
        public string DebitOrCredit => Type == "Credit" || Type == "Alacak" || Type == "A" ? "A" : "B";

        /// <summary>
        /// Formats with the current culture's two-decimal N2 pattern and adds the letter. A credit
        /// row of 1234.5 shows "1,234.50 (A)" under en-US and "1.234,50 (A)" under tr-TR. A null or
        /// unknown Type gives "(B)".
        /// </summary>
        public string StringAmount => Amount.ToString("N2") + " (" + DebitOrCredit + ")";

        /// <summary>
        /// A VoucherType number with no TransactionVoucherType member gives an empty string instead
        /// of being cast. A defined number gives whatever EnumHelper.GetDescription returns for
        /// that member.
        /// </summary>
        public string FicheType => Enum.IsDefined(typeof(TransactionVoucherType), VoucherType) ? EnumHelper.GetDescription((TransactionVoucherType)VoucherType) : string.Empty;
    }
}
