internal partial class Module1
{
    /// <summary>
    /// Returns the pointer it receives unchanged, with no copy or check, so a null argument comes
    /// back as null.
    /// </summary>
    internal static unsafe ATL.cf* gto(ATL.cf* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Hands the address of guw to _atexit_m and does no other work; gxg and gyo follow the same
    /// pattern with gxh and gyp.
    /// </summary>
    internal static unsafe void guv() {
        _atexit_m(&guw);
    }

    internal static unsafe CObject* guz() {
        CDxReportTool* result;
        CDxReportTool* tool = (CDxReportTool*)@new(108u);
        // The flag stays false until construction finishes, so the finally block can tell a normal
        // exit from an exception thrown by CControlObject_CControlObject or gvf.
        bool constructed = false;
        try {
            // A null allocation skips both construction calls and leaves result null. It still
            // sets constructed, so the finally block does not try to release a null block.
            if (tool != null) {
                CControlObject_CControlObject((CControlObject*)tool, 0u);
                result = gvf(tool);
            } else {
                result = null;
            }
            constructed = true;
        } finally {
            // On an exception the half-built tool is released through ___CxxCallUnwindDelDtor with
            // CObject_operator_delete, so the caller never receives a partly constructed object.
            if (!constructed) {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&CObject_operator_delete), tool);
            }
        }
        return (CObject*)result;
    }

    /// <summary>
    /// Runs the same CControlObject_CControlObject step with a zero argument that guz uses during
    /// construction. The flags value is not passed on.
    /// </summary>
    internal static unsafe void gva(CDxReportTool* tool, uint flags) {
        CControlObject_CControlObject((CControlObject*)tool, 0u);
    }

    internal static unsafe CRuntimeClass* gvb() {
        return knr();
    }

    /// <summary>
    /// Returns the managed object held in the handle slot at byte offset 104 of the tool, creating
    /// it on first use. When the slot's target is null, the object from kno(GetFmFactory()) is
    /// wrapped by Marshal.GetObjectForIUnknown and stored through gvq, and later calls skip the
    /// factory. The slot must already hold a live handle from gvo, because gvr and gvq only read
    /// and retarget an existing handle. Offset 104 lies inside the 108 bytes that guz allocates.
    /// </summary>
    internal static unsafe object gvi(CDxReportTool* tool) {
        if (gvr((fa*)((nint)tool + 104)) == null) {
            // Marshal.GetObjectForIUnknown throws ArgumentNullException for a zero pointer, so a
            // null result from kno ends the call here and leaves the slot's target null.
            gvq((fa*)((nint)tool + 104), System.Runtime.InteropServices.Marshal.GetObjectForIUnknown((System.IntPtr)kno(GetFmFactory())));
        }
        // The slot is read again instead of returning the new object directly, so both the first
        // and later calls return exactly what the handle holds.
        return gvr((fa*)((nint)tool + 104));
    }

    internal static unsafe void gvm(CDxReportTool* tool, CDxReportInfo* info, Sage.PL.Sys.Forms.UI.FirmaInfo firma) {
    }

    /// <summary>
    /// Creates a normal GCHandle whose target is null and writes its value into the 4-byte slot at
    /// handleField. From then until gvp frees it, gvq and gvr can use the slot. The same slot
    /// pointer is returned so the call can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe fa* gvo(fa* handleField) {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)handleField = (int)handle.ToPointer();
        return handleField;
    }

    /// <summary>
    /// Frees the handle named by the slot and writes 0 back, so the slot no longer names a handle
    /// and the handle stops keeping its target alive. A second call on the same slot reads that 0,
    /// and converting zero to a GCHandle throws InvalidOperationException, so each handle must be
    /// freed exactly once.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void gvp(fa* handleField) {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)handleField);
        handle.Free();
        *(int*)handleField = 0;
    }

    /// <summary>
    /// Points the existing handle in the slot at t, replacing any earlier target. Nothing is
    /// allocated, so gvo must have filled the slot first. Passing null clears the target but keeps
    /// the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe fa* gvq(fa* handleField, object t) {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)handleField);
        handle.Target = t;
        return handleField;
    }

    /// <summary>
    /// Returns the handle's current target, which stays null from gvo until gvq stores an object;
    /// gvi relies on that null to decide when to create its object. A slot holding 0 makes the
    /// conversion throw InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe object gvr(fa* handleField) {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)handleField);
        return handle.Target;
    }

    internal static unsafe void gxg() {
        _atexit_m(&gxh);
    }

    internal static unsafe void gyo() {
        _atexit_m(&gyp);
    }

    /// <summary>
    /// Copies a native entity record into a new JPKPodmiot. Each value read is a string slot at a
    /// 4-byte step from offset 0 up to 52. The identifier block takes 0, 4 and 8, Email sits at 12,
    /// and the address parts run from 16 to 52.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPodmiot gyu(JpkPodmiotConverter* converter, SJpkPodmiot* source) {
        Sage.PL.JPK.Model.Schema.JPKPodmiot result = new Sage.PL.JPK.Model.Schema.JPKPodmiot();
        result.IdentyfikatorPodmiotu = new Sage.PL.JPK.Model.Schema.TIdentyfikatorOsobyNiefizycznej();
        // Each string is fetched through kks and copied by new string, so the result owns its text
        // and does not depend on the native buffer afterwards.
        result.IdentyfikatorPodmiotu.PelnaNazwa = new string(kks((ATL.fq*)source));
        result.IdentyfikatorPodmiotu.NIP = new string(kks((ATL.fq*)((nint)source + 4)));
        result.IdentyfikatorPodmiotu.REGON = new string(kks((ATL.fq*)((nint)source + 8)));
        result.AdresPodmiotu = new Sage.PL.JPK.Model.Schema.TAdresPolski();
        result.AdresPodmiotu.KodKraju = new string(kks((ATL.fq*)((nint)source + 16)));
        result.AdresPodmiotu.Wojewodztwo = new string(kks((ATL.fq*)((nint)source + 20)));
        result.AdresPodmiotu.Powiat = new string(kks((ATL.fq*)((nint)source + 24)));
        result.AdresPodmiotu.Gmina = new string(kks((ATL.fq*)((nint)source + 28)));
        result.AdresPodmiotu.Ulica = new string(kks((ATL.fq*)((nint)source + 32)));
        result.AdresPodmiotu.NrDomu = new string(kks((ATL.fq*)((nint)source + 36)));
        result.AdresPodmiotu.NrLokalu = new string(kks((ATL.fq*)((nint)source + 40)));
        result.AdresPodmiotu.Miejscowosc = new string(kks((ATL.fq*)((nint)source + 44)));
        result.AdresPodmiotu.KodPocztowy = new string(kks((ATL.fq*)((nint)source + 48)));
        result.AdresPodmiotu.Poczta = new string(kks((ATL.fq*)((nint)source + 52)));
        // The top-level NIP and PelnaNazwa reuse the strings already set on IdentyfikatorPodmiotu,
        // so both levels start with identical values without a second read of the record.
        result.NIP = result.IdentyfikatorPodmiotu.NIP;
        result.PelnaNazwa = result.IdentyfikatorPodmiotu.PelnaNazwa;
        result.Email = new string(kks((ATL.fq*)((nint)source + 12)));
        return result;
    }

    /// <summary>
    /// Maps a warehouse document record to a JPKPZWartosc. gzb and gzd read the same layout: a
    /// number string at 4, a date at 8, an 8-byte double value at 12 and a second date at 20. Only
    /// this converter reads the supplier at 24 and the invoice fields at 28 and 32. The value is
    /// rounded to 2 digits by ROUND before it becomes a decimal.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPZWartosc gyx(JpkMagPzConverter* converter, SJpkDowodMagazynowy* source) {
        Sage.PL.JPK.Model.Schema.JPKPZWartosc result = new Sage.PL.JPK.Model.Schema.JPKPZWartosc();
        result.NumerPZ = new string(kks((ATL.fq*)((nint)source + 4)));
        result.DataPZ = gkt(*(FF_DATE*)((nint)source + 8));
        result.WartoscPZ = new decimal(ROUND(*(double*)((nint)source + 12), 2));
        result.DataOtrzymaniaPZ = gkt(*(FF_DATE*)((nint)source + 20));
        result.Dostawca = new string(kks((ATL.fq*)((nint)source + 24)));
        ATL.fq* invoiceNumber = (ATL.fq*)((nint)source + 28);
        // The invoice number and its date are set together only when klz returns false for the
        // string at 28. Otherwise NumerFaPZ and DataFaPZ keep their defaults, and the date at 32
        // is not read at all.
        if (!klz(invoiceNumber)) {
            result.NumerFaPZ = new string(kks(invoiceNumber));
            result.DataFaPZ = gkt(*(FF_DATE*)((nint)source + 32));
        }
        return result;
    }

    /// <summary>
    /// Converts one warehouse document line into a JPKPZWiersz. gza, gzc and gze read the same
    /// SJpkDowodMagazynowyWiersz offsets and differ only in the target type: strings at 4, 8, 12
    /// and 24, a quantity double at 16, and price and value doubles at 28 and 36. Offset 0 is never
    /// read by these four converters.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPZWiersz gyy(JpkMagPzWierszConverter* converter, SJpkDowodMagazynowyWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKPZWiersz result = new Sage.PL.JPK.Model.Schema.JPKPZWiersz();
        result.Numer2PZ = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KodTowaruPZ = new string(kks((ATL.fq*)((nint)source + 8)));
        result.NazwaTowaruPZ = new string(kks((ATL.fq*)((nint)source + 12)));
        // The quantity is rounded to 6 digits, while price and line value are rounded to 2. The
        // line value is read from offset 36, not computed as quantity times price, so it need not
        // equal their product.
        result.IloscPrzyjetaPZ = new decimal(ROUND(*(double*)((nint)source + 16), 6));
        result.JednostkaMiaryPZ = new string(kks((ATL.fq*)((nint)source + 24)));
        result.CenaJednPZ = new decimal(ROUND(*(double*)((nint)source + 28), 2));
        result.WartoscPozycjiPZ = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        return result;
    }

    /// <summary>
    /// Same mapping as gyy, written into the WZ field names. Any change to the shared line layout
    /// has to be made in gyy, gza, gzc and gze alike.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKWZWiersz gza(JpkMagWzWierszConverter* converter, SJpkDowodMagazynowyWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKWZWiersz result = new Sage.PL.JPK.Model.Schema.JPKWZWiersz();
        result.Numer2WZ = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KodTowaruWZ = new string(kks((ATL.fq*)((nint)source + 8)));
        result.NazwaTowaruWZ = new string(kks((ATL.fq*)((nint)source + 12)));
        result.IloscWydanaWZ = new decimal(ROUND(*(double*)((nint)source + 16), 6));
        result.JednostkaMiaryWZ = new string(kks((ATL.fq*)((nint)source + 24)));
        result.CenaJednWZ = new decimal(ROUND(*(double*)((nint)source + 28), 2));
        result.WartoscPozycjiWZ = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        return result;
    }

    /// <summary>
    /// Maps the shared warehouse document layout into JPKRWWartosc, using the same number, date and
    /// value offsets as gyx. The source location string sits at 36, past the offsets 24 to 32 that
    /// only gyx reads.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKRWWartosc gzb(JpkMagRwConverter* converter, SJpkDowodMagazynowy* source) {
        Sage.PL.JPK.Model.Schema.JPKRWWartosc result = new Sage.PL.JPK.Model.Schema.JPKRWWartosc();
        result.NumerRW = new string(kks((ATL.fq*)((nint)source + 4)));
        result.DataRW = gkt(*(FF_DATE*)((nint)source + 8));
        result.WartoscRW = new decimal(ROUND(*(double*)((nint)source + 12), 2));
        result.DataWydaniaRW = gkt(*(FF_DATE*)((nint)source + 20));
        result.SkadRW = new string(kks((ATL.fq*)((nint)source + 36)));
        return result;
    }

    /// <summary>
    /// Same line mapping as gyy, written into the RW field names.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKRWWiersz gzc(JpkMagRwWierszConverter* converter, SJpkDowodMagazynowyWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKRWWiersz result = new Sage.PL.JPK.Model.Schema.JPKRWWiersz();
        result.Numer2RW = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KodTowaruRW = new string(kks((ATL.fq*)((nint)source + 8)));
        result.NazwaTowaruRW = new string(kks((ATL.fq*)((nint)source + 12)));
        result.IloscWydanaRW = new decimal(ROUND(*(double*)((nint)source + 16), 6));
        result.JednostkaMiaryRW = new string(kks((ATL.fq*)((nint)source + 24)));
        result.CenaJednRW = new decimal(ROUND(*(double*)((nint)source + 28), 2));
        result.WartoscPozycjiRW = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        return result;
    }

    /// <summary>
    /// Works like gzb, and also reads the destination string at 40 after the source string at 36.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKMMWartosc gzd(JpkMagMmConverter* converter, SJpkDowodMagazynowy* source) {
        Sage.PL.JPK.Model.Schema.JPKMMWartosc result = new Sage.PL.JPK.Model.Schema.JPKMMWartosc();
        result.NumerMM = new string(kks((ATL.fq*)((nint)source + 4)));
        result.DataMM = gkt(*(FF_DATE*)((nint)source + 8));
        result.WartoscMM = new decimal(ROUND(*(double*)((nint)source + 12), 2));
        result.DataWydaniaMM = gkt(*(FF_DATE*)((nint)source + 20));
        result.SkadMM = new string(kks((ATL.fq*)((nint)source + 36)));
        result.DokadMM = new string(kks((ATL.fq*)((nint)source + 40)));
        return result;
    }

    /// <summary>
    /// Same line mapping as gyy, written into the MM field names.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKMMWiersz gze(JpkMagMmWierszConverter* converter, SJpkDowodMagazynowyWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKMMWiersz result = new Sage.PL.JPK.Model.Schema.JPKMMWiersz();
        result.Numer2MM = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KodTowaruMM = new string(kks((ATL.fq*)((nint)source + 8)));
        result.NazwaTowaruMM = new string(kks((ATL.fq*)((nint)source + 12)));
        result.IloscWydanaMM = new decimal(ROUND(*(double*)((nint)source + 16), 6));
        result.JednostkaMiaryMM = new string(kks((ATL.fq*)((nint)source + 24)));
        result.CenaJednMM = new decimal(ROUND(*(double*)((nint)source + 28), 2));
        result.WartoscPozycjiMM = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        return result;
    }

    /// <summary>
    /// Maps an account balance record into JPKZOiS. Nine string slots run every 4 bytes from 0 to
    /// 32, and eight doubles follow every 8 bytes from 36 to 92, each rounded to 2 digits. No
    /// totals are computed, so the Saldo values come straight from the record rather than from the
    /// turnover figures.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKZOiS gzf(JpkKrZOiSConverter* converter, SJpkZOiS* source) {
        Sage.PL.JPK.Model.Schema.JPKZOiS result = new Sage.PL.JPK.Model.Schema.JPKZOiS();
        result.KodKonta = new string(kks((ATL.fq*)source));
        result.OpisKonta = new string(kks((ATL.fq*)((nint)source + 4)));
        result.TypKonta = new string(kks((ATL.fq*)((nint)source + 8)));
        result.KodZespolu = new string(kks((ATL.fq*)((nint)source + 12)));
        result.OpisZespolu = new string(kks((ATL.fq*)((nint)source + 16)));
        result.KodKategorii = new string(kks((ATL.fq*)((nint)source + 20)));
        result.OpisKategorii = new string(kks((ATL.fq*)((nint)source + 24)));
        result.KodPodkategorii = new string(kks((ATL.fq*)((nint)source + 28)));
        result.OpisPodkategorii = new string(kks((ATL.fq*)((nint)source + 32)));
        result.BilansOtwarciaWinien = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        result.BilansOtwarciaMa = new decimal(ROUND(*(double*)((nint)source + 44), 2));
        result.ObrotyWinien = new decimal(ROUND(*(double*)((nint)source + 52), 2));
        result.ObrotyMa = new decimal(ROUND(*(double*)((nint)source + 60), 2));
        result.ObrotyWinienNarast = new decimal(ROUND(*(double*)((nint)source + 68), 2));
        result.ObrotyMaNarast = new decimal(ROUND(*(double*)((nint)source + 76), 2));
        result.SaldoWinien = new decimal(ROUND(*(double*)((nint)source + 84), 2));
        result.SaldoMa = new decimal(ROUND(*(double*)((nint)source + 92), 2));
        return result;
    }

    /// <summary>
    /// Maps a ledger entry into JPKKontoZapis. The Ma side mirrors the Winien side 28 bytes further
    /// on: account code at 4 and 32, amount at 8 and 36, currency amount at 16 and 44, currency
    /// code at 24 and 52, description at 28 and 56. The entry number at 0 serves both sides.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKKontoZapis gzg(JpkKrKontoZapisConverter* converter, SJpkKontoZapis* source) {
        Sage.PL.JPK.Model.Schema.JPKKontoZapis result = new Sage.PL.JPK.Model.Schema.JPKKontoZapis();
        result.NrZapisu = new string(kks((ATL.fq*)source));
        result.KodKontaWinien = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KodWalutyWinien = new string(kks((ATL.fq*)((nint)source + 24)));
        result.OpisZapisuWinien = new string(kks((ATL.fq*)((nint)source + 28)));
        result.KodKontaMa = new string(kks((ATL.fq*)((nint)source + 32)));
        result.KodWalutyMa = new string(kks((ATL.fq*)((nint)source + 52)));
        result.OpisZapisuMa = new string(kks((ATL.fq*)((nint)source + 56)));
        result.KwotaWinien = new decimal(ROUND(*(double*)((nint)source + 8), 2));
        result.KwotaWinienWaluta = new decimal(ROUND(*(double*)((nint)source + 16), 2));
        result.KwotaMa = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        result.KwotaMaWaluta = new decimal(ROUND(*(double*)((nint)source + 44), 2));
        return result;
    }

    /// <summary>
    /// Maps a journal record into JPKDziennik. It reads four strings at 0 to 12, three dates at 16,
    /// 20 and 24, two strings at 28 and 32, and one amount at 36 rounded to 2 digits.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKDziennik gzh(JpkKrDziennikConverter* converter, SJpkDziennik* source) {
        Sage.PL.JPK.Model.Schema.JPKDziennik result = new Sage.PL.JPK.Model.Schema.JPKDziennik();
        result.NrZapisuDziennika = new string(kks((ATL.fq*)source));
        result.OpisDziennika = new string(kks((ATL.fq*)((nint)source + 4)));
        result.NrDowoduKsiegowego = new string(kks((ATL.fq*)((nint)source + 8)));
        result.RodzajDowodu = new string(kks((ATL.fq*)((nint)source + 12)));
        result.DataOperacji = gkt(*(FF_DATE*)((nint)source + 16));
        result.DataDowodu = gkt(*(FF_DATE*)((nint)source + 20));
        result.DataKsiegowania = gkt(*(FF_DATE*)((nint)source + 24));
        result.KodOperatora = new string(kks((ATL.fq*)((nint)source + 28)));
        result.OpisOperacji = new string(kks((ATL.fq*)((nint)source + 32)));
        result.DziennikKwotaOperacji = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        return result;
    }

    /// <summary>
    /// Maps a VAT sales row into JPKSprzedazWiersz. Two dates at 0 and 4 come first, then four
    /// strings at 8 to 20, then 30 doubles every 8 bytes from 24 to 256, each rounded to 2 digits.
    /// No totals are computed. NrKontrahenta lives at 12, before the buyer name at 16.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKSprzedazWiersz gzi(JpkVatSprzedazConverter* converter, SJpkVatSprzedazWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKSprzedazWiersz result = new Sage.PL.JPK.Model.Schema.JPKSprzedazWiersz();
        result.DataSprzedazy = gkt(*(FF_DATE*)source);
        result.DataWystawienia = gkt(*(FF_DATE*)((nint)source + 4));
        result.NrDokumentu = new string(kks((ATL.fq*)((nint)source + 8)));
        ATL.fq* buyerName = (ATL.fq*)((nint)source + 16);
        result.NazwaNabywcy = new string(kks(buyerName));
        result.NrKontrahenta = new string(kks((ATL.fq*)((nint)source + 12)));
        result.NazwaNabywcy = new string(kks(buyerName));
        result.AdresNabywcy = new string(kks((ATL.fq*)((nint)source + 20)));
        result.NettoZwolniona = new decimal(ROUND(*(double*)((nint)source + 24), 2));
        result.NettoPoza = new decimal(ROUND(*(double*)((nint)source + 32), 2));
        result.NettoPozaUslugiUe = new decimal(ROUND(*(double*)((nint)source + 40), 2));
        result.NettoZero = new decimal(ROUND(*(double*)((nint)source + 48), 2));
        result.NettoZwrotPodrozy = new decimal(ROUND(*(double*)((nint)source + 56), 2));
        result.NettoObnizona2 = new decimal(ROUND(*(double*)((nint)source + 64), 2));
        result.VatObnizona2 = new decimal(ROUND(*(double*)((nint)source + 72), 2));
        result.NettoObnizona1 = new decimal(ROUND(*(double*)((nint)source + 80), 2));
        result.VatObnizona1 = new decimal(ROUND(*(double*)((nint)source + 88), 2));
        result.NettoPodstawowa = new decimal(ROUND(*(double*)((nint)source + 96), 2));
        result.VatPodstawowa = new decimal(ROUND(*(double*)((nint)source + 104), 2));
        result.NettoWdt = new decimal(ROUND(*(double*)((nint)source + 112), 2));
        result.NettoEksport = new decimal(ROUND(*(double*)((nint)source + 120), 2));
        result.NettoWnt = new decimal(ROUND(*(double*)((nint)source + 128), 2));
        result.VatWnt = new decimal(ROUND(*(double*)((nint)source + 136), 2));
        result.NettoUproszczona = new decimal(ROUND(*(double*)((nint)source + 144), 2));
        result.VatUproszczona = new decimal(ROUND(*(double*)((nint)source + 152), 2));
        result.NettoImportUslugNieUe = new decimal(ROUND(*(double*)((nint)source + 160), 2));
        result.VatImportUslugNieUe = new decimal(ROUND(*(double*)((nint)source + 168), 2));
        result.NettoImportUslugUe = new decimal(ROUND(*(double*)((nint)source + 176), 2));
        result.VatImportUslugUe = new decimal(ROUND(*(double*)((nint)source + 184), 2));
        result.NettoSprzedazOo = new decimal(ROUND(*(double*)((nint)source + 192), 2));
        result.NettoDostawaImport = new decimal(ROUND(*(double*)((nint)source + 200), 2));
        result.VatDostawaImport = new decimal(ROUND(*(double*)((nint)source + 208), 2));
        result.NettoZakupOo = new decimal(ROUND(*(double*)((nint)source + 216), 2));
        result.VatZakupOo = new decimal(ROUND(*(double*)((nint)source + 224), 2));
        result.VatSpisZNatury = new decimal(ROUND(*(double*)((nint)source + 232), 2));
        result.VatZwrotZakupKas = new decimal(ROUND(*(double*)((nint)source + 240), 2));
        result.VatSrodkiTransportuWnt = new decimal(ROUND(*(double*)((nint)source + 248), 2));
        result.VatPaliwaSilnikoweWnt = new decimal(ROUND(*(double*)((nint)source + 256), 2));
        return result;
    }

    /// <summary>
    /// Maps a VAT purchase row into JPKZakupWiersz. Unlike the sales row, the issuer's name,
    /// address and ID and the invoice number are strings at 0, 4, 8 and 12, and the two dates
    /// follow at 16 and 20. Eight amounts run every 8 bytes from 24 to 80, each rounded to 2
    /// digits. The assignments are not in record order, so only the offsets show the layout.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKZakupWiersz gzj(JpkVatZakupConverter* converter, SJpkVatZakupWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKZakupWiersz result = new Sage.PL.JPK.Model.Schema.JPKZakupWiersz();
        result.DataZakupu = gkt(*(FF_DATE*)((nint)source + 16));
        result.DataWplywuFaktury = gkt(*(FF_DATE*)((nint)source + 20));
        result.NrFaktury = new string(kks((ATL.fq*)((nint)source + 12)));
        result.NrIdWystawcy = new string(kks((ATL.fq*)((nint)source + 8)));
        result.NazwaWystawcy = new string(kks((ATL.fq*)source));
        result.AdresWystawcy = new string(kks((ATL.fq*)((nint)source + 4)));
        result.NettoSrodkiTrwale = new decimal(ROUND(*(double*)((nint)source + 24), 2));
        result.VatSrodkiTrwale = new decimal(ROUND(*(double*)((nint)source + 32), 2));
        result.NettoTowaryUslugi = new decimal(ROUND(*(double*)((nint)source + 40), 2));
        result.VatTowaryUslugi = new decimal(ROUND(*(double*)((nint)source + 48), 2));
        result.KorektaSrodkiTrwale = new decimal(ROUND(*(double*)((nint)source + 56), 2));
        result.KorektaTowaryUslugi = new decimal(ROUND(*(double*)((nint)source + 64), 2));
        result.UlgaZleDlugi = new decimal(ROUND(*(double*)((nint)source + 72), 2));
        result.KorektaUlgaZleDlugi = new decimal(ROUND(*(double*)((nint)source + 80), 2));
        return result;
    }

    /// <summary>
    /// Maps one bank statement line: a date at 0, two strings at 4 and 8, and an amount at 12
    /// rounded to 2 digits.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKWyciagWiersz gzk(JpkWbConverter* converter, SJpkWyciagWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKWyciagWiersz result = new Sage.PL.JPK.Model.Schema.JPKWyciagWiersz();
        result.DataOperacji = gkt(*(FF_DATE*)source);
        result.NazwaPodmiotu = new string(kks((ATL.fq*)((nint)source + 4)));
        result.OpisOperacji = new string(kks((ATL.fq*)((nint)source + 8)));
        result.KwotaOperacji = new decimal(ROUND(*(double*)((nint)source + 12), 2));
        return result;
    }

    /// <summary>
    /// Only the opening balance, the double at offset 0, is set; every other JPKSalda member keeps
    /// its default.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKSalda gzl(JpkWbSaldoConverter* converter, SJpkSaldo* source) {
        Sage.PL.JPK.Model.Schema.JPKSalda result = new Sage.PL.JPK.Model.Schema.JPKSalda();
        result.SaldoPoczatkowe = new decimal(ROUND(*(double*)source, 2));
        return result;
    }

    /// <summary>
    /// Four consecutive doubles at 0, 8, 16 and 24, each rounded to 2 digits, fill the yearly
    /// figures; nothing is derived.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPKPIRInfo gzm(JpkKpirInfoConverter* converter, SJpkKpirInfo* source) {
        Sage.PL.JPK.Model.Schema.JPKPKPIRInfo result = new Sage.PL.JPK.Model.Schema.JPKPKPIRInfo();
        result.SpisZNaturyPoczatekRoku = new decimal(ROUND(*(double*)source, 2));
        result.SpisZNaturyKoniecRoku = new decimal(ROUND(*(double*)((nint)source + 8), 2));
        result.KosztyUzyskania = new decimal(ROUND(*(double*)((nint)source + 16), 2));
        result.OsiagnietyDochod = new decimal(ROUND(*(double*)((nint)source + 24), 2));
        return result;
    }

    /// <summary>
    /// The amount at 4 directly follows the 4-byte date at 0.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPKPIRSpis gzn(JpkKpirSpisConverter* converter, SJpkKpirSpis* source) {
        Sage.PL.JPK.Model.Schema.JPKPKPIRSpis result = new Sage.PL.JPK.Model.Schema.JPKPKPIRSpis();
        result.DataSpisu = gkt(*(FF_DATE*)source);
        result.WartoscSpisu = new decimal(ROUND(*(double*)((nint)source + 4), 2));
        return result;
    }

    /// <summary>
    /// Maps a ledger row into JPKPKPIRWiersz. The record holds a date at 0, four strings at 4 to
    /// 16, eight doubles from 20 to 76 and two strings at 84 and 88.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKPKPIRWiersz gzo(JpkKpirConverter* converter, SJpkKpirWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKPKPIRWiersz result = new Sage.PL.JPK.Model.Schema.JPKPKPIRWiersz();
        result.DataZdarzenia = gkt(*(FF_DATE*)source);
        result.NrDowodu = new string(kks((ATL.fq*)((nint)source + 4)));
        result.KontrahentFirma = new string(kks((ATL.fq*)((nint)source + 8)));
        result.KontrahentAdres = new string(kks((ATL.fq*)((nint)source + 12)));
        result.OpisZdarzenia = new string(kks((ATL.fq*)((nint)source + 16)));
        result.PrzychodTowaryUslugi = new decimal(ROUND(*(double*)((nint)source + 20), 2));
        result.PrzychodPozostale = new decimal(ROUND(*(double*)((nint)source + 28), 2));
        // The income total is the sum of the two already-rounded parts, not a rounding of the raw
        // sum. Parts of 1.004 and 1.004 each become 1.00 and give 2.00, while 2.008 rounded would
        // give 2.01. WydatkiRazem below follows the same rule but adds only wages and other
        // expenses, leaving out ZakupTowaryHandlowe and KosztyUboczneZakupu.
        result.PrzychodRazem = result.PrzychodTowaryUslugi + result.PrzychodPozostale;
        result.ZakupTowaryHandlowe = new decimal(ROUND(*(double*)((nint)source + 36), 2));
        result.KosztyUboczneZakupu = new decimal(ROUND(*(double*)((nint)source + 44), 2));
        result.WydatkiWynagrodzenia = new decimal(ROUND(*(double*)((nint)source + 52), 2));
        result.WydatkiPozostale = new decimal(ROUND(*(double*)((nint)source + 60), 2));
        result.WydatkiRazem = result.WydatkiWynagrodzenia + result.WydatkiPozostale;
        result.WydatkiPoleWolne = new decimal(ROUND(*(double*)((nint)source + 68), 2));
        result.WartoscKosztu = new decimal(ROUND(*(double*)((nint)source + 76), 2));
        result.OpisKosztu = new string(kks((ATL.fq*)((nint)source + 84)));
        result.Uwagi = new string(kks((ATL.fq*)((nint)source + 88)));
        return result;
    }

    /// <summary>
    /// Maps a revenue row into JPKEWPWiersz. It reads three dates at 0, 4 and 8, a document number
    /// at 12, and six amounts every 8 bytes from 16 to 56, each rounded to 2 digits.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Schema.JPKEWPWiersz gzp(JpkEwpConverter* converter, SJpkEwpWiersz* source) {
        Sage.PL.JPK.Model.Schema.JPKEWPWiersz result = new Sage.PL.JPK.Model.Schema.JPKEWPWiersz();
        result.DataWpisu = gkt(*(FF_DATE*)source);
        result.DataPrzychodu = gkt(*(FF_DATE*)((nint)source + 4));
        result.DataOtrzymaniaPrzychodu = gkt(*(FF_DATE*)((nint)source + 8));
        result.NrDowodu = new string(kks((ATL.fq*)((nint)source + 12)));
        result.KwotaStawki20 = new decimal(ROUND(*(double*)((nint)source + 16), 2));
        result.KwotaStawki17 = new decimal(ROUND(*(double*)((nint)source + 24), 2));
        result.KwotaStawki10 = new decimal(ROUND(*(double*)((nint)source + 32), 2));
        result.KwotaStawki8 = new decimal(ROUND(*(double*)((nint)source + 40), 2));
        result.KwotaStawki5 = new decimal(ROUND(*(double*)((nint)source + 48), 2));
        result.KwotaStawki3 = new decimal(ROUND(*(double*)((nint)source + 56), 2));
        // The total is summed from the six rounded amounts, so it matches what the row shows:
        // 10.00 and 5.50 with the rest zero give 15.50. A new amount field has to be added here as
        // well, or the total will leave it out.
        result.OgolemPrzychody = result.KwotaStawki20 + result.KwotaStawki17 + result.KwotaStawki10 + result.KwotaStawki8 + result.KwotaStawki5 + result.KwotaStawki3;
        return result;
    }

    /// <summary>
    /// Maps a stored report record into JpkReportRecord. The int Id at 0 is read directly, and
    /// strings at 4 to 16 and dates at 20 and 24 follow 4-byte steps. The 2-byte purpose value at
    /// 28 shifts the remaining fields to 30, 34 and 38, so the layout is packed from there on.
    /// </summary>
    internal static unsafe Sage.PL.JPK.Model.Domain.JpkReportRecord gzq(JpkRecordConverter* converter, SJpkRaport* source) {
        Sage.PL.JPK.Model.Domain.JpkReportRecord result = new Sage.PL.JPK.Model.Domain.JpkReportRecord();
        result.Id = *(int*)source;
        result.FileName = new string(kks((ATL.fq*)((nint)source + 4)));
        result.FilePath = new string(kks((ATL.fq*)((nint)source + 8)));
        result.FormCode = new string(kks((ATL.fq*)((nint)source + 12)));
        result.Module = new string(kks((ATL.fq*)((nint)source + 16)));
        result.FromDate = gkt(*(FF_DATE*)((nint)source + 20));
        result.ToDate = gkt(*(FF_DATE*)((nint)source + 24));
        // The 16-bit value is read unsigned, then cast to short and to int, so it is
        // sign-extended: a stored 0xFFFF becomes -1, while 0x0005 stays 5. The cast to
        // JpkSubmittingPurpose has no range check, so a number with no named member passes through
        // unchanged.
        result.SubmittingPurpose = (Sage.PL.JPK.Model.Domain.JpkSubmittingPurpose)((int)((short)(*(ushort*)((nint)source + 28))));
        result.TaxPayerName = new string(kks((ATL.fq*)((nint)source + 30)));
        result.TaxPayerNip = new string(kks((ATL.fq*)((nint)source + 34)));
        result.CreatedDate = gkt(*(FF_DATE*)((nint)source + 38));
        return result;
    }
}
