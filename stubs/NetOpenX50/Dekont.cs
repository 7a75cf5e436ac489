// Stand-in for the ERP's COM object layer (NetOpenX50): Dekont, a bank or accounting line of a dekont
// (TBLDEKOTRA), with the bank account's movement (TBLBNKHESTRA) for a bank line.
using System;
using System.Data;

namespace NetOpenX50
{
    public class Dekont : ComObjectStandIn
    {
        private readonly Sirket _sirket;

        internal Dekont(Sirket sirket) => _sirket = sirket;

        public string Seri_No { get; set; }
        public int Dekont_No { get; set; }
        public string Kod { get; set; }
        public string C_M { get; set; }
        public string B_A { get; set; }
        public int ValorGun { get; set; }
        public DateTime ValorTrh { get; set; }
        public double Tutar { get; set; }
        public DateTime Tarih { get; set; }
        public string Plasiyer { get; set; }
        public string Proje_Kodu { get; set; }
        public string Referans { get; set; }
        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public int DOVTIP { get; set; }
        public double DOVTUT { get; set; }
        public string DovTL { get; set; }
        public string Entegrefkey { get; private set; }

        /// <summary>
        /// Adds the bank line: Kod is a bank account, which gets a movement of the same amount.
        /// </summary>
        public bool BDekont(TDekOpr opr) => opr == TDekOpr.doEkle ? Add("B") : Delete();

        /// <summary>
        /// Adds the accounting line: Kod is an account of the chart.
        /// </summary>
        public bool MDekont(TDekOpr opr) => opr == TDekOpr.doEkle ? Add("M") : Delete();

        public bool SDekont(TDekOpr opr) => opr == TDekOpr.doSil && Delete();

        /// <summary>
        /// Reads the line the restriction names, so that SDekont can delete it.
        /// </summary>
        public bool kayitOku(TOkumaTipi okumaTipi, string kisit = "")
        {
            DataTable lines = _sirket.Query("SELECT * FROM TBLDEKOTRA" + (string.IsNullOrEmpty(kisit) ? string.Empty : " WHERE " + kisit));
            if (lines.Rows.Count == 0)
                return false;
            DataRow line = lines.Rows[0];
            Seri_No = line["SERI_NO"].ToString();
            Dekont_No = Convert.ToInt32(line["DEKONT_NO"]);
            Kod = line["KOD"].ToString();
            C_M = line["C_M"].ToString();
            B_A = line["B_A"].ToString();
            Tutar = Convert.ToDouble(line["TUTAR"]);
            Entegrefkey = line["ENTEGREFKEY"].ToString();
            return true;
        }

        private bool Add(string cm)
        {
            string chart = cm == "B" ? "SELECT NETHESKODU FROM TBLBNKHESSABIT WHERE NETHESKODU=@kod" : "SELECT HESAP_KODU FROM TBLMUPLAN WHERE HESAP_KODU=@kod";
            if (string.IsNullOrEmpty(Seri_No) || string.IsNullOrEmpty(Kod) || Tutar <= 0 || _sirket.Query(chart, "kod", Kod).Rows.Count == 0)
                return false;

            if (Dekont_No == 0)
                Dekont_No = Next(_sirket.Query("SELECT MAX(DEKONT_NO) FROM TBLDEKOTRA WHERE SERI_NO=@seri", "seri", Seri_No));
            int siraNo = Next(_sirket.Query("SELECT MAX(SIRA_NO) FROM TBLDEKOTRA WHERE SERI_NO=@seri AND DEKONT_NO=@no", "seri", Seri_No, "no", Dekont_No));
            Entegrefkey = Sirket.NewIntegrationKey();

            _sirket.Execute(
                "INSERT INTO TBLDEKOTRA (SERI_NO, DEKONT_NO, SIRA_NO, ENTEGREFKEY, C_M, KOD, B_A, TUTAR, TARIH, VALOR_TARIHI, VALOR_GUN, " +
                "PROJE_KODU, PLASIYER, REFERANS, ACIKLAMA1, ACIKLAMA2, DOVTIP, DOVTUT, DOVTL) VALUES (@seri, @no, @sira, @key, @cm, @kod, @ba, " +
                "@tutar, @tarih, @valor, @valorGun, @proje, @plasiyer, @referans, @aciklama1, @aciklama2, @dovTip, @dovTut, @dovTl)",
                "seri", Seri_No, "no", Dekont_No, "sira", siraNo, "key", Entegrefkey, "cm", cm, "kod", Kod, "ba", B_A, "tutar", Tutar,
                "tarih", Tarih, "valor", ValorTrh, "valorGun", ValorGun, "proje", Proje_Kodu, "plasiyer", Plasiyer, "referans", Referans,
                "aciklama1", Aciklama1, "aciklama2", Aciklama2, "dovTip", DOVTIP, "dovTut", DOVTUT, "dovTl", DovTL);

            if (cm == "B")
                _sirket.Execute(
                    "INSERT INTO TBLBNKHESTRA (NETHESKODU, TARIH, BELGENO, BA, TUTAR, ACIKLAMA, ENTEGREFKEY) VALUES (@kod, @tarih, @belge, @ba, @tutar, @aciklama, @key)",
                    "kod", Kod, "tarih", Tarih, "belge", Seri_No + Dekont_No, "ba", B_A, "tutar", Tutar, "aciklama", Aciklama1, "key", Entegrefkey);
            return true;
        }

        private bool Delete()
        {
            if (string.IsNullOrEmpty(Entegrefkey))
                return false;
            _sirket.Execute("DELETE FROM TBLBNKHESTRA WHERE ENTEGREFKEY=@key", "key", Entegrefkey);
            return _sirket.Execute("DELETE FROM TBLDEKOTRA WHERE ENTEGREFKEY=@key", "key", Entegrefkey) > 0;
        }

        internal static int Next(DataTable max) => max.Rows[0][0] == DBNull.Value ? 1 : Convert.ToInt32(max.Rows[0][0]) + 1;
    }
}
