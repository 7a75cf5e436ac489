/*
 * Declares managed wrappers for COM classes so .NET code can create these objects and call their
 * members directly. Each class is ComImport with no class interface of its own, and every method
 * is an extern InternalCall with no managed body, so the runtime forwards each call to the
 * underlying COM object. Strings cross as BSTRs. Members marked as returning an interface hand
 * back a COM interface pointer wrapped as that type, which is how BakimEmri leads to
 * BakimEmriIslemi and on to BakimEmriIslemStogu and BakimEmriIslemPersoneli objects. Most classes
 * share one block of members at the same dispatch identifiers and add their own from 0x191 upward.
 */
namespace NetOpenX50
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Guid is the class identifier the runtime uses when the class is created with new.
    /// TypeLibType 2 is the FCanCreate flag, which marks the class as creatable. The two listed
    /// interfaces are what callers cast the object to.
    /// </summary>
    [ComImport, Guid("B4308B22-32A1-4786-B62F-D5B76A38980B"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public class BaglantiAnaClass : IBaglantiAna, BaglantiAna
    {
        /// <summary>
        /// TypeLibFunc 0x41 is FRestricted (0x01) plus FHidden (0x40), so the type library hides
        /// HataVer from browsers and restricts it from script-style callers. Kod is passed by
        /// value, and both strings are passed as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcc), TypeLibFunc((short) 0x41)]
        public virtual extern void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        /// <summary>
        /// The kayit members at 0x12d through 0x130 and the members up to 0x137 use the same
        /// dispatch identifiers in every class that carries this block. Each identifier has to
        /// match the type library entry for its interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d)]
        public virtual extern void kayitYeni();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e)]
        public virtual extern void kayitDuzelt();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12f)]
        public virtual extern void kayitSil();
        /// <summary>
        /// Kisit is optional, so callers may pass only OkumaTipi. The bool result is whatever the
        /// COM object returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x130)]
        public virtual extern bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        /// <summary>
        /// The TTransactionTipi value is handed to the COM method as an enum argument. A void
        /// method like this reports nothing back. A failing HRESULT from the COM side is raised by
        /// the runtime as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x131)]
        public virtual extern void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x132)]
        public virtual extern void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        /// <summary>
        /// Returns the integer the COM object produces for the given TNDSTip.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x133)]
        public virtual extern int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(0x136), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginIPSBlockData();
        [DispId(0x137), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndIPSBlockData();
        /// <summary>
        /// Oku has the identifier 0x192, the first slot this class adds after the shared block. Its
        /// void result means that success is shown only by the absence of an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x192)]
        public virtual extern void Oku([In, MarshalAs(UnmanagedType.BStr)] string CariKod);
    }

    /// <summary>
    /// Unlike the classes around it, this class has no shared kayit block. Its members start at
    /// 0xda and return bool or further interface objects.
    /// </summary>
    [ComImport, TypeLibType((short) 2), ClassInterface(ClassInterfaceType.None), Guid("86B1BECE-685D-44CB-A971-81ADCE8619B8")]
    public class BakimEmriClass : IBakimEmri, BakimEmri
    {
        [DispId(0xda), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Kaydet();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xdb)]
        public virtual extern bool Sil();
        /// <summary>
        /// 220 is 0xdc written in decimal, so it falls between Sil at 0xdb and 0xdd. BelgeNo is
        /// passed by reference as a BSTR.
        /// </summary>
        [DispId(220), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool BelgeYukle([MarshalAs(UnmanagedType.BStr), In] ref string BelgeNo);
        /// <summary>
        /// Returns a new BakimEmriIslemi interface pointer that the runtime wraps in a callable
        /// wrapper. The caller then works with that object through its own Kaydet and Sil members.
        /// </summary>
        [DispId(0xdd), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemi YeniBakimEmriIslemi();
        /// <summary>
        /// Index is passed as a plain int. Which values are valid is decided by the COM object, and
        /// a failure it reports surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xdf)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemi GetBakimIslemi([In] int Index);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("D5DA2CF9-CB80-422B-A93D-1461B46050F1"), TypeLibType((short) 2)]
    public class BakimEmriIslemPersoneliClass : IBakimEmriIslemPersoneli, BakimEmriIslemPersoneli
    {
        [DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Kaydet();
        [DispId(0xcd), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Sil();
    }

    /// <summary>
    /// Dispatch identifiers are scoped to each interface. That is why Kaydet here is 0xce while
    /// Kaydet in BakimEmriIslemPersoneliClass is 0xcc, and the two never collide.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2), Guid("D99A4C64-7852-4736-B5FD-0E46B5811582")]
    public class BakimEmriIslemStoguClass : IBakimEmriIslemStogu, BakimEmriIslemStogu
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        public virtual extern bool Kaydet();
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Sil();
        /// <summary>
        /// Both of these return bool, as Kaydet and Sil do, so the caller checks the result instead
        /// of relying only on exceptions.
        /// </summary>
        [DispId(0xd0), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SatinAlmaTalebiAc();
        [DispId(0xd1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool StokHareketKaydiOlustur();
    }

    [ComImport, Guid("B249300D-660D-4CE7-9DAC-188CC9D582AF"), TypeLibType((short) 2), ClassInterface(ClassInterfaceType.None)]
    public class BakimEmriIslemiClass : IBakimEmriIslemi, BakimEmriIslemi
    {
        /// <summary>
        /// 0xcf is Kaydet here but Sil in BakimEmriIslemStoguClass. Because the two members belong
        /// to different interfaces, this is valid.
        /// </summary>
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Kaydet();
        [DispId(0xd0), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Sil();
        /// <summary>
        /// The Yeni members return fresh child objects of the two line types. The Get members at
        /// 0xd5 and 0xd6 fetch existing ones by position.
        /// </summary>
        [DispId(0xd1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemStogu YeniBakimEmriIslemStogu();
        /// <summary>
        /// 210 is 0xd2 in decimal, so this member directly follows YeniBakimEmriIslemStogu at 0xd1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemPersoneli YeniBakimEmriIslemPersoneli();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd5)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemStogu GetBakimEmriIslemStogu([In] int Index);
        [DispId(0xd6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BakimEmriIslemPersoneli GetBakimEmriIslemPersoneli([In] int Index);
    }

    /// <summary>
    /// Combines the shared kayit block with document members from 0x191 upward: YeniFisNo,
    /// BelgeYukle, Kaydet, Sil, Onayla and Reddet.
    /// </summary>
    [ComImport, Guid("01691DE4-FC9E-4049-BDC0-475EC39749B7"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public class BakimTalebiClass : IBakimTalebi, BakimTalebi
    {
        [DispId(0xcc), TypeLibFunc((short) 0x41), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void HataVer([In] int Kod, [MarshalAs(UnmanagedType.BStr), In] string Hata, [MarshalAs(UnmanagedType.BStr), In] string Detay);
        [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitYeni();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e)]
        public virtual extern void kayitDuzelt();
        [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitSil();
        [DispId(0x130), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x131)]
        public virtual extern void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x132)]
        public virtual extern void NetsisLog([MarshalAs(UnmanagedType.BStr), In] string Aciklama);
        [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int getirAktifNDS([In] TNDSTip NDSTip);
        /// <summary>
        /// 310 is 0x136 written in decimal, the same identifier BeginIPSBlockData has in the other
        /// classes.
        /// </summary>
        [DispId(310), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginIPSBlockData();
        [DispId(0x137), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndIPSBlockData();
        /// <summary>
        /// The SeriNo string goes in as a BSTR, and the returned BSTR comes back as a managed
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x191)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string YeniFisNo([MarshalAs(UnmanagedType.BStr), In] string SeriNo);
        [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool BelgeYukle([MarshalAs(UnmanagedType.BStr), In] ref string Fisno);
        /// <summary>
        /// Kaydet and Sil here return void, unlike the bool versions in BakimEmriClass. Here
        /// success is not returned, and failure arrives only as an exception.
        /// </summary>
        [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Kaydet();
        [DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Sil();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a1)]
        public virtual extern bool Onayla();
        /// <summary>
        /// 418 is 0x1a2, so Reddet directly follows Onayla at 0x1a1.
        /// </summary>
        [DispId(418), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Reddet();
    }

    /// <summary>
    /// Adds Evrak members to the shared block. Evrak reads an existing BankaLogTra by Index,
    /// EvrakYeni returns a new one, and EvrakKaydet returns a bool result.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("3C404350-A21D-4603-9123-9B217E454FCC"), TypeLibType((short) 2)]
    public class BankaHavaleEftVirmanClass : IBankaHavaleEftVirman, BankaHavaleEftVirman
    {
        [DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x41)]
        public virtual extern void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitYeni();
        [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitDuzelt();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12f)]
        public virtual extern void kayitSil();
        [DispId(0x130), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NetsisLog([MarshalAs(UnmanagedType.BStr), In] string Aciklama);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x133)]
        public virtual extern int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(310), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginIPSBlockData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x137)]
        public virtual extern void EndIPSBlockData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x192)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BankaLogTra Evrak([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x194)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BankaLogTra EvrakYeni();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x195)]
        public virtual extern bool EvrakKaydet();
    }

    /// <summary>
    /// Carries only the shared block, with no members of its own past 0x137.
    /// </summary>
    [ComImport, Guid("5118129F-DDEC-4078-9679-2E64D269A0F1"), ClassInterface(ClassInterfaceType.None), TypeLibType((short) 2)]
    public class BankaHesSabitClass : IBankaHesSabit, BankaHesSabit
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcc), TypeLibFunc((short) 0x41)]
        public virtual extern void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitYeni();
        [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitDuzelt();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12f)]
        public virtual extern void kayitSil();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x130)]
        public virtual extern bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [DispId(0x131), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int getirAktifNDS([In] TNDSTip NDSTip);
        [DispId(310), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginIPSBlockData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x137)]
        public virtual extern void EndIPSBlockData();
    }

    /// <summary>
    /// Follows the same layout as BankaHavaleEftVirmanClass. Hareket, HareketYeni and HareketKaydet
    /// take 0x192 through 0x194 and work with BankaHesTra objects.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("B182A6CF-77CE-407D-BB05-F88A06856947"), TypeLibType((short) 2)]
    public class BankaHesTraAnaClass : IBankaHesTraAna, BankaHesTraAna
    {
        [TypeLibFunc((short) 0x41), DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void HataVer([In] int Kod, [In, MarshalAs(UnmanagedType.BStr)] string Hata, [In, MarshalAs(UnmanagedType.BStr)] string Detay);
        [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitYeni();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e)]
        public virtual extern void kayitDuzelt();
        [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void kayitSil();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x130)]
        public virtual extern bool kayitOku([In] TOkumaTipi OkumaTipi, [In, MarshalAs(UnmanagedType.BStr)] string Kisit = "");
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x131)]
        public virtual extern void NetsisTransaction([In] TTransactionTipi TransactionTipi);
        [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NetsisLog([In, MarshalAs(UnmanagedType.BStr)] string Aciklama);
        [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int getirAktifNDS([In] TNDSTip NDSTip);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x136)]
        public virtual extern void BeginIPSBlockData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x137)]
        public virtual extern void EndIPSBlockData();
        /// <summary>
        /// Index is passed by value, and the returned interface pointer is wrapped as BankaHesTra.
        /// </summary>
        [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BankaHesTra Hareket([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x193)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BankaHesTra HareketYeni();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x194)]
        public virtual extern bool HareketKaydet();
    }
}
