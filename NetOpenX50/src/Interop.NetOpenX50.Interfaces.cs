/*
 * Declares the COM interfaces of the NetOpenX50 object layer in pairs: each I-interface carries a
 * GUID and the dispatch ids of its members, and an empty interface with the same GUID adds CoClass
 * so that C# code can write new on it and reach the I-interface's members. Objects hand out other
 * objects through methods that return interfaces: BakimEmri yields BakimEmriIslemi, which yields
 * its stock and personnel lines; BankaHavaleEftVirman yields BankaLogTra documents; BankaHesTraAna
 * yields BankaHesTra lines. Five interfaces repeat one record block under the same dispatch ids
 * (0xcc, 0x12d to 0x133, 0x136 and 0x137).
 */
namespace NetOpenX50
{
    using System;
    using System.Runtime.InteropServices;

    // Interfaces and enums that the coclasses of Interop.NetOpenX50.cs name. Each coclass interface
    // derives from its I-interface and names its coclass, so "new BankaHavaleEftVirman()" would
    // ask COM for BankaHavaleEftVirmanClass. No COM server exists on these machines: nothing here
    // is instantiated, and the ERP object-layer stand-in (stubs/NetOpenX50) implements
    // BankaHavaleEftVirman and BankaLogTra in managed code.

    [ComImport, Guid("8445998A-FB3D-45B1-8F3D-ED49F68CAD1B"), TypeLibType((short) 0x10c0)]
    public interface IBaglantiAna
    {
        /// <summary>
        /// Member order in a ComImport interface sets its vtable slots, because no InterfaceType
        /// attribute is given and such interfaces default to dual. Reordering, inserting or
        /// removing members here would send early-bound calls into a real server to the wrong
        /// method. Late-bound IDispatch calls use the DispId instead.
        /// </summary>
        [DispId(0xcc), TypeLibFunc((short) 0x41)]
        void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d)]
        void kayitYeni();
        [DispId(0x12e)]
        void kayitDuzelt();
        [DispId(0x12f)]
        void kayitSil();
        [DispId(0x130)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131)]
        void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132)]
        void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        [DispId(0x133)]
        int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(0x136)]
        void BeginIPSBlockData();
        [DispId(0x137)]
        void EndIPSBlockData();
        /// <summary>
        /// Oku is IBaglantiAna's only member outside the shared block. IBakimTalebi,
        /// IBankaHavaleEftVirman and IBankaHesTraAna give its id, 0x192, to other members, which is
        /// allowed because a dispatch id only has to be unique within one interface.
        /// </summary>
        [DispId(0x192)]
        void Oku([In, MarshalAs(UnmanagedType.BStr)] string CariKod);
    }

    /// <summary>
    /// The GUID must equal IBaglantiAna's. After creating BaglantiAnaClass, the runtime casts the
    /// object to this interface by that GUID, and a different GUID would make the cast fail.
    /// </summary>
    [ComImport, Guid("8445998A-FB3D-45B1-8F3D-ED49F68CAD1B"), CoClass(typeof(BaglantiAnaClass))]
    public interface BaglantiAna : IBaglantiAna
    {
    }

    /// <summary>
    /// IBakimEmri and its three line interfaces have none of the shared record block; they report
    /// the outcome of Kaydet and Sil as bool results.
    /// </summary>
    [ComImport, Guid("71091A8D-97F8-4A65-B89C-A946D0FE062F"), TypeLibType((short) 0x10c0)]
    public interface IBakimEmri
    {
        [DispId(0xda)]
        bool Kaydet();
        [DispId(0xdb)]
        bool Sil();
        /// <summary>
        /// 220 is 0xdc, filling the gap between Sil (0xdb) and YeniBakimEmriIslemi (0xdd); writing
        /// it in decimal changes nothing.
        /// </summary>
        [DispId(220)]
        bool BelgeYukle([MarshalAs(UnmanagedType.BStr), In] ref string BelgeNo);
        /// <summary>
        /// Returns the coclass interface, not IBakimEmriIslemi. MarshalAs Interface makes the
        /// marshaler wrap the returned pointer as a runtime callable wrapper of that type.
        /// </summary>
        [DispId(0xdd)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemi YeniBakimEmriIslemi();
        [DispId(0xdf)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemi GetBakimIslemi([In] int Index);
    }

    [ComImport, Guid("71091A8D-97F8-4A65-B89C-A946D0FE062F"), CoClass(typeof(BakimEmriClass))]
    public interface BakimEmri : IBakimEmri
    {
    }

    [ComImport, Guid("739411B7-E089-46E9-80C8-A99B08C62245"), TypeLibType((short) 0x10c0)]
    public interface IBakimEmriIslemPersoneli
    {
        /// <summary>
        /// IBakimEmriIslemPersoneli and IBakimEmriIslemStogu have no create or fetch members of
        /// their own; their instances come from IBakimEmriIslemi, which creates them and fetches
        /// them by index.
        /// </summary>
        [DispId(0xcc)]
        bool Kaydet();
        [DispId(0xcd)]
        bool Sil();
    }

    [ComImport, Guid("739411B7-E089-46E9-80C8-A99B08C62245"), CoClass(typeof(BakimEmriIslemPersoneliClass))]
    public interface BakimEmriIslemPersoneli : IBakimEmriIslemPersoneli
    {
    }

    [ComImport, Guid("CA2F7D1F-1E8F-43BB-BE8B-4084A65A056C"), TypeLibType((short) 0x10c0)]
    public interface IBakimEmriIslemStogu
    {
        [DispId(0xce)]
        bool Kaydet();
        [DispId(0xcf)]
        bool Sil();
        [DispId(0xd0)]
        bool SatinAlmaTalebiAc();
        [DispId(0xd1)]
        bool StokHareketKaydiOlustur();
    }

    [ComImport, Guid("CA2F7D1F-1E8F-43BB-BE8B-4084A65A056C"), CoClass(typeof(BakimEmriIslemStoguClass))]
    public interface BakimEmriIslemStogu : IBakimEmriIslemStogu
    {
    }

    [ComImport, Guid("52A20D64-2BC4-4E06-9185-A1E920467319"), TypeLibType((short) 0x10c0)]
    public interface IBakimEmriIslemi
    {
        [DispId(0xcf)]
        bool Kaydet();
        [DispId(0xd0)]
        bool Sil();
        [DispId(0xd1)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemStogu YeniBakimEmriIslemStogu();
        /// <summary>
        /// 210 is 0xd2, so the ids run from 0xcf to 0xd2 and then skip to 0xd5 and 0xd6 for the two
        /// Get members.
        /// </summary>
        [DispId(210)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemPersoneli YeniBakimEmriIslemPersoneli();
        [DispId(0xd5)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemStogu GetBakimEmriIslemStogu([In] int Index);
        [DispId(0xd6)] [return: MarshalAs(UnmanagedType.Interface)]
        BakimEmriIslemPersoneli GetBakimEmriIslemPersoneli([In] int Index);
    }

    [ComImport, Guid("52A20D64-2BC4-4E06-9185-A1E920467319"), CoClass(typeof(BakimEmriIslemiClass))]
    public interface BakimEmriIslemi : IBakimEmriIslemi
    {
    }

    [ComImport, Guid("59D5289C-1634-4EF7-AABA-F6ADB5059D92"), TypeLibType((short) 0x10c0)]
    public interface IBakimTalebi
    {
        /// <summary>
        /// IBakimTalebi repeats IBaglantiAna's record block with the same ids, writing 0x136 as
        /// 310. Each interface declares its block separately, so editing one block does not change
        /// the others.
        /// </summary>
        [DispId(0xcc), TypeLibFunc((short) 0x41)]
        void HataVer([In] int Kod, [MarshalAs(UnmanagedType.BStr), In] string Hata, [MarshalAs(UnmanagedType.BStr), In] string Detay);
        [DispId(0x12d)]
        void kayitYeni();
        [DispId(0x12e)]
        void kayitDuzelt();
        [DispId(0x12f)]
        void kayitSil();
        [DispId(0x130)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131)]
        void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132)]
        void NetsisLog([MarshalAs(UnmanagedType.BStr), In] string Aciklama);
        [DispId(0x133)]
        int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(310)]
        void BeginIPSBlockData();
        [DispId(0x137)]
        void EndIPSBlockData();
        [DispId(0x191)] [return: MarshalAs(UnmanagedType.BStr)]
        string YeniFisNo([MarshalAs(UnmanagedType.BStr), In] string SeriNo);
        [DispId(0x192)]
        bool BelgeYukle([MarshalAs(UnmanagedType.BStr), In] ref string Fisno);
        [DispId(0x193)]
        void Kaydet();
        [DispId(0x194)]
        void Sil();
        [DispId(0x1a1)]
        bool Onayla();
        /// <summary>
        /// 418 is 0x1a2, the id after Onayla's 0x1a1.
        /// </summary>
        [DispId(418)]
        bool Reddet();
    }

    [ComImport, Guid("59D5289C-1634-4EF7-AABA-F6ADB5059D92"), CoClass(typeof(BakimTalebiClass))]
    public interface BakimTalebi : IBakimTalebi
    {
    }

    [ComImport, Guid("389303DA-044E-4FD8-8D82-9EFE5955EC04"), TypeLibType((short) 0x10c0)]
    public interface IBankaHavaleEftVirman
    {
        [DispId(0xcc), TypeLibFunc((short) 0x41)]
        void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d)]
        void kayitYeni();
        [DispId(0x12e)]
        void kayitDuzelt();
        [DispId(0x12f)]
        void kayitSil();
        [DispId(0x130)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131)]
        void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132)]
        void NetsisLog([MarshalAs(UnmanagedType.BStr), In] string Aciklama);
        [DispId(0x133)]
        int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(310)]
        void BeginIPSBlockData();
        [DispId(0x137)]
        void EndIPSBlockData();
        /// <summary>
        /// BankaLogTra has no coclass, so a document object can only come from Evrak or EvrakYeni,
        /// never from new.
        /// </summary>
        [DispId(0x192)] [return: MarshalAs(UnmanagedType.Interface)]
        BankaLogTra Evrak([In] int Index);
        [DispId(0x194)] [return: MarshalAs(UnmanagedType.Interface)]
        BankaLogTra EvrakYeni();
        [DispId(0x195)]
        bool EvrakKaydet();
    }

    /// <summary>
    /// Same pairing as BaglantiAna: the GUID must match IBankaHavaleEftVirman's for the cast after
    /// creation to succeed.
    /// </summary>
    [ComImport, Guid("389303DA-044E-4FD8-8D82-9EFE5955EC04"), CoClass(typeof(BankaHavaleEftVirmanClass))]
    public interface BankaHavaleEftVirman : IBankaHavaleEftVirman
    {
    }

    [ComImport, Guid("F783B544-C375-40CA-8846-D79DB617D9ED"), TypeLibType((short) 0x10c0)]
    public interface IBankaHesSabit
    {
        /// <summary>
        /// IBankaHesSabit declares only the shared record block, with 0x136 written as 310, and
        /// nothing of its own.
        /// </summary>
        [DispId(0xcc), TypeLibFunc((short) 0x41)]
        void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d)]
        void kayitYeni();
        [DispId(0x12e)]
        void kayitDuzelt();
        [DispId(0x12f)]
        void kayitSil();
        [DispId(0x130)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131)]
        void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132)]
        void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        [DispId(0x133)]
        int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(310)]
        void BeginIPSBlockData();
        [DispId(0x137)]
        void EndIPSBlockData();
    }

    [ComImport, Guid("F783B544-C375-40CA-8846-D79DB617D9ED"), CoClass(typeof(BankaHesSabitClass))]
    public interface BankaHesSabit : IBankaHesSabit
    {
    }

    [ComImport, Guid("3FFF8B30-AC6F-499B-8B42-6E1012328E43"), TypeLibType((short) 0x10c0)]
    public interface IBankaHesTraAna
    {
        /// <summary>
        /// The two attributes appear in the opposite order here; attribute order has no effect.
        /// </summary>
        [TypeLibFunc((short) 0x41), DispId(0xcc)]
        void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d)]
        void kayitYeni();
        [DispId(0x12e)]
        void kayitDuzelt();
        [DispId(0x12f)]
        void kayitSil();
        [DispId(0x130)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131)]
        void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132)]
        void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        [DispId(0x133)]
        int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(0x136)]
        void BeginIPSBlockData();
        [DispId(0x137)]
        void EndIPSBlockData();
        /// <summary>
        /// Hareket, HareketYeni and HareketKaydet mirror Evrak, EvrakYeni and EvrakKaydet of
        /// IBankaHavaleEftVirman. The first shares 0x192, but the last two sit one id lower: 0x193
        /// and 0x194 against 0x194 and 0x195.
        /// </summary>
        [DispId(0x192)] [return: MarshalAs(UnmanagedType.Interface)]
        BankaHesTra Hareket([In] int Index);
        [DispId(0x193)] [return: MarshalAs(UnmanagedType.Interface)]
        BankaHesTra HareketYeni();
        [DispId(0x194)]
        bool HareketKaydet();
    }

    [ComImport, Guid("3FFF8B30-AC6F-499B-8B42-6E1012328E43"), CoClass(typeof(BankaHesTraAnaClass))]
    public interface BankaHesTraAna : IBankaHesTraAna
    {
    }

    /// <summary>
    /// One transfer document of BankaHavaleEftVirman, as Evrak and EvrakYeni hand it back. The
    /// properties are those HavaleEftVirmanFisiOlustur sets and reads; Entegrefkey is filled by
    /// EvrakKaydet.
    /// </summary>
    [ComImport, Guid("A49C9C6E-9D36-485C-AEEC-88EBD55159B1"), TypeLibType((short) 0x10c0)]
    public interface BankaLogTra
    {
        /// <summary>
        /// DateTime properties cross COM as OLE Automation DATE values, so DateTime.Kind does not
        /// travel with them.
        /// </summary>
        [DispId(0xc9)]
        DateTime EffektifTarih { get; [param: In] set; }
        [DispId(0xca)]
        DateTime BnkOpTarih { get; [param: In] set; }
        /// <summary>
        /// Every string property is declared as a BSTR on both its getter and its setter.
        /// </summary>
        [DispId(0xcb)]
        string NetHesKodu { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xcc)]
        string KarsiHesKod { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Tutar and DovizTutar are doubles, so a value such as 0.1 is not held exactly.
        /// </summary>
        [DispId(0xcd)]
        double Tutar { get; [param: In] set; }
        [DispId(0xce)]
        string YevAciklama { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xcf)]
        string Aciklama { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd0)]
        string ProjeKodu { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd1)]
        string MuhRefKod { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd2)]
        string PlasiyerKodu { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd3)]
        string KarsiSubeKodu { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd4)]
        string KarsiBankaKodu { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xd5)]
        string KarsiBankaHesNo { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DovizTipi and KarsiDovizTipi are plain ints with no enum type behind them.
        /// </summary>
        [DispId(0xd6)]
        int DovizTipi { get; [param: In] set; }
        [DispId(0xd7)]
        double DovizTutar { get; [param: In] set; }
        [DispId(0xd8)]
        int KarsiDovizTipi { get; [param: In] set; }
        [DispId(0xd9)]
        double KarsiDovizTutar { get; [param: In] set; }
        /// <summary>
        /// Entegrefkey has only a getter, so assigning it from managed code does not compile.
        /// </summary>
        [DispId(0xda)]
        string Entegrefkey { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// One line of BankaHesTraAna, as Hareket and HareketYeni hand it back.
    /// </summary>
    [ComImport, Guid("D1DFA128-3337-4128-BE81-8D6B646DA88C"), TypeLibType((short) 0x10c0)]
    public interface BankaHesTra
    {
    }

    /// <summary>
    /// Every kayitOku above takes this read mode; otAc, at 0, is its only named member and also its
    /// default value.
    /// </summary>
    public enum TOkumaTipi
    {
        otAc = 0
    }

    /// <summary>
    /// TTransactionTipi and TNDSTip have no named members; without a cast, the only reachable value
    /// is default, which is 0.
    /// </summary>
    public enum TTransactionTipi
    {
    }

    public enum TNDSTip
    {
    }
}
