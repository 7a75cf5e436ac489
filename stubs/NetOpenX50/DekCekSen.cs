// Stand-in for the ERP's COM object layer (NetOpenX50): DekCekSen, the collection or payment of a
// cheque or note in portfolio, written to TBLCEKSENDEK.
using System;
using System.Data;

namespace NetOpenX50
{
    public class DekCekSen : ComObjectStandIn
    {
        private readonly Sirket _sirket;

        internal DekCekSen(Sirket sirket, TDekCSTip tip) => _sirket = sirket;

        public string Proje_Kodu { get; set; }
        public string Plasiyer_Kodu { get; set; }
        public string ReferansKodu { get; set; }
        public double Tutar { get; set; }
        public short DovizTipi { get; set; }
        public double DovizKuru { get; set; }
        public string SC_NO { get; set; }
        public string Seri { get; set; }
        public DateTime Dekont_Tarihi { get; set; }
        public DateTime Islem_Tarihi { get; set; }
        public string Aciklama { get; set; }
        public string Fisno { get; set; }
        public string Banka_Kodu { get; set; }
        public string VirmanHesapKodu { get; set; }
        public string C_M { get; set; }

        /// <summary>
        /// Collects a customer's cheque (csMCEK) or note (csMSEN) into the transfer account.
        /// </summary>
        public void CSDOdeme(TCekSenType cekSenType) => Pay(cekSenType);

        /// <summary>
        /// Pays an own cheque (csBCEK) or note (csBSEN) from the bank account.
        /// </summary>
        public void BCSDOdeme(TCekSenType cekSenType) => Pay(cekSenType);

        private void Pay(TCekSenType cekSenType)
        {
            // CEKSENTIP: 1 customer cheque, 2 own cheque, 3 customer note, 4 own note.
            int cekSenTip = cekSenType == TCekSenType.csMCEK ? 1 : cekSenType == TCekSenType.csBCEK ? 2 : cekSenType == TCekSenType.csMSEN ? 3 : 4;
            string table = "TBL" + cekSenType.ToString().Substring(2);
            DataTable rows = _sirket.Query("SELECT * FROM " + table + " WHERE SC_NO=@no AND SC_SONDUR='B'", "no", SC_NO ?? string.Empty);
            if (rows.Rows.Count == 0)
                throw new InvalidOperationException(SC_NO + " numaralı çek/senet portföyde bulunamadı.");
            DataRow document = rows.Rows[0];

            _sirket.Execute(
                "INSERT INTO TBLCEKSENDEK (FISNO, SC_NO, CEKSENTIP, SERI, TARIH, TUTAR, DOVIZTIPI, DOVIZKURU, C_M, SC_VERILENK, BANKAKODU, VIRMANHES_KOD, " +
                "BORCCARI_KODU, DEKPLASKODU, DEKPROJEKODU, DEKREFKODU, DEKONTACIK) VALUES (@fisNo, @no, @tip, @seri, @tarih, @tutar, @doviz, @kur, @cm, " +
                "@verilen, @banka, @virman, @cari, @plasiyer, @proje, @referans, @aciklama)",
                "fisNo", Fisno, "no", SC_NO, "tip", cekSenTip, "seri", Seri, "tarih", Dekont_Tarihi, "tutar", Tutar, "doviz", (int)DovizTipi, "kur", DovizKuru,
                "cm", C_M, "verilen", document["SC_VERILENK"], "banka", Banka_Kodu, "virman", VirmanHesapKodu, "cari", document["CARI_KOD"],
                "plasiyer", Plasiyer_Kodu, "proje", Proje_Kodu, "referans", ReferansKodu, "aciklama", Aciklama);
            _sirket.Execute("UPDATE " + table + " SET SC_SONDUR='T' WHERE SC_NO=@no", "no", SC_NO);
        }
    }
}
