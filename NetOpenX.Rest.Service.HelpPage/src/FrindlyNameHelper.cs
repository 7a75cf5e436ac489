/*
 * Turns a key such as "Items_v2_" into a short label in parentheses, for appending to text shown
 * on the help page. A static, read-only table holds the key-to-label pairs, and GetFriendlyName
 * only reads it. Keys without an entry produce an empty string.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace NetOpenX.Rest.Service.HelpPage
{
    public static class FrindlyNameHelper
    {
        /// <summary>
        /// Only an exact, case-sensitive match counts, because the dictionary uses the default
        /// string comparer. For example, "Items_v2_" gives " (Stok)", while "Items_v2" or
        /// "items_v2_" gives "". A null key makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static string GetFriendlyName(string key)
        {
            if (actionTypeDictionary.ContainsKey(key))
            {
                // The leading space and the parentheses let the caller append the result straight
                // after existing text.
                return String.Format(" ({0})",actionTypeDictionary[key]);                
            }
            // Returning an empty string rather than null keeps concatenation by callers free of
            // null checks.
            return "";
        }

        /// <summary>
        /// The table is built once, when the type is initialized. A duplicate key would make the
        /// initializer's Add throw, and that would surface as a TypeInitializationException on
        /// first use of the class.
        /// </summary>
        private static IDictionary<string, string> actionTypeDictionary =
            new Dictionary<string, string>
            {
            { "ExRates_v2_", "Kur" },
            { "CheckAndPNotesMain_v2_", "CekSenetAna" },
            { "ARPTransactions_v2_", "CariHareket" },
            { "SafeDeposits_v2_", "Kasa" },
            { "GLSlips_v2_", "FisAna" },
            { "ItemSlips_v2_", "Fatura" },
            { "ForExs_v2_", "Doviz" },
            { "ProducerReceipt_v2_", "Mustahsil" },
            { "Print_v2_", "Basim" },
            { "GLAccounts_v2_", "MuPlan" },
            { "EDocument_v2_", "EBelge" },
            { "BatchInvoicing_v2_", "TopluFatura" },
            { "ARPs_v2_", "Cari" },
            { "ItemTransactions_v2_", "StokHareket" },
            { "Queries_v2_", "NetRS" },
            { "Items_v2_", "Stok" },
            { "Project_v2_", "Proje" },
            { "DynamicWarehsSlips_v2_", "DinamikDepo" },
            { "StatementsHeader_v2_", "DekoMas" },
            { "MixedReceiptsMain_v2_", "HizliTahsilatAna" },
            { "CompaniesInfo_v2_", "Sirketler30" },
            { "WorkFlow_v2_", "WFTObject" },
            { "ContractsMain_v2_", "BaglantiAna" },
            { "FinishedGoodsReceiptWChanges_v2_", "SerbestUSK" },
            { "ProductionFlow_v2_", "UAK" },
            { "FinishedGoodsReceipt_v2_", "Uretim" },
            { "BOM_v2_", "IReceteAna" },
            { "MaintenanceOrders_v2_", "BakimEmri" },
            { "ProductionOrder_v2_", "IsEmri" },
            { "QualityControls_v2_", "KaliteKontrol" },
            { "PlanningRecord_v2_", "PlanlamaKayitlari" },
            { "BankAccountTransaction_v2_", "BankaHesTraAna" },
            { "BankRemittanceTransfer_v2_", "BankaHavaleEftVirman" },
            { "ProcessControl_v2_", "ProsesKontrol" },
            { "CheckAndPNoteStatements_v2_", "DekCekSen" },
            { "ProductionOrderFromBOM_v2_", "RecetedenIsemri" },
            { "Company_v2_", "Sirket" },
            { "ProductMaterialCost_v2_", "UrunMalzemeMaliyet" },
            { "Mrp_v2_", "Mrp" },
            { "ItemCounting_v2_", "StokSayimGirisiAna" },
            { "ItemCountingProcessing_v2_", "StokSayimIsleme" },
            { "ARPsAging_v2_", "Yaslandirma" },
            { "DemandOffer_v2_", "Talep-Teklif" }
            }
            ;
    }
}
