// Stand-in for the ERP's COM object layer (NetOpenX50): a transfer, EFT or virement document
// (BankaHavaleEftVirman with its BankaLogTra), saved to TBLBNKLOGTRA with its bank line in TBLBNKHESTRA.
using System;
using System.Data;

namespace NetOpenX50
{
    internal sealed class BankaHavaleEftVirmanStandIn : ComObjectStandIn, BankaHavaleEftVirman
    {
        private readonly Sirket _sirket;
        private readonly TBankaHavaleEftTip _tip;
        private readonly int _isBorc;
        private readonly string _netHesKodu;
        private BankaLogTraStandIn _document;

        internal BankaHavaleEftVirmanStandIn(Sirket sirket, TBankaHavaleEftTip tip, int isBorc, string netHesKodu)
        {
            _sirket = sirket;
            _tip = tip;
            _isBorc = isBorc;
            _netHesKodu = netHesKodu;
        }

        public BankaLogTra EvrakYeni() => _document = new BankaLogTraStandIn { NetHesKodu = _netHesKodu };

        public BankaLogTra Evrak(int Index) => Index == 0 ? _document : null;

        /// <summary>
        /// Saves the document under a new reference number; a missing account or counter-account
        /// throws, as the ERP reports it.
        /// </summary>
        public bool EvrakKaydet()
        {
            var d = _document ?? throw new InvalidOperationException("Kaydedilecek evrak yok.");
            string counterChart = _tip == TBankaHavaleEftTip.tbCariHvl
                ? "SELECT CARI_KOD FROM TBLCASABIT WHERE CARI_KOD=@kod"
                : "SELECT NETHESKODU FROM TBLBNKHESSABIT WHERE NETHESKODU=@kod";
            if (_sirket.Query("SELECT NETHESKODU FROM TBLBNKHESSABIT WHERE NETHESKODU=@kod", "kod", d.NetHesKodu ?? string.Empty).Rows.Count == 0)
                throw new InvalidOperationException("Banka hesabı bulunamadı: " + d.NetHesKodu);
            if (_sirket.Query(counterChart, "kod", d.KarsiHesKod ?? string.Empty).Rows.Count == 0)
                throw new InvalidOperationException("Karşı hesap bulunamadı: " + d.KarsiHesKod);

            DataTable max = _sirket.Query("SELECT MAX(REFERANSNO) FROM TBLBNKLOGTRA");
            string referansNo = (max.Rows[0][0] == DBNull.Value ? 1 : long.Parse(max.Rows[0][0].ToString()) + 1).ToString("D15");
            d.Entegrefkey = Sirket.NewIntegrationKey();

            _sirket.Execute(
                "INSERT INTO TBLBNKLOGTRA (REFERANSNO, NETHESKODU, TARIH, BNKOPTARIH, ISLEMTIPI, BA, KARSIHESKOD, PLASIYERKODU, MUHREFKOD, PROJEKODU, " +
                "TUTAR, DOVIZTIPI, DOVIZTUTAR, KARSIDOVIZTIPI, KARSIDOVIZTUTAR, KARSISUBEKODU, KARSIBANKAKODU, KARSIBANKAHESNO, ACIKLAMA, YEVACIKLAMA, ENTEGREFKEY) " +
                "VALUES (@ref, @hes, @tarih, @opTarih, @tip, @ba, @karsi, @plasiyer, @muhRef, @proje, @tutar, @doviz, @dovizTutar, @karsiDoviz, @karsiDovizTutar, " +
                "@karsiSube, @karsiBanka, @karsiHesNo, @aciklama, @yevAciklama, @key)",
                "ref", referansNo, "hes", d.NetHesKodu, "tarih", d.EffektifTarih, "opTarih", d.BnkOpTarih, "tip", (int)_tip, "ba", _isBorc == 1 ? "B" : "A",
                "karsi", d.KarsiHesKod, "plasiyer", d.PlasiyerKodu, "muhRef", d.MuhRefKod, "proje", d.ProjeKodu, "tutar", d.Tutar, "doviz", d.DovizTipi,
                "dovizTutar", d.DovizTutar, "karsiDoviz", d.KarsiDovizTipi, "karsiDovizTutar", d.KarsiDovizTutar, "karsiSube", d.KarsiSubeKodu,
                "karsiBanka", d.KarsiBankaKodu, "karsiHesNo", d.KarsiBankaHesNo, "aciklama", d.Aciklama, "yevAciklama", d.YevAciklama, "key", d.Entegrefkey);

            // A payment (borç to the counter-account) takes money out of the bank account.
            _sirket.Execute(
                "INSERT INTO TBLBNKHESTRA (NETHESKODU, TARIH, BELGENO, BA, TUTAR, ACIKLAMA, ENTEGREFKEY) VALUES (@hes, @tarih, @belge, @ba, @tutar, @aciklama, @key)",
                "hes", d.NetHesKodu, "tarih", d.EffektifTarih, "belge", referansNo, "ba", _isBorc == 1 ? "A" : "B", "tutar", d.Tutar, "aciklama", d.Aciklama, "key", d.Entegrefkey);
            return true;
        }

        // The remaining members of the COM interface: the plug-in calls none of them.
        public void HataVer(int Kod, string Hata, string Detay) => throw new NotSupportedException();
        public void kayitYeni() => throw new NotSupportedException();
        public void kayitDuzelt() => throw new NotSupportedException();
        public void kayitSil() => throw new NotSupportedException();
        public bool kayitOku(TOkumaTipi OkumaTipi, string Kisit = "") => throw new NotSupportedException();
        public void NetsisTransaction(TTransactionTipi TransactionTipi) => throw new NotSupportedException();
        public void NetsisLog(string Aciklama) => throw new NotSupportedException();
        public int getirAktifNDS(TNDSTip NDSTip) => throw new NotSupportedException();
        public void BeginIPSBlockData() => throw new NotSupportedException();
        public void EndIPSBlockData() => throw new NotSupportedException();
    }

    internal sealed class BankaLogTraStandIn : ComObjectStandIn, BankaLogTra
    {
        public DateTime EffektifTarih { get; set; }
        public DateTime BnkOpTarih { get; set; }
        public string NetHesKodu { get; set; }
        public string KarsiHesKod { get; set; }
        public double Tutar { get; set; }
        public string YevAciklama { get; set; }
        public string Aciklama { get; set; }
        public string ProjeKodu { get; set; }
        public string MuhRefKod { get; set; }
        public string PlasiyerKodu { get; set; }
        public string KarsiSubeKodu { get; set; }
        public string KarsiBankaKodu { get; set; }
        public string KarsiBankaHesNo { get; set; }
        public int DovizTipi { get; set; }
        public double DovizTutar { get; set; }
        public int KarsiDovizTipi { get; set; }
        public double KarsiDovizTutar { get; set; }
        public string Entegrefkey { get; set; }
    }
}
