/*
 * Shows one bank account's statement lines in a grid and works out which ERP slip (fiche) type
 * each line maps to and which ERP codes go with it. It then turns the selected, registerable lines
 * into ERP slips. AccountSummary_Load and the Aktar button both load through BindDataToTableAsync,
 * which builds NetsisAccountSummaryData rows and gives each a status text. Lookup buttons, cell
 * edits and the slip-type change menu rewrite row fields through gridView, and each write to a
 * code column recomputes the status in GridView_CellValueChanged. SaveButton_Click checks each
 * registerable row with BeforeSave, calls the ProcessHelper slip builders and marks successes as
 * Registered.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NetOpenX50;
using eLogoBanking.Common.Models.Enums;
using eLogoBanking.Common.Utility;
using eLogoBanking.Common.Models;
using fenmeLia.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using System.Threading.Tasks;
using System.Windows.Forms;
using fenmeLia.LogoApp;
using fenmeLia.LogoApp.Models;
using fenmeLia.Process;

namespace fenmeLia
{
    public partial class AccountSummary : NAF.Plugin.UI.LogoBaseForm
    {
        /// <summary>
        /// The request is kept and reused: GetDataButton_Click overwrites its StartDate and EndDate
        /// and sends it again. BindDataToTableAsync copies its Iban into every row as DebtorIban.
        /// </summary>
        private BankAccountTransactionRequest _bankAccountTransactionRequest;
        /// <summary>
        /// Holds the latest statement response. GetDataButton_Click replaces it on every fetch,
        /// including a null result, which is reported and not bound.
        /// </summary>
        private BankAccountTransactionResponse _bankAccountTransactionResponse;
        /// <summary>
        /// The form's own account: its IBAN, account number and currency find _netHesCode, and its
        /// bank name and IBAN fill the two header labels on load.
        /// </summary>
        private AccountInformation _accountInfo;

        /// <summary>
        /// ERP bank code matched to the form's own account in InitializeScreen and passed to every
        /// slip builder, the slip viewer and the bank code lookup. While it is empty,
        /// SaveButton_Click refuses to save.
        /// </summary>
        private string _netHesCode = string.Empty;
        /// <summary>
        /// Filled in AccountSummary_Load before the first bind. Its SlipSettings give, per voucher
        /// type, default plasiyer, project, accounting reference, accounting, receipt serial and
        /// credit card values. Binding and slip-type changes skip the defaults when it or its
        /// SlipSettings is null.
        /// </summary>
        FirmSettingsResponse firmSettingsResponse;
        // The designed page header, whose dtStart and dtEnd placeholders each export fills in.
        private readonly string _rtfPageHeader;

        // One italic font for every registered cell, disposed with the form.
        private Font _registeredRowFont;

        //Is Header Clicked
        static bool IsHeaderClicked = false;
        /// <summary>
        /// Used with IsHeaderClicked in GridView_SelectionChanged to alternate between keeping and
        /// clearing a selection made through a header click. It is static, so every instance of the
        /// form shares it.
        /// </summary>
        static int count = 0;
        /// <summary>
        /// Builds the form from the caller's request, the already fetched response and the account
        /// details. Nothing is bound here: the grid is filled in AccountSummary_Load, after the
        /// firm settings arrive.
        /// </summary>
        public AccountSummary(BankAccountTransactionRequest bankAccountTransactionRequest, BankAccountTransactionResponse bankAccountTransactionResponse, AccountInformation accountInfo)
        {
            FormCaption = "Hesap Özeti";
            InitializeComponent();
            // Read only after InitializeComponent has set the designed header, so the stored copy
            // still holds the dtStart and dtEnd placeholder words before any export rewrites the
            // view's header.
            _rtfPageHeader = gridView.OptionsPrint.RtfPageHeader;
            _bankAccountTransactionRequest = bankAccountTransactionRequest;
            _bankAccountTransactionResponse = bankAccountTransactionResponse;
            _accountInfo = accountInfo;

            // Must run after _accountInfo is assigned, because it reads the account's IBAN, number
            // and currency.
            InitializeScreen();
        }

        /// <summary>
        /// Sets which optional code columns show and resolves the own account's ERP bank code once
        /// per form.
        /// </summary>
        private void InitializeScreen()
        {
            // Visibility is more than display here: BeforeSave requires a project, reference or
            // plasiyer code only while the matching column is visible, and only for types other
            // than cheque and bill.
            colProjectCode.Visible = ProcessHelper.IsOpenProjectApp();
            colMuhRefCode.Visible = ProcessHelper.IsOpenMuhRefApp();
            colPlasiyerCode.Visible = ProcessHelper.IsOpenPlasiyerApp();
            // An empty result is kept as is and only blocks saving later; loading and display
            // still work without it.
            _netHesCode = ProcessHelper.GetMatchedBankCodeByIbanOrAccountNo(_accountInfo.Iban, _accountInfo.AccountNo, _accountInfo.Currency);
        }

        /// <summary>
        /// Turns every statement line into a grid row. For each line it finds any existing ERP
        /// slip, settles the voucher type, starts from the firm's slip defaults and then overwrites
        /// codes from the saved slip (registered lines) or from IBAN and cheque matching
        /// (unregistered lines). It finishes with a status text per row, binds the list and
        /// preselects the registerable rows. Each line's lookups are awaited one after another, so
        /// the time grows with the number of lines.
        /// </summary>
        private async Task BindDataToTableAsync(BankAccountTransactionResponse bankAccountTransactionResponse)
        {
            var dataList = new List<NetsisAccountSummaryData>();
            foreach (var item in bankAccountTransactionResponse?.Data)
            {
                // A non-empty fiche number means this line already became an ERP slip. That
                // decides the voucher type source, which branch fills the codes, and the
                // Registered status below.
                string erpFicheNo = await ProcessHelper.GetFicheNoByUniqueIdAsync(item.Id, item.TransactionVoucherType, item.Type);
                // For a registered line, a voucher type stored at save time (written when the user
                // changed the type) wins over the bank's own type. Example: the bank says Havale,
                // the user saved it as a bank dekont, so the stored dekont type is used. With no
                // stored value, or no fiche at all, the transaction's own TransactionVoucherType
                // is used.
                int voucherType = !string.IsNullOrWhiteSpace(erpFicheNo) ? (await ProcessHelper.VoucherTypeTable.GetVoucherTypeAsync(item.Id)) ?? (int)item.TransactionVoucherType : (int)item.TransactionVoucherType;
                string description = await ProcessHelper.GetDescriptionByUniqueIdAsync(item.Id, item.TransactionVoucherType, item.Type);

                string erpBankCode = string.Empty;
                string erpCustomerCode = string.Empty;
                string plasiyerKod = string.Empty;
                string muhRefKod = string.Empty;
                string projeKod = string.Empty;
                string muhasebeKod = string.Empty;
                string dekontSeriNo = string.Empty;
                string erpCheckBillNo = string.Empty;
                string creditCardNo = string.Empty;

                // Defaults are taken for the final voucher type, not the bank's. The registered
                // and unregistered branches below may overwrite any of them; receipt serial and
                // credit card number (except for a saved credit card dekont) keep the default.
                if (firmSettingsResponse != null && firmSettingsResponse.SlipSettings != null)
                {
                    var slipSetting = firmSettingsResponse.SlipSettings.Where(f => f.TransactionVoucherType == voucherType).FirstOrDefault();
                    if (slipSetting != null)
                    {
                        plasiyerKod = slipSetting.PlasiyerCode;
                        muhRefKod = slipSetting.AccountingReferenceCode;
                        projeKod = slipSetting.ProjectCode;
                        dekontSeriNo = slipSetting.ReceiptSerialNo;
                        muhasebeKod = slipSetting.AccountingCode;
                        creditCardNo = slipSetting.CreditCardNo;
                    }
                }

                // Registered lines read their codes back from the saved ERP records, so the grid
                // shows what was actually posted rather than a fresh match.
                if (!string.IsNullOrWhiteSpace(erpFicheNo))
                {
                    // Havale/EFT Virman
                    if (voucherType == (int)TransactionVoucherType.HavaleEftVirman ||
                        voucherType == (int)TransactionVoucherType.Havale)
                    {
                        var bankTransaction = ProcessHelper.GetBankaLogTra(erpFicheNo);
                        // Transaction kinds 1 and 2 put the counterpart code into the bank column
                        // and kind 0 into the customer column. Any other kind leaves both empty,
                        // while the plasiyer, reference and project codes are still taken from the
                        // record.
                        if (bankTransaction.IslemTipi == 1 || bankTransaction.IslemTipi == 2)
                        {
                            erpBankCode = bankTransaction.KarsiHesKod;
                        }

                        if (bankTransaction.IslemTipi == 0)
                        {
                            erpCustomerCode = bankTransaction.KarsiHesKod;
                        }

                        plasiyerKod = bankTransaction.PlasiyerKodu;
                        muhRefKod = bankTransaction.MuhRefKod;
                        projeKod = bankTransaction.ProjeKodu;
                    }

                    // Banka Borç/Alacak Dekont Fişi ve Kredi Kartı Borç/Alacak Dekont Fişi
                    if (voucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu ||
                        voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
                    {
                        // Dekont lines are told apart by CM: the first line marked "B" gives the
                        // bank code and the first marked "M" gives the accounting code. Project,
                        // plasiyer and reference come from the first line whatever its mark, and
                        // each is null when there are no lines.
                        var bankTransactions = ProcessHelper.GetDekoTra(erpFicheNo);
                        erpBankCode = bankTransactions.FirstOrDefault(w => w.CM == "B")?.Kod;
                        muhasebeKod = bankTransactions.FirstOrDefault(w => w.CM == "M")?.Kod;
                        projeKod = bankTransactions.FirstOrDefault()?.ProjeKodu;
                        plasiyerKod = bankTransactions.FirstOrDefault()?.PlasiyerKodu;
                        muhRefKod = bankTransactions.FirstOrDefault()?.MuhRefKodu;

                        // For a saved credit card dekont the card number is read back from the
                        // first line's ACIKLAMA2, replacing the slip-setting default.
                        if (voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
                            creditCardNo = bankTransactions.FirstOrDefault()?.ACIKLAMA2;
                    }

                    // Senet/Çek Fişi
                    if (voucherType == (int)TransactionVoucherType.CekFisi ||
                        voucherType == (int)TransactionVoucherType.SenetFisi)
                    {
                        // Maps the slip type and direction to 1 (cheque, credit), 2 (cheque,
                        // debit), 3 (note, credit) or 4 (note, debit). "Credit", "Alacak" and "A"
                        // count as credit, as in SetCheckBillColumns.
                        int voucherTypeDetail = 1;
                        if (voucherType == (int)TransactionVoucherType.CekFisi)
                            voucherTypeDetail = (item.Type == "Credit" || item.Type == "Alacak" || item.Type == "A") ? 1 : 2;
                        if (voucherType == (int)TransactionVoucherType.SenetFisi)
                            voucherTypeDetail = (item.Type == "Credit" || item.Type == "Alacak" || item.Type == "A") ? 3 : 4;

                        // Each stored cheque or bill row contributes one entry. Bill numbers are
                        // joined with ";" without removing repeats, while the other codes are
                        // de-duplicated first. Example: bills 11 and 12, both with plasiyer P1,
                        // give ErpCheckBillNo "11;12" and PlasiyerCode "P1".
                        var checkBillModels = ProcessHelper.GetCheckBillDekontFromTable(erpFicheNo, voucherTypeDetail);
                        erpCheckBillNo = string.Join(";", checkBillModels.Select(s => s.CheckBillNo).ToList());
                        // Details 1 and 3 (credit side) take the bank from VirmanHesapKodu and the
                        // customer from BorcCariKodu. Details 2 and 4 take BankaKodu and
                        // ScVerilenK, so which column fills depends on the direction.
                        erpBankCode = (voucherTypeDetail == 1 || voucherTypeDetail == 3) ? string.Join(";", checkBillModels.Select(s => s.VirmanHesapKodu).Distinct().ToList()) : string.Join(";", checkBillModels.Select(s => s.BankaKodu).Distinct().ToList());
                        erpCustomerCode = (voucherTypeDetail == 1 || voucherTypeDetail == 3) ? string.Join(";", checkBillModels.Select(s => s.BorcCariKodu).Distinct().ToList()) : string.Join(";", checkBillModels.Select(s => s.ScVerilenK).Distinct().ToList());
                        plasiyerKod = string.Join(";", checkBillModels.Select(s => s.PlasiyerCode).Distinct().ToList());
                        projeKod = string.Join(";", checkBillModels.Select(s => s.ProjectCode).Distinct().ToList());
                        muhRefKod = string.Join(";", checkBillModels.Select(s => s.MuhRefCode).Distinct().ToList());
                    }
                }
                else
                {
                    // Unregistered transfer lines look up the counterpart bank by the opposite
                    // IBAN or account number and currency. For Virman this bank code alone makes
                    // the row registerable.
                    if (voucherType == (int)TransactionVoucherType.Havale ||
                       voucherType == (int)TransactionVoucherType.HavaleEftVirman)
                    {
                        // Havale/EFT Türü ve Virman Fiş Türünde Banka Kodu ve Cari Kod Için Durum
                        erpBankCode = await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync(item.OppositeIban, item.OppositeAccountNumber, item.CurrencyCode);
                    }

                    // Only plain Havale lines also try a customer match, so a Havale row can
                    // become registerable through either a customer or a bank code.
                    if (voucherType == (int)TransactionVoucherType.Havale)
                    {
                        // Cari Kod Seçimi
                        // Havale/EFT Fiş Türünde Malzeme ve cari kod seçimlerine karar vereilir.
                        // Virman Fiş türünde banka kodu seçilmesi sonrası karar verilir.
                        erpCustomerCode = await ProcessHelper.GetMatchedCustomerCodeByIbanOrAccountNoAsync(item.OppositeIban, item.OppositeAccountNumber);
                    }

                    // Hesap Ekstresi Satırında Çek/Senet seçiliyken ve seri numarası (kaynak sıra no) girilmiş olmalı
                    if (!string.IsNullOrEmpty(item.ChequePnoteNumber) && (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi))
                    {
                        // The csMCEK start value is always replaced, because this block only runs
                        // for the two cheque/bill types. Credit lines ("Credit", "Alacak" or "A")
                        // pick the csC types, anything else the csO types.
                        var cekSenType = TCekSenType.csMCEK;
                        if (voucherType == (int)TransactionVoucherType.CekFisi)
                            cekSenType = (item.Type == "Credit" || item.Type == "Alacak" || item.Type == "A") ? TCekSenType.csCCEK : TCekSenType.csOCEK;
                        if (voucherType == (int)TransactionVoucherType.SenetFisi)
                            cekSenType = (item.Type == "Credit" || item.Type == "Alacak" || item.Type == "A") ? TCekSenType.csCSNT : TCekSenType.csOSNT;

                        // Only a non-empty match overwrites project, plasiyer and reference. A
                        // null or empty result leaves the slip-setting defaults in place.
                        var checkBillModels = ProcessHelper.GetCheckBills(cekSenType, item.ChequePnoteNumber);
                        if (checkBillModels != null && checkBillModels.Count > 0)
                        {
                            erpCheckBillNo = string.Join(";", checkBillModels.Select(s => s.CheckBillNo).ToList());
                            projeKod = string.Join(";", checkBillModels.Select(s => s.ProjectCode).Distinct().ToList());
                            plasiyerKod = string.Join(";", checkBillModels.Select(s => s.PlasiyerCode).Distinct().ToList());
                            muhRefKod = string.Join(";", checkBillModels.Select(s => s.MuhRefCode).Distinct().ToList());
                        }
                    }
                }

                // Currency "TRY" is shown as "TL"; other codes pass through. TransactionCode and
                // ProcessType both take the bank's transaction type. A row with a fiche number is
                // Registered outright; any other row gets its status from GetSummaryStatusText
                // using the codes gathered above.
                dataList.Add(new NetsisAccountSummaryData
                {
                    DebtorIban = _bankAccountTransactionRequest.Iban,
                    UniqueId = item.Id,
                    Date = item.Time,
                    Type = item.Type,
                    Description = item.Description,
                    TransactionCode = item.TransactionType,
                    ProcessType = item.TransactionType,
                    Currency = item.CurrencyCode == "TRY" ? "TL" : item.CurrencyCode,
                    Amount = item.Amount,
                    ErpFicheNo = erpFicheNo,
                    VoucherType = voucherType,
                    ReceiverBankBranchCode = ProcessHelper.GetReceiverBankBranchCode(item.OppositeBankCode, item.OppositeBranchCode),
                    ReceiverAccountIban = ProcessHelper.GetReceiverAccountIban(item.OppositeIban, item.OppositeAccountNumber),
                    ReceiverAccountNo = item.OppositeAccountNumber,
                    ReceiverIban = item.OppositeIban,
                    ReceiverBankCode = item.OppositeBankCode,
                    ReceiverBranchCode = item.OppositeBranchCode,
                    ErpBankCode = erpBankCode,
                    ErpCustomerCode = erpCustomerCode,
                    PlasiyerCode = plasiyerKod,
                    ProjectCode = projeKod,
                    ErpCreditCardNo = creditCardNo,
                    MuhRefCode = muhRefKod,
                    AccountingCode = muhasebeKod,
                    DekontSeriNo = dekontSeriNo,
                    ErpCheckBillNo = erpCheckBillNo,
                    Status = !string.IsNullOrEmpty(erpFicheNo) ? EnumHelper.GetDescription(DataStatus.Registered) : GetSummaryStatusText(voucherType, erpBankCode, erpCustomerCode, erpCheckBillNo, muhasebeKod,creditCardNo),
                    GeneralExplanation = description
                });
            }
            // The grid is bound to the list newest first. Selection runs afterwards because it
            // reads each bound row's Status.
            grdAccountSummary.DataSource = dataList.OrderByDescending(x => x.Date);
            SelectRegistrableData();
        }

        /// <summary>
        /// Decides Registerable versus NonRegisterable from the codes that matter for each voucher
        /// type. Virman needs a bank code; Havale needs a customer or a bank code; cheque and bill
        /// need a bill number; bank and credit card dekonts need an accounting code. Example:
        /// Havale with customer "" and bank "B01" gives Registerable. Any other voucher type falls
        /// to default and is always NonRegisterable. It never returns Registered, which is set only
        /// when a fiche number exists.
        /// </summary>
        public string GetSummaryStatusText(int voucherType,string erpBankCode,string erpCustomerCode, string erpCheckBillNo, string accountingCode, string creditcardNo)
        {
            bool hasRegisterable = false;

            var type = (TransactionVoucherType)voucherType;
            switch (type)
            {
                case TransactionVoucherType.HavaleEftVirman:
                    hasRegisterable = !string.IsNullOrEmpty(erpBankCode);
                    break;
                case TransactionVoucherType.Havale:
                    hasRegisterable = !string.IsNullOrEmpty(erpCustomerCode) || !string.IsNullOrEmpty(erpBankCode);
                    break;
                case TransactionVoucherType.CekFisi:
                case TransactionVoucherType.SenetFisi:
                    hasRegisterable = !string.IsNullOrEmpty(erpCheckBillNo);
                    break;
                case TransactionVoucherType.BankaBorcAlacakDekontu:
                case TransactionVoucherType.KrediKartiDekontu:
                    hasRegisterable = !string.IsNullOrEmpty(accountingCode);
                    break;
                default:
                    break;
            }

            return hasRegisterable ? EnumHelper.GetDescription(DataStatus.Registerable) : EnumHelper.GetDescription(DataStatus.NonRegisterable);
        }

        /// <summary>
        /// Converts the given unregistered rows to Havale. indexNumbers is parallel to
        /// accountSummaries and count walks both, so entry n of one must be the row handle of entry
        /// n of the other. Each row's codes are cleared and then re-matched from the receiver IBAN
        /// or account number.
        /// </summary>
        private async Task ChangeSlipTypeToRemittalOrEft(IEnumerable<NetsisAccountSummaryData> accountSummaries, List<int> indexNumbers)
        {
            int count = 0;
            foreach (var account in accountSummaries)
            {
                // The flag makes ChangeSlipType apply the new type's slip defaults, and makes
                // SaveButton_Click store the chosen type after a successful save.
                account.HasVoucherTypeChanged = true;
                account.VoucherType = (int)TransactionVoucherType.Havale;
                account.ErpBankCode = string.Empty;
                account.ErpCustomerCode = string.Empty;

                // Both matches are kept when found, since Havale accepts either a customer or a
                // bank counterpart.
                var erpCustomerCode = await ProcessHelper.GetMatchedCustomerCodeByIbanOrAccountNoAsync(account.ReceiverIban, account.ReceiverAccountNo);
                var erpBankCode = await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync(account.ReceiverIban, account.ReceiverAccountNo, account.Currency);

                if (string.IsNullOrEmpty(erpCustomerCode) && string.IsNullOrEmpty(erpBankCode))
                {
                    gridView.SetRowCellValue(indexNumbers[count], "Status", EnumHelper.GetDescription(DataStatus.NonRegisterable));
                }
                else
                {
                    account.ErpCustomerCode = erpCustomerCode;
                    account.ErpBankCode = erpBankCode;
                    gridView.SetRowCellValue(indexNumbers[count], "Status", EnumHelper.GetDescription(DataStatus.Registerable));
                }

                // SetRowCellValue on the code columns raises CellValueChanged, which recomputes
                // Status. The row object was already updated directly above, so that recompute
                // sees the new type and codes and agrees with the status just written.
                gridView.SetRowCellValue(indexNumbers[count], "VoucherType", account.VoucherType);
                gridView.SetRowCellValue(indexNumbers[count], "ErpBankCode", account.ErpBankCode);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCustomerCode", account.ErpCustomerCode);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCreditCardNo", string.Empty);
                gridView.RefreshRow(indexNumbers[count]);
                count++;
            }
        }

        /// <summary>
        /// Same walk as the Havale conversion, but Virman needs only a bank counterpart, so no
        /// customer match is tried and the customer code stays empty.
        /// </summary>
        private async Task ChangeSlipTypeToVirement(IEnumerable<NetsisAccountSummaryData> accountSummaries, List<int> indexNumbers)
        {
            int count = 0;
            foreach (var account in accountSummaries)
            {
                account.HasVoucherTypeChanged = true;
                account.VoucherType = (int)TransactionVoucherType.HavaleEftVirman;
                account.ErpCustomerCode = string.Empty;
                account.ErpBankCode = string.Empty;

                var erpBankCode = await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync(account.ReceiverIban, account.ReceiverAccountNo, account.Currency);

                if (string.IsNullOrEmpty(erpBankCode))
                {
                    gridView.SetRowCellValue(indexNumbers[count], "Status", EnumHelper.GetDescription(DataStatus.NonRegisterable));
                }
                else
                {
                    account.ErpBankCode = erpBankCode;
                    gridView.SetRowCellValue(indexNumbers[count], "Status", EnumHelper.GetDescription(DataStatus.Registerable));
                }

                gridView.SetRowCellValue(indexNumbers[count], "VoucherType", account.VoucherType);
                gridView.SetRowCellValue(indexNumbers[count], "ErpBankCode", account.ErpBankCode);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCustomerCode", account.ErpCustomerCode);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCreditCardNo", string.Empty);

                gridView.RefreshRow(indexNumbers[count]);
                count++;
            }
        }

        /// <summary>
        /// Converts rows to a bank dekont, which needs no counterpart match. Status is written as
        /// Registerable here, but ChangeSlipType then writes AccountingCode, and that write
        /// recomputes the status from the slip-setting accounting code. An empty default therefore
        /// turns the row back to NonRegisterable.
        /// </summary>
        private void ChangeSlipTypeToBank(IEnumerable<NetsisAccountSummaryData> accountSummaries, List<int> indexNumbers)
        {
            int count = 0;
            foreach (var account in accountSummaries)
            {
                account.HasVoucherTypeChanged = true;
                account.VoucherType = (int)TransactionVoucherType.BankaBorcAlacakDekontu;
                account.ErpBankCode = string.Empty;
                account.ErpCustomerCode = string.Empty;

                gridView.SetRowCellValue(indexNumbers[count], "ErpCustomerCode", account.ErpCustomerCode);
                gridView.SetRowCellValue(indexNumbers[count], "ErpBankCode", account.ErpBankCode);
                gridView.SetRowCellValue(indexNumbers[count], "VoucherType", account.VoucherType);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCreditCardNo", string.Empty);
                gridView.SetRowCellValue(indexNumbers[count], "Status", EnumHelper.GetDescription(DataStatus.Registerable));

                // Only the changed cells are repainted here instead of whole rows.
                gridView.RefreshRowCell(indexNumbers[count], gridView.Columns["FicheType"]);
                gridView.RefreshRowCell(indexNumbers[count], gridView.Columns["ErpBankCode"]);
                gridView.RefreshRowCell(indexNumbers[count], gridView.Columns["ErpCustomerCode"]);
                count++;
            }
        }

        /// <summary>
        /// Switches rows to cheque or bill and clears the counterpart and card codes. Bill numbers
        /// are cleared afterwards in ChangeSlipType, and these rows stay non-registerable until
        /// bills are chosen with the bill number button.
        /// </summary>
        private void ChangeSlipTypeToCheckBill(List<NetsisAccountSummaryData> accountSummaries, List<int> indexNumbers, TransactionVoucherType voucherType) //CekSenet 
        {
            int count = 0;
            foreach (var account in accountSummaries)
            {
                account.HasVoucherTypeChanged = true;
                account.VoucherType = (int)voucherType;
                gridView.SetRowCellValue(indexNumbers[count], "VoucherType", account.VoucherType);
                gridView.SetRowCellValue(indexNumbers[count], "ErpBankCode", string.Empty);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCustomerCode", string.Empty);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCreditCardNo", string.Empty);

                gridView.RefreshRow(indexNumbers[count]);

                count++;
            }
        }

        /// <summary>
        /// Switches rows to a credit card dekont, except rows whose DebitOrCredit is "A". Those
        /// keep their type, and count still advances so the index list stays aligned with the data
        /// list.
        /// </summary>
        private void ChangeSlipTypeToCreditCard(List<NetsisAccountSummaryData> accountSummaries, List<int> indexNumbers, TransactionVoucherType voucherType) //KrediKarti 
        {
            int count = 0;
            foreach (var account in accountSummaries)
            {
                if (account.DebitOrCredit == "A")
                {
                    count++;
                    continue;
                }

                account.HasVoucherTypeChanged = true;
                account.VoucherType = (int)voucherType;

                gridView.SetRowCellValue(indexNumbers[count], "VoucherType", account.VoucherType);
                gridView.SetRowCellValue(indexNumbers[count], "ErpBankCode", string.Empty);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCustomerCode", string.Empty);
                gridView.SetRowCellValue(indexNumbers[count], "ErpCreditCardNo", string.Empty);

                gridView.RefreshRow(indexNumbers[count]);

                count++;
            }
        }

        /// <summary>
        /// Shows the type dialog with the given type preselected and, on Yes, converts every
        /// selected row that has no fiche yet. It then resets each converted row's bill number and
        /// fills in the chosen type's slip defaults. The loading screen is shown only after the
        /// dialog returns Yes and is hidden once all rows are done.
        /// </summary>
        private async Task ChangeSlipType(TransactionVoucherType voucherType = TransactionVoucherType.Havale)
        {
            var changeSlipTypeVM = ChangeSlipTypeForm.Show(voucherType);
            if (changeSlipTypeVM.DialogResult == DialogResult.Yes)
            {
                ProcessHelper.LoadingScreen.ShowScreen();
                var accountSummaryData = new List<NetsisAccountSummaryData>();
                List<int> accountSumIndexNumbers = new List<int>();

                // Secilen tur degistirilebilir kayitlarin, degistirilebilir olanlarini ayir.
                foreach (int selectedIndex in gridView.GetSelectedRows())
                {
                    // Rows that already have an ERP slip are left out, so their type can never
                    // change from here. The kept rows and their handles are added in the same
                    // order, which the conversion methods depend on.
                    if (!string.IsNullOrEmpty(gridView.GetRowCellValue(selectedIndex, "ErpFicheNo").ToString()))
                        continue;

                    accountSummaryData.Add(gridView.GetRow(selectedIndex) as NetsisAccountSummaryData);
                    accountSumIndexNumbers.Add(selectedIndex);
                }

                // Only the six listed types change anything. Another dialog value converts no
                // rows, though rows flagged by an earlier conversion in this form still get the
                // second pass below.
                switch (changeSlipTypeVM.SlipType)
                {
                    case TransactionVoucherType.Havale:
                        await ChangeSlipTypeToRemittalOrEft(accountSummaryData, accountSumIndexNumbers);
                        break;

                    case TransactionVoucherType.HavaleEftVirman:
                        await ChangeSlipTypeToVirement(accountSummaryData, accountSumIndexNumbers);
                        break;

                    case TransactionVoucherType.BankaBorcAlacakDekontu:
                        ChangeSlipTypeToBank(accountSummaryData, accountSumIndexNumbers);
                        break;

                    case TransactionVoucherType.CekFisi:
                        ChangeSlipTypeToCheckBill(accountSummaryData, accountSumIndexNumbers, TransactionVoucherType.CekFisi);
                        break;

                    case TransactionVoucherType.SenetFisi:
                        ChangeSlipTypeToCheckBill(accountSummaryData, accountSumIndexNumbers, TransactionVoucherType.SenetFisi);
                        break;

                    case TransactionVoucherType.KrediKartiDekontu:
                        ChangeSlipTypeToCreditCard(accountSummaryData, accountSumIndexNumbers, TransactionVoucherType.KrediKartiDekontu);
                        break;
                }

                //Update grid View
                int count = 0;

                // Second pass over the same parallel lists. It touches only rows flagged as
                // changed, so rows skipped by the credit card conversion keep their codes unless
                // an earlier change already flagged them.
                foreach (NetsisAccountSummaryData account in accountSummaryData)
                {
                    if (account.HasVoucherTypeChanged)
                    {
                        string plasiyerCode = string.Empty;
                        string projectCode = string.Empty;
                        string muhRefCode = string.Empty;
                        string accountingCode = string.Empty;
                        string dekontSeriNo = string.Empty;
                        string creditCardNo = string.Empty;

                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "ErpCheckBillNo", string.Empty);
                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["ErpCheckBillNo"]);

                        if (firmSettingsResponse != null && firmSettingsResponse.SlipSettings != null)
                        {
                            // Defaults come from the type chosen in the dialog. When no setting
                            // exists for it, every code below is written as empty, which also
                            // clears codes set by the conversion step.
                            var slipSetting = firmSettingsResponse.SlipSettings.Where(f => f.TransactionVoucherType == (int)changeSlipTypeVM.SlipType).FirstOrDefault();
                            if (slipSetting != null)
                            {
                                plasiyerCode = slipSetting.PlasiyerCode;
                                projectCode = slipSetting.ProjectCode;
                                muhRefCode = slipSetting.AccountingReferenceCode;
                                accountingCode = slipSetting.AccountingCode;
                                dekontSeriNo = slipSetting.ReceiptSerialNo;
                                creditCardNo = slipSetting.CreditCardNo;
                            }
                        }

                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "PlasiyerCode", plasiyerCode);
                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "MuhRefCode", muhRefCode);
                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "ProjectCode", projectCode);
                        (gridView.GetRow(accountSumIndexNumbers[count]) as NetsisAccountSummaryData).DekontSeriNo = dekontSeriNo;
                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "AccountingCode", accountingCode);
                        gridView.SetRowCellValue(accountSumIndexNumbers[count], "ErpCreditCardNo", creditCardNo);

                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["PlasiyerCode"]);
                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["MuhRefCode"]);
                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["ProjectCode"]);
                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["AccountingCode"]);
                        gridView.RefreshRowCell(accountSumIndexNumbers[count], gridView.Columns["ErpCreditCardNo"]);
                    }
                    count++;
                }

                ProcessHelper.LoadingScreen.HideScreen("Seçilen kayıtların fiş türü başarıyla değiştirilmiştir.");
            }
        }

        /// <summary>
        /// Makes both dates mandatory through dxValidationProvider1. One rule instance is shared by
        /// the two editors. It is set on load, and the ordering rules between the dates come from
        /// dxValidationProvider2 in the form layout.
        /// </summary>
        private void SetInitialDateValidation()
        {
            var conditionValidationRule = new ConditionValidationRule()
            {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = "Başlangıç ve bitiş tarihi girişi zorunludur.",
                ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical
            };

            dxValidationProvider1.SetValidationRule(dtStart, conditionValidationRule);
            dxValidationProvider1.SetValidationRule(dtEnd, conditionValidationRule);
        }

        /// <summary>
        /// Rebuilt before each fetch from the current dates and placed on dtEnd through
        /// dxValidationProvider3. Example: 2021-01-01 to 2021-07-15 spans 195 days, over 180, so
        /// the rule gets the six-month error text. A span of 180 days or less gets the same rule
        /// with an empty text.
        /// </summary>
        private void SetDateRangeValidationRule()
        {
            TimeSpan range = dtEnd.DateTime - dtStart.DateTime;
            var dateRangeValidationRule = new DateRangeValidationRule();

            if (range.TotalDays > 180)
            {
                dateRangeValidationRule.ErrorText = "Başlangıç - bitiş tarih aralığı 6 aydan fazla seçilemez";
                dateRangeValidationRule.Value1 = dtStart.DateTime;
                dateRangeValidationRule.Value2 = dtEnd.DateTime;
                dxValidationProvider3.SetValidationRule(dtEnd, dateRangeValidationRule);
            }
            else
            {
                dateRangeValidationRule.ErrorText = "";
                dateRangeValidationRule.Value1 = dtStart.DateTime;
                dateRangeValidationRule.Value2 = dtEnd.DateTime;

                dxValidationProvider3.SetValidationRule(dtEnd, dateRangeValidationRule);
            }
        }

        /// <summary>
        /// Providers are checked in order and &amp;&amp; stops at the first failure. A blank date
        /// is reported before an ordering or range problem, and the later providers are not
        /// validated in that call.
        /// </summary>
        private bool ValidateDateRangeRule()
        {
            if (dxValidationProvider1.Validate() && dxValidationProvider2.Validate() && dxValidationProvider3.Validate()) { return true; }
            else return false;
        }

        private static string GetWhereCondition(int voucherType, string debitOrCredit)
        {
            switch ((TransactionVoucherType)voucherType)
            {
                case TransactionVoucherType.Havale:
                    return (debitOrCredit == "A") ? "AND TRCODE = 3" : "AND TRCODE = 4";
                case TransactionVoucherType.HavaleEftVirman:
                    return "AND TRCODE = 2";
                case TransactionVoucherType.BankaBorcAlacakDekontu:
                    return "AND TRCODE = 1";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Selects every row whose Status equals the Registerable description, so after loading the
        /// save button applies to those rows by default. Loop indexes are used as row handles,
        /// which for data rows run from 0 to DataRowCount − 1.
        /// </summary>
        private void SelectRegistrableData()
        {
            for (int i = 0; i < gridView.DataRowCount; i++)
            {
                if (gridView.GetRowCellValue(i, "Status")?.ToString() == EnumHelper.GetDescription(DataStatus.Registerable))
                {
                    gridView.SelectRow(i);
                }
            }
        }

        /// <summary>
        /// The save button is enabled when at least one selected row is Registerable. Selected rows
        /// with other statuses alone keep it disabled.
        /// </summary>
        private void EnableSaveButton()
        {
            bool enableButton = false;

            foreach (int selectedIndex in gridView.GetSelectedRows())
            {
                if (gridView.GetRowCellValue(selectedIndex, "Status").ToString() == EnumHelper.GetDescription(DataStatus.Registerable))
                {
                    enableButton = true;
                    break;
                }
            }

            saveButton.Enabled = enableButton;
        }

        /// <summary>
        /// Changing the slip type needs at least one selected row; rows with fiches are filtered
        /// out later in ChangeSlipType.
        /// </summary>
        private void EnableButtonIfSomethingSelected()
        {
            bool isEnable = false;
            if (gridView.SelectedRowsCount > 0)
                isEnable = true;

            changeSlipTypeButton.Enabled = isEnable;
        }

        /// <summary>
        /// Whenever a column that affects registrability changes, by the user or by SetRowCellValue
        /// elsewhere in this form, the row's Status is recomputed from its current cells and the
        /// save button is re-evaluated. Writing Status itself does not loop back here, because
        /// Status is not one of the watched columns.
        /// </summary>
        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Focused edilen satir degistiginde hic bir sey yapmadan focus ile bulunulan satirin degerleri event tetikleniyor.
            // Ama new row satiri global degisken tarafindan kaydedilmis oluyor. Bu da datasourcedan bize gelen deger ile yanlis ileri surebilir.
            if (e.RowHandle < 0)
                return;

            if (e.Column.FieldName == "ErpBankCode" || e.Column.FieldName == "ErpCustomerCode" || e.Column.FieldName == "ErpCheckBillNo" || e.Column.FieldName == "AccountingCode" || e.Column.FieldName == "ErpCreditCardNo")
            {
                int voucherType = Convert.ToInt32(gridView.GetRowCellValue(e.RowHandle, "VoucherType"));
                string erpBankCode = gridView.GetRowCellValue(e.RowHandle, "ErpBankCode")?.ToString();
                string erpCustomerCode = gridView.GetRowCellValue(e.RowHandle, "ErpCustomerCode")?.ToString();
                string erpCheckBillNo = gridView.GetRowCellValue(e.RowHandle, "ErpCheckBillNo")?.ToString();
                string accountingCode = gridView.GetRowCellValue(e.RowHandle, "AccountingCode")?.ToString();
                string creditcardNo = gridView.GetRowCellValue(e.RowHandle, "ErpCreditCardNo")?.ToString();

                gridView.SetRowCellValue(e.RowHandle, "Status", GetSummaryStatusText(voucherType, erpBankCode, erpCustomerCode, erpCheckBillNo, accountingCode , creditcardNo));
                EnableSaveButton();
            }
        }

        /// <summary>
        /// A click while the view is not in its default state (for example on a header) is
        /// recorded, so the next selection change can react to it.
        /// </summary>
        private void GridView_Click(object sender, EventArgs e)
        {
            if (!gridView.IsDefaultState)
                IsHeaderClicked = true;
            else
                IsHeaderClicked = false;
        }

        /// <summary>
        /// Validates the dates, fetches the statement for the chosen range and rebinds the grid.
        /// The loading screen is hidden on both the null-response path and the success path.
        /// </summary>
        private async void GetDataButton_Click(object sender, EventArgs e)
        {
            SetDateRangeValidationRule();
            if (!ValidateDateRangeRule())
                return;

            ProcessHelper.LoadingScreen.ShowScreen();

            // The bank request takes dates as year-month-day text; the time of day from the
            // editors is dropped.
            _bankAccountTransactionRequest.StartDate = dtStart.DateTime.ToString("yyyy-MM-dd");
            _bankAccountTransactionRequest.EndDate = dtEnd.DateTime.ToString("yyyy-MM-dd");
            _bankAccountTransactionResponse = await ProcessHelper.GetBankAccountTransactionsAsync(_bankAccountTransactionRequest);

            if (_bankAccountTransactionResponse == null)
            {
                ProcessHelper.LoadingScreen.HideScreen();
                InfoMessage.Show("İşleminizi gerçekleştiremiyoruz. Lütfen daha sonra tekrar deneyiniz. ");
                return;
            }

            await BindDataToTableAsync(_bankAccountTransactionResponse);
            ProcessHelper.LoadingScreen.HideScreen();
        }

        /// <summary>
        /// Creates ERP slips for the selected Registerable rows, one row at a time. Each row's
        /// result goes into its TransactionResult cell, and success also writes its fiche number
        /// and Registered status. If BeforeSave rejects a row, the handler returns at once: rows
        /// handled earlier keep their slips and no final message is shown.
        /// </summary>
        private async void SaveButton_Click(object sender, EventArgs e)
        {
            if (gridView.SelectedRowsCount == 0)
                return;

            // Confirmation comes before the bank code check, so a missing code is reported only
            // after the user agrees.
            DialogResult dialogResult = InfoMessage.Show("Sadece Kaydedilebilir durumdaki kayıtlar için işlem yapılacaktır. Onaylıyor musunuz?", MessageBoxButtons.YesNo);
            if (dialogResult != DialogResult.Yes)
                return;

            // All slip builders need the own account's ERP bank code, so nothing is attempted
            // without it.
            if (string.IsNullOrEmpty(_netHesCode))
            {
                InfoMessage.Show("Banka Hesap Kodu bulunamadı. Banka Hesap Kayıtlarında " + _accountInfo.Iban + " iban nolu hesabı kontrol ediniz.");
                return;
            }

            string retValHavaleEftVirman = string.Empty;
            string retValBankaBorcAlacak = string.Empty;
            string retValCekSenet = string.Empty;
            string retValCreditCard = string.Empty;
            bool anyRowFailed = false;

            foreach (int selectedIndex in gridView.GetSelectedRows())
            {
                NetsisAccountSummaryData accountSummaryItem = (NetsisAccountSummaryData)gridView.GetRow(selectedIndex);

                // Other statuses (NonRegisterable, Registered) are passed over silently, even when
                // selected.
                if (accountSummaryItem.Status == EnumHelper.GetDescription(DataStatus.Registerable))
                {
                    //Belgeler kaydedilmeden once gecerlilik kontrolu yapilacak.
                    if (!BeforeSave(accountSummaryItem))
                        return;

                    // Each row starts from empty results, so an earlier row's error neither holds
                    // back this row's success handling nor stands in for its result.
                    anyRowFailed |= !string.IsNullOrEmpty(retValHavaleEftVirman + retValBankaBorcAlacak + retValCekSenet + retValCreditCard);
                    retValHavaleEftVirman = retValBankaBorcAlacak = retValCekSenet = retValCreditCard = string.Empty;

                    // Transfer rows whose counterpart was picked by hand first push the
                    // statement's bank details into that ERP customer or bank card, then build the
                    // transfer slip. An exception from any of the three calls becomes the row's
                    // error text.
                    if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.Havale || accountSummaryItem.VoucherType == (int)TransactionVoucherType.HavaleEftVirman)
                    {
                        try
                        {
                            if (accountSummaryItem.CustomerCodeManual) ProcessHelper.UpdateCustomerCard(accountSummaryItem);
                            if (accountSummaryItem.BankCodeManual) ProcessHelper.UpdateBankCard(accountSummaryItem);
                            retValHavaleEftVirman = ProcessHelper.HavaleEftVirmanFisiOlustur(accountSummaryItem, _netHesCode, retValHavaleEftVirman);
                        }
                        catch (Exception ex)
                        {
                            retValHavaleEftVirman = ex.Message;
                        }
                    }

                    if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu || accountSummaryItem.VoucherType == (int)TransactionVoucherType.KrediKartiDekontu)
                    {
                        // Banka borç alacak, kredi kartı dekont

                        //Banka Borc/Alacak Dekont fisi
                        try
                        {
                            string krediKartAck = "";
                            // For credit card dekonts a description is built as card number,
                            // space, card text, cut to its first 50 characters. Example: "1234"
                            // plus a 60-character text gives 65 characters, of which 50 are kept.
                            if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.KrediKartiDekontu)
                            {
                                krediKartAck = ProcessHelper.getCreditCardAck(accountSummaryItem.ErpCreditCardNo);
                                krediKartAck = accountSummaryItem.ErpCreditCardNo + " " + krediKartAck;
                                if (krediKartAck.Length > 50)
                                {
                                    krediKartAck = krediKartAck.Substring(0, 50);
                                }
                            }
                            retValBankaBorcAlacak = ProcessHelper.BankaBorcAlacakFisiOlustur(accountSummaryItem, _netHesCode, retValBankaBorcAlacak, krediKartAck);
                        }
                        catch (Exception ex)
                        {
                            retValBankaBorcAlacak = ex.Message;
                        }
                    }

                    if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi || accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi)
                    {
                        // Çek/Senet Giriş/Çıkış Fişi
                        try
                        {
                            retValCekSenet = ProcessHelper.CekSenetFisiOlustur(accountSummaryItem, _netHesCode, retValCekSenet);
                        }
                        catch (Exception ex)
                        {
                            retValCekSenet = ex.Message;
                        }
                    }

                    // An empty result text from the builders means success. Only then is the type
                    // saved and the fiche number re-read.
                    if (string.IsNullOrEmpty(retValBankaBorcAlacak)
                        && string.IsNullOrEmpty(retValHavaleEftVirman)
                        && string.IsNullOrEmpty(retValCekSenet)
                        && string.IsNullOrEmpty(retValCreditCard))
                    {
                        if (accountSummaryItem.HasVoucherTypeChanged)
                            await ProcessHelper.VoucherTypeTable.InsertTableAsync(accountSummaryItem.UniqueId, accountSummaryItem.VoucherType);

                        // The fiche number is looked up again by unique id instead of being taken
                        // from a builder, so the grid shows what the ERP actually holds.
                        accountSummaryItem.ErpFicheNo = await ProcessHelper.GetFicheNoByUniqueIdAsync(accountSummaryItem.UniqueId, (TransactionVoucherType)accountSummaryItem.VoucherType, accountSummaryItem.DebitOrCredit);

                        // Cheque and bill rows have their code columns refreshed from the stored
                        // bill records, as BindDataToTableAsync does for registered lines.
                        if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi || accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi)
                        {
                            SetCheckBillColumns(accountSummaryItem.ErpFicheNo, selectedIndex, accountSummaryItem.DebitOrCredit, accountSummaryItem.VoucherType);
                        }

                        gridView.SetRowCellValue(selectedIndex, "ErpFicheNo", accountSummaryItem.ErpFicheNo);
                        gridView.SetRowCellValue(selectedIndex, "TransactionResult", "Aktarım Yapıldı");
                        gridView.SetRowCellValue(selectedIndex, "Status", EnumHelper.GetDescription(DataStatus.Registered));
                        // An empty user explanation is replaced by the bank description, so the
                        // grid matches the text the slip was given.
                        if (string.IsNullOrEmpty(accountSummaryItem.GeneralExplanation))
                        {
                            accountSummaryItem.GeneralExplanation = accountSummaryItem.Description;
                            gridView.SetRowCellValue(selectedIndex, "GeneralExplanation", accountSummaryItem.GeneralExplanation);
                        }
                    }
                    else if (!string.IsNullOrEmpty(retValHavaleEftVirman))
                    {
                        gridView.SetRowCellValue(selectedIndex, "TransactionResult", retValHavaleEftVirman);
                    }
                    else if (!string.IsNullOrEmpty(retValBankaBorcAlacak))
                    {
                        gridView.SetRowCellValue(selectedIndex, "TransactionResult", retValBankaBorcAlacak);
                    }
                    else if (!string.IsNullOrEmpty(retValCekSenet))
                    {
                        gridView.SetRowCellValue(selectedIndex, "TransactionResult", retValCekSenet);
                    }
                }
            }

            // The final message tells of a failure when any processed row failed.
            if (!anyRowFailed && string.IsNullOrEmpty(retValBankaBorcAlacak) && string.IsNullOrEmpty(retValHavaleEftVirman) && string.IsNullOrEmpty(retValCekSenet) && string.IsNullOrEmpty(retValCreditCard))
            {
                InfoMessage.Show("Hesap ekstresi kayıtlarına ait fiş oluşturma süreci tamamlandı. Oluşturulan fişlere Hesap Ekstresi ekranındaki F9 seçeneğinden ulaşabilirsiniz. ");
            }
            else
            {
                InfoMessage.Show("Hesap ekstresi kayıtlarına ait fiş oluşturulamadı. Lütfen daha sonra tekrar deneyiniz.");
            }
        }

        /// <summary>
        /// Checks a Registerable row before its slip is built and shows the first problem found;
        /// false stops the whole save run. Non-cheque/bill rows first need the codes of each
        /// visible optional column. Then one else-if chain checks the type's counterpart, serial
        /// and bill number needs, so only the first failing check of that chain is reported.
        /// </summary>
        private bool BeforeSave(NetsisAccountSummaryData accountSummaryItem)
        {
            if (accountSummaryItem.VoucherType != (int)TransactionVoucherType.CekFisi && accountSummaryItem.VoucherType != (int)TransactionVoucherType.SenetFisi)
            {
                if (colProjectCode.Visible && string.IsNullOrEmpty(accountSummaryItem.ProjectCode))
                {
                    InfoMessage.Show("Proje uygulaması açık olduğundan, her kayıt için proje kodu seçimi zorunludur!", MessageBoxButtons.OK);
                    return false;
                }

                if (colMuhRefCode.Visible && string.IsNullOrEmpty(accountSummaryItem.MuhRefCode))
                {
                    InfoMessage.Show("Muhasebe uygulaması açık olduğundan, her kayıt için muhasebe referans kodu seçimi zorunludur!", MessageBoxButtons.OK);
                    return false;
                }

                if (colPlasiyerCode.Visible && string.IsNullOrEmpty(accountSummaryItem.PlasiyerCode))
                {
                    InfoMessage.Show("Plasiyer uygulaması açık olduğundan, her kayıt için plasiyer kodu seçimi zorunludur!", MessageBoxButtons.OK);
                    return false;
                }
            }

            // Order matters: a bank dekont with an accounting code but no receipt serial fails at
            // the serial check. A credit card dekont reaches its own checks only when its serial
            // is present, since the serial check comes first.
            if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.Havale && (string.IsNullOrEmpty(accountSummaryItem.ErpCustomerCode) && string.IsNullOrEmpty(accountSummaryItem.ErpBankCode)))
            {
                InfoMessage.Show("ERP Cari Hesap bilgisi veya ERP Banka Kodu bilgisi zorunludur.");
                return false;
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.HavaleEftVirman && string.IsNullOrEmpty(accountSummaryItem.ErpBankCode))
            {
                InfoMessage.Show("ERP Banka Kodu bilgisi zorunludur.");
                return false;
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu && string.IsNullOrEmpty(accountSummaryItem.AccountingCode))
            {
                InfoMessage.Show("ERP Muhasebe Kodu bilgisi zorunludur.");
                return false;
            }
            else if ((accountSummaryItem.VoucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu
                       || accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi
                       || accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi
                       || accountSummaryItem.VoucherType == (int)TransactionVoucherType.KrediKartiDekontu) && string.IsNullOrEmpty(accountSummaryItem.DekontSeriNo))
            {
                InfoMessage.Show("Dekont Seri No bilgisi zorunludur. Lütfen Online Hesap Özeti Uygulaması -> Ayarlar -> Fiş Ayarları ekranından doldurunuz.");
                return false;
            }
            else if ((accountSummaryItem.VoucherType == (int)TransactionVoucherType.CekFisi || accountSummaryItem.VoucherType == (int)TransactionVoucherType.SenetFisi) && string.IsNullOrEmpty(accountSummaryItem.ErpCheckBillNo))
            {
                InfoMessage.Show("ERP Çek/Senet No bilgisi zorunludur.");
                return false;
            }
            else if (accountSummaryItem.VoucherType == (int)TransactionVoucherType.KrediKartiDekontu)
            {
                // For credit card dekonts the required codes follow the firm's slip setting rather
                // than column visibility. Each code set in the setting must also be set on the
                // row.
                var slipSetting = firmSettingsResponse.SlipSettings.Where(f => f.TransactionVoucherType == (int)TransactionVoucherType.KrediKartiDekontu).FirstOrDefault();
                if (!string.IsNullOrEmpty(slipSetting.AccountingReferenceCode) && string.IsNullOrEmpty(accountSummaryItem.MuhRefCode))
                {
                    InfoMessage.Show("Muhasebe uygulaması açık olduğundan, her kayıt için muhasebe referans kodu seçimi zorunludur!");
                    return false;
                }
                if (!string.IsNullOrEmpty(slipSetting.PlasiyerCode) && string.IsNullOrEmpty(accountSummaryItem.PlasiyerCode))
                {
                    InfoMessage.Show("Plasiyer uygulaması açık olduğundan, her kayıt için plasiyer kodu seçimi zorunludur!.");
                    return false;
                }
                if (!string.IsNullOrEmpty(slipSetting.ProjectCode) && string.IsNullOrEmpty(accountSummaryItem.ProjectCode))
                {
                    InfoMessage.Show("Proje uygulaması açık olduğundan, her kayıt için proje kodu seçimi zorunludur!");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes a saved cheque or bill row's code columns from the stored bill records. It
        /// uses the same detail mapping and ";" joining as BindDataToTableAsync, but takes the
        /// row's DebitOrCredit as the direction. Each SetRowCellValue goes through
        /// CellValueChanged, which recomputes the status, and SaveButton_Click then sets it to
        /// Registered.
        /// </summary>
        private void SetCheckBillColumns(string erpFicheNo, int selectedIndex, string debitOrCredit, int voucherType)
        {
            int voucherTypeDetail = 1;
            if (voucherType == (int)TransactionVoucherType.CekFisi)
                voucherTypeDetail = (debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A") ? 1 : 2;
            if (voucherType == (int)TransactionVoucherType.SenetFisi)
                voucherTypeDetail = (debitOrCredit == "Credit" || debitOrCredit == "Alacak" || debitOrCredit == "A") ? 3 : 4;

            var checkBillModels = ProcessHelper.GetCheckBillDekontFromTable(erpFicheNo, voucherTypeDetail);

            gridView.SetRowCellValue(selectedIndex, "ErpBankCode", (voucherTypeDetail == 1 || voucherTypeDetail == 3) ? string.Join(";", checkBillModels.Select(s => s.VirmanHesapKodu).Distinct().ToList()) : string.Join(";", checkBillModels.Select(s => s.BankaKodu).Distinct().ToList()));
            gridView.SetRowCellValue(selectedIndex, "ErpCustomerCode", (voucherTypeDetail == 1 || voucherTypeDetail == 3) ? string.Join(";", checkBillModels.Select(s => s.BorcCariKodu).Distinct().ToList()) : string.Join(";", checkBillModels.Select(s => s.ScVerilenK).Distinct().ToList()));
            gridView.SetRowCellValue(selectedIndex, "PlasiyerCode", string.Join(";", checkBillModels.Select(s => s.PlasiyerCode).Distinct().ToList()));
            gridView.SetRowCellValue(selectedIndex, "ProjectCode", string.Join(";", checkBillModels.Select(s => s.ProjectCode).Distinct().ToList()));
            gridView.SetRowCellValue(selectedIndex, "MuhRefCode", string.Join(";", checkBillModels.Select(s => s.MuhRefCode).Distinct().ToList()));
        }

        /// <summary>
        /// Opens the focused row's ERP slip; nothing happens when the row has no fiche number. It
        /// differs from fisDegistirToolStripMenuItem_Click only in passing false as the last
        /// argument.
        /// </summary>
        private void ficInceleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NetsisAccountSummaryData accountSummaryItem = ((NetsisAccountSummaryData)gridView.GetRow(gridView.FocusedRowHandle));

            if (!string.IsNullOrEmpty(accountSummaryItem.ErpFicheNo))
            {
                ProcessHelper.OpenErpSlip(accountSummaryItem, _netHesCode, false);
            }
        }

        /// <summary>
        /// Same as the slip viewer above, but passes true as the last argument of OpenErpSlip.
        /// </summary>
        private void fisDegistirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NetsisAccountSummaryData accountSummaryItem = ((NetsisAccountSummaryData)gridView.GetRow(gridView.FocusedRowHandle));

            if (!string.IsNullOrEmpty(accountSummaryItem.ErpFicheNo))
            {
                ProcessHelper.OpenErpSlip(accountSummaryItem, _netHesCode, true);
            }
        }

        /// <summary>
        /// The button and each menu item share ChangeSlipType and differ only in the type
        /// preselected in the dialog. The button preselects Havale.
        /// </summary>
        private async void ChangeSlipTypeButton_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.Havale);
        }

        private async void VirementSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.HavaleEftVirman);
        }

        private async void CreditCardSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.KrediKartiDekontu);
        }

        private async void RemittalOrEftSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.Havale);
        }

        private async void BankSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.BankaBorcAlacakDekontu);
        }

        private async void CheckSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.CekFisi);
        }

        private async void BillSlipMenuItem_Click(object sender, EventArgs e)
        {
            await ChangeSlipType(TransactionVoucherType.SenetFisi);
        }

        /// <summary>
        /// Exports the grid to PDF with the selected dates written into the page header. The
        /// receiver IBAN, bank code, customer code, fiche type and status columns are left out.
        /// Export errors are only logged and no message reaches the user.
        /// </summary>
        private void SaveAsPdfButton_Click(object sender, EventArgs e)
        {
            var sfd = new SaveFileDialog
            {
                DefaultExt = "pdf",
                Filter = "Pdf files (*.pdf)|*.pdf"
            };

            DialogResult dr = sfd.ShowDialog();

            if (dr == DialogResult.OK && !string.IsNullOrWhiteSpace(sfd.FileName))
            {
                ProcessHelper.Log.Write("Exporting as pdf...", LogStatus.Info, nameof(SaveAsPdfButton_Click));
                gridView.OptionsSelection.ShowCheckBoxSelectorInPrintExport = DevExpress.Utils.DefaultBoolean.False;
                // Built from the stored designed header each time, not from the view's current
                // header, so placeholders are still there after earlier exports.
                gridView.OptionsPrint.RtfPageHeader = _rtfPageHeader.Replace("dtStart", dtStart.Text).Replace("dtEnd", dtEnd.Text);
                gridView.OptionsPrint.EnableAppearanceOddRow = true;
                // Printable is a lasting column setting, so each export sets these five columns
                // explicitly: this one hides them, the Excel export turns them back on.
                gridView.Columns["ReceiverAccountIban"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                gridView.Columns["ErpBankCode"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                gridView.Columns["ErpCustomerCode"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                gridView.Columns["FicheType"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                gridView.Columns["Status"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;

                try
                {
                    gridView.ExportToPdf(sfd.FileName);
                    ProcessHelper.Log.Write("Export as pdf has completed.", LogStatus.Success, nameof(SaveAsPdfButton_Click));
                }
                catch (Exception ex)
                {
                    ProcessHelper.Log.Write("Exception: " + ex.Message, LogStatus.Error, nameof(SaveAsPdfButton_Click));
                }
            }
        }

        /// <summary>
        /// Exports the grid to xlsx with the same header handling as the PDF export, but with all
        /// five columns that the PDF leaves out included. Errors are logged only.
        /// </summary>
        private void SaveAsExcel_Click(object sender, EventArgs e)
        {
            ProcessHelper.Log.Write("Method çağrıldı.", LogStatus.Info, nameof(SaveAsExcel_Click));

            var sfd = new SaveFileDialog
            {
                DefaultExt = "xlsx",
                Filter = "Xlsx files (*.xlsx)|*.xlsx"
            };

            DialogResult dr = sfd.ShowDialog();

            if (dr == DialogResult.OK && !string.IsNullOrWhiteSpace(sfd.FileName))
            {
                ProcessHelper.Log.Write("Exporting as excel...", LogStatus.Info, nameof(SaveAsExcel_Click));
                gridView.OptionsSelection.ShowCheckBoxSelectorInPrintExport = DevExpress.Utils.DefaultBoolean.False;
                gridView.OptionsPrint.RtfPageHeader = _rtfPageHeader.Replace("dtStart", dtStart.Text).Replace("dtEnd", dtEnd.Text);
                gridView.OptionsPrint.EnableAppearanceOddRow = true;
                gridView.Columns["ReceiverAccountIban"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                gridView.Columns["ErpBankCode"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                gridView.Columns["ErpCustomerCode"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                gridView.Columns["FicheType"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                gridView.Columns["Status"].OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;

                try
                {
                    gridView.ExportToXlsx(sfd.FileName);
                    ProcessHelper.Log.Write("Export as excel has completed.", LogStatus.Success, nameof(SaveAsExcel_Click));
                }
                catch (Exception ex)
                {
                    ProcessHelper.Log.Write("Exception: " + ex.Message, LogStatus.Error, nameof(SaveAsExcel_Click));
                }
            }
        }

        /// <summary>
        /// F9 opens the grid's context menu at the focused cell; the form gets the key first
        /// because KeyPreview is on. Nothing happens when no data row is focused or the cell is not
        /// on screen.
        /// </summary>
        private void AccountSummary_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9)
            {
                if (gridView.FocusedRowHandle < 0)
                    return;

                // Cell bounds come from the grid's view info. The bottom-right corner is shifted
                // by the form's Location to give the screen point where the menu opens.
                GridViewInfo viewInfo = (GridViewInfo)gridView.GetViewInfo();
                GridCellInfo cellInfo = viewInfo.GetGridCellInfo(gridView.FocusedRowHandle, gridView.FocusedColumn);

                if (cellInfo != null)
                {
                    var popupMenu = new Point(cellInfo.Bounds.Right, cellInfo.Bounds.Bottom);
                    popupMenu.Offset(Location);

                    grdAccountSummary.ContextMenuStrip.Show(popupMenu);
                }
            }
        }

        /// <summary>
        /// After a selection change caused through a header click, the first such change is kept
        /// and the next one clears the whole selection, with count alternating between 0 and 1.
        /// Either way the button states are refreshed from the resulting selection.
        /// </summary>
        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            //Shift tuşu ile bir aralığı seçtikten sonra boş bir satıra gidilip header'a  click yapıldığı zaman
            //tekli olarak showing editor işlemleri gerçekleşiyordu.
            if (IsHeaderClicked)
            {
                if (count == 0)
                {
                    count++;
                    IsHeaderClicked = false;
                }
                else
                {
                    count--;
                    IsHeaderClicked = false;
                    gridView.ClearSelection();
                }

            }
            EnableButtonIfSomethingSelected();
            EnableSaveButton();
        }

        /// <summary>
        /// Paints Registered rows grey and italic and NonRegisterable rows red. Registered rows are
        /// also unselected while being drawn, so they drop out of any selection as soon as they are
        /// painted.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0)
                return;

            string status = gridView.GetRowCellValue(e.RowHandle, "Status")?.ToString();
            if (status == EnumHelper.GetDescription(DataStatus.Registered))
            {
                gridView.UnselectRow(e.RowHandle);
                e.Appearance.ForeColor = Color.Gray;
                // The italic font is created on first use from the grid's font and reused for
                // every later cell. Dispose in the form's layout releases it.
                e.Appearance.Font = _registeredRowFont ?? (_registeredRowFont = new Font(grdAccountSummary.Font, FontStyle.Italic));
            }
            else if (status == EnumHelper.GetDescription(DataStatus.NonRegisterable))
            {
                e.Appearance.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Every print or export of the view uses landscape A4 pages.
        /// </summary>
        private void GridView_PrintInitialize(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            DevExpress.XtraPrinting.PrintingSystemBase ps = e.PrintingSystem as DevExpress.XtraPrinting.PrintingSystemBase;
            ps.PageSettings.Landscape = true;
            ps.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
        }

        /// <summary>
        /// Runs the first load: firm settings are fetched before binding because
        /// BindDataToTableAsync and ChangeSlipType read their slip defaults. The date editors show
        /// the request's range, the validation rules are attached, and the loading screen is
        /// hidden.
        /// </summary>
        private async void AccountSummary_Load(object sender, EventArgs e)
        {
            firmSettingsResponse = await ProcessHelper.GetFirmSettingsFromLogoCcAsync();
            dtStart.DateTime = Convert.ToDateTime(_bankAccountTransactionRequest.StartDate);
            dtEnd.DateTime = Convert.ToDateTime(_bankAccountTransactionRequest.EndDate);
            await BindDataToTableAsync(_bankAccountTransactionResponse);

            SetInitialDateValidation();
            ProcessHelper.LoadingScreen.HideScreen();

            bankLabelControl.Text = "Banka : " + _accountInfo.BankName;
            accountLabelControl.Text = "Hesap : " + _accountInfo.Iban;
        }

        /// <summary>
        /// Disposing on close releases the grid, components and the italic font at once, so the
        /// form cannot be shown again afterwards.
        /// </summary>
        private void AccountSummary_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Customer code picker for unregistered Havale rows only. Delete clears the code. A pick
        /// also flags the code as manual, which makes saving update that customer card, and clears
        /// the bank code, so the row keeps one counterpart.
        /// </summary>
        private void GetErpCustomerCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (voucherType != (int)TransactionVoucherType.Havale)
                return;

            if (!string.IsNullOrEmpty(gridView.GetFocusedRowCellValue("ErpFicheNo").ToString()))
                return;

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                gridView.SetFocusedRowCellValue("ErpCustomerCode", string.Empty);
            }
            else
            {
                var customerCode = ProcessHelper.GetErpCustomerCodeFromLookUp();
                if (!string.IsNullOrEmpty(customerCode))
                {
                    gridView.SetFocusedRowCellValue("ErpCustomerCode", customerCode);
                    gridView.SetFocusedRowCellValue("CustomerCodeManual", true);
                    gridView.SetFocusedRowCellValue("ErpBankCode", "");
                }
                gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Bank code picker for unregistered rows. Delete works for any voucher type, but the
        /// lookup opens only for types other than bank dekont, cheque, bill and credit card. A pick
        /// flags the code as manual for a card update on save and clears the customer code.
        /// </summary>
        private void GetErpBankCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!string.IsNullOrEmpty(gridView.GetFocusedRowCellValue("ErpFicheNo").ToString()))
                return;

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                gridView.SetFocusedRowCellValue("ErpBankCode", string.Empty);
            }
            else
            {
                int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
                if (voucherType == (int)TransactionVoucherType.BankaBorcAlacakDekontu
                    || voucherType == (int)TransactionVoucherType.CekFisi
                    || voucherType == (int)TransactionVoucherType.SenetFisi
                    || voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
                    return;

                // The lookup gets the own account's code and the row type.
                var bankCode = ProcessHelper.GetErpBankCodeFromLookUp(_netHesCode, voucherType);
                if (!string.IsNullOrEmpty(bankCode))
                {
                    gridView.SetFocusedRowCellValue("ErpBankCode", bankCode);
                    gridView.SetFocusedRowCellValue("BankCodeManual", true);
                    gridView.SetFocusedRowCellValue("ErpCustomerCode", "");
                }
                gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Project code picker, blocked for cheque and bill rows, whose project comes from the
        /// chosen bills. It does not check which button was pressed, so either editor button opens
        /// the lookup; an empty pick leaves the code unchanged.
        /// </summary>
        private void GetProjectCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi)
                return;

            var projectCode = ProcessHelper.GetProjectCodeFromLookUp();
            if (!string.IsNullOrEmpty(projectCode))
            {
                gridView.SetFocusedRowCellValue("ProjectCode", projectCode);
            }
            gridView.CloseEditor();
        }

        /// <summary>
        /// Reference code picker with the same rules as the project picker: blocked for cheque and
        /// bill rows, and an empty result changes nothing.
        /// </summary>
        private void GetMuhRefCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi)
                return;

            var muhRefCode = ProcessHelper.GetMuhRefCodeFromLookUp();
            if (!string.IsNullOrEmpty(muhRefCode))
            {
                gridView.SetFocusedRowCellValue("MuhRefCode", muhRefCode);
            }
            gridView.CloseEditor();
        }

        /// <summary>
        /// Plasiyer code picker with the same rules as the project picker.
        /// </summary>
        private void GetPlasiyerCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (voucherType == (int)TransactionVoucherType.CekFisi || voucherType == (int)TransactionVoucherType.SenetFisi)
                return;

            var plasiyerCode = ProcessHelper.GetPlasiyerCodeFromLookUp();
            if (!string.IsNullOrEmpty(plasiyerCode))
            {
                gridView.SetFocusedRowCellValue("PlasiyerCode", plasiyerCode);
            }
            gridView.CloseEditor();
        }

        /// <summary>
        /// Bill number picker for cheque and bill rows only. Delete clears the numbers and marks
        /// the row NonRegisterable. Otherwise a modal bill picker opens for the row's direction and
        /// type.
        /// </summary>
        private void GetErpCheckBillNoRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            NetsisAccountSummaryData accountSummaryItem = (NetsisAccountSummaryData)gridView.GetRow(gridView.FocusedRowHandle);
            if (accountSummaryItem.VoucherType != (int)TransactionVoucherType.CekFisi && accountSummaryItem.VoucherType != (int)TransactionVoucherType.SenetFisi)
                return;

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                gridView.SetFocusedRowCellValue("ErpCheckBillNo", string.Empty);
                gridView.SetFocusedRowCellValue("Status", EnumHelper.GetDescription(DataStatus.NonRegisterable));
            }
            else
            {
                CheckBillForm checkBillForm = new CheckBillForm(accountSummaryItem.Type, (TransactionVoucherType)accountSummaryItem.VoucherType);
                checkBillForm.ShowDialog();

                if (checkBillForm.selectedCheckBills.Count > 0)
                {
                    // Numbers are joined with ";" as chosen. Project, plasiyer and reference are
                    // de-duplicated before joining. Writing ErpCheckBillNo recomputes the status,
                    // which becomes Registerable once the number is non-empty.
                    string cekSenetNo = string.Join(";", checkBillForm.selectedCheckBills.Select(s => s.CheckBillNo));
                    string projeNo = string.Join(";", checkBillForm.selectedCheckBills.Select(s => s.ProjectCode).Distinct().ToList());
                    string plasiyerNo = string.Join(";", checkBillForm.selectedCheckBills.Select(s => s.PlasiyerCode).Distinct().ToList());
                    string muhRefNo = string.Join(";", checkBillForm.selectedCheckBills.Select(s => s.MuhRefCode).Distinct().ToList());
                    gridView.SetFocusedRowCellValue("ErpCheckBillNo", cekSenetNo);
                    gridView.SetFocusedRowCellValue("ProjectCode", projeNo);
                    gridView.SetFocusedRowCellValue("PlasiyerCode", plasiyerNo);
                    gridView.SetFocusedRowCellValue("MuhRefCode", muhRefNo);
                }
                checkBillForm.Dispose();

                gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Before the menu opens, the type change item needs a selection, and the view and edit
        /// items need a fiche number on the focused row.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            changeSlipTypeMenuItem.Enabled = (gridView.SelectedRowsCount != 0);

            bool isThereFicheNo = !string.IsNullOrEmpty(gridView.GetFocusedRowCellValue("ErpFicheNo").ToString());
            ficInceleToolStripMenuItem.Enabled = isThereFicheNo;
            fisDegistirToolStripMenuItem.Enabled = isThereFicheNo;
        }

        /// <summary>
        /// Accounting code picker, only for bank and credit card dekonts, where this code decides
        /// whether the row is registerable. Delete clears it; a non-empty pick replaces it.
        /// </summary>
        private void GetErpAccountingCodeRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (voucherType != (int)TransactionVoucherType.BankaBorcAlacakDekontu
                && voucherType != (int)TransactionVoucherType.KrediKartiDekontu)
                return;


            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                gridView.SetFocusedRowCellValue("AccountingCode", string.Empty);
            }
            else
            {
                var accountingCode = ProcessHelper.GetErpAccountingCodeFromLookUp();
                if (!string.IsNullOrEmpty(accountingCode))
                {
                    gridView.SetFocusedRowCellValue("AccountingCode", accountingCode);
                }
                gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Credit card picker. Delete clears the number for any voucher type. The lookup opens only
        /// for credit card dekonts, over the KRTMAS view with card code, description and bank code
        /// columns.
        /// </summary>
        private void getErpCreditCardNoRepoItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var voucherType = Convert.ToInt32(gridView.GetFocusedRowCellValue("VoucherType"));
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                gridView.SetFocusedRowCellValue("ErpCreditCardNo", string.Empty);
            }
            else if (voucherType == (int)TransactionVoucherType.KrediKartiDekontu)
            {
                NetsisNetLookUp netsisNetLookUp = new NetsisNetLookUp();
                netsisNetLookUp.LookUpFields.Add(new NetsisLookUpFields() { FieldCaption = "Kart Kodu", FieldName = "KRTKODU", FieldType = 0 });
                netsisNetLookUp.LookUpFields.Add(new NetsisLookUpFields() { FieldCaption = "Aciklama", FieldName = "ACIKLAMA", FieldType = 0 });
                netsisNetLookUp.LookUpFields.Add(new NetsisLookUpFields() { FieldCaption = "Banka Kodu", FieldName = "NETBANKAKODU", FieldType = 0 });
                netsisNetLookUp.LookUpCation = "Kredi Karti Rehber";
                netsisNetLookUp.ReturnIndex = 1;
                netsisNetLookUp.ViewName = "KRTMAS";
                string result = AppHelper.Instance().OpenLookUp(netsisNetLookUp);
                // The lookup answers with JSON, and its result_Data value is written to the row as
                // returned. The write also triggers the status recompute.
                dynamic r = Newtonsoft.Json.Linq.JObject.Parse(result);

                string returnResult = r.result_Data;

                gridView.SetFocusedRowCellValue("ErpCreditCardNo", returnResult);
            }
        }

        /// <summary>
        /// Registered rows cannot be edited; each editor for them is cancelled before it opens.
        /// </summary>
        private void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (gridView.GetFocusedRowCellValue("Status")?.ToString() == EnumHelper.GetDescription(DataStatus.Registered))
                e.Cancel = true;
        }
    }
}
