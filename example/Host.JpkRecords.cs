// JPK records: the host fills a native record and passes it, with its converter object, to the
// library's converter; the result is printed.
using System;
using System.Collections.Generic;
using System.Linq;

internal static unsafe partial class Host
{
    /// <summary>
    /// Registration happens when the static field initialises.
    /// </summary>
    private static readonly bool jpkRecordCommands = Register("jpk-record", JpkRecord);

    /// <summary>
    /// Each KIND maps to one library call. Its lambda casts the two raw pointers to that kind's
    /// converter and record struct. Several kinds share a struct with different converters:
    /// pz-wiersz, wz-wiersz, rw-wiersz and mm-wiersz all use SJpkDowodMagazynowyWiersz. The
    /// record's fields must therefore follow the layout of that struct.
    /// </summary>
    private static readonly Dictionary<string, Func<IntPtr, IntPtr, object>> jpkConverters = new Dictionary<string, Func<IntPtr, IntPtr, object>>
    {
        ["sprzedaz"] = (c, r) => Module1.gzi((JpkVatSprzedazConverter*)c, (SJpkVatSprzedazWiersz*)r),
        ["zakup"] = (c, r) => Module1.gzj((JpkVatZakupConverter*)c, (SJpkVatZakupWiersz*)r),
        ["podmiot"] = (c, r) => Module1.gyu((JpkPodmiotConverter*)c, (SJpkPodmiot*)r),
        ["pz"] = (c, r) => Module1.gyx((JpkMagPzConverter*)c, (SJpkDowodMagazynowy*)r),
        ["pz-wiersz"] = (c, r) => Module1.gyy((JpkMagPzWierszConverter*)c, (SJpkDowodMagazynowyWiersz*)r),
        ["wz-wiersz"] = (c, r) => Module1.gza((JpkMagWzWierszConverter*)c, (SJpkDowodMagazynowyWiersz*)r),
        ["rw"] = (c, r) => Module1.gzb((JpkMagRwConverter*)c, (SJpkDowodMagazynowy*)r),
        ["rw-wiersz"] = (c, r) => Module1.gzc((JpkMagRwWierszConverter*)c, (SJpkDowodMagazynowyWiersz*)r),
        ["mm"] = (c, r) => Module1.gzd((JpkMagMmConverter*)c, (SJpkDowodMagazynowy*)r),
        ["mm-wiersz"] = (c, r) => Module1.gze((JpkMagMmWierszConverter*)c, (SJpkDowodMagazynowyWiersz*)r),
        ["zois"] = (c, r) => Module1.gzf((JpkKrZOiSConverter*)c, (SJpkZOiS*)r),
        ["konto-zapis"] = (c, r) => Module1.gzg((JpkKrKontoZapisConverter*)c, (SJpkKontoZapis*)r),
        ["dziennik"] = (c, r) => Module1.gzh((JpkKrDziennikConverter*)c, (SJpkDziennik*)r),
        ["wyciag"] = (c, r) => Module1.gzk((JpkWbConverter*)c, (SJpkWyciagWiersz*)r),
        ["salda"] = (c, r) => Module1.gzl((JpkWbSaldoConverter*)c, (SJpkSaldo*)r),
        ["pkpir-info"] = (c, r) => Module1.gzm((JpkKpirInfoConverter*)c, (SJpkKpirInfo*)r),
        ["pkpir-spis"] = (c, r) => Module1.gzn((JpkKpirSpisConverter*)c, (SJpkKpirSpis*)r),
        ["pkpir-wiersz"] = (c, r) => Module1.gzo((JpkKpirConverter*)c, (SJpkKpirWiersz*)r),
        ["ewp"] = (c, r) => Module1.gzp((JpkEwpConverter*)c, (SJpkEwpWiersz*)r),
        ["raport"] = (c, r) => Module1.gzq((JpkRecordConverter*)c, (SJpkRaport*)r),
    };

    /// <summary>jpk-record KIND FIELD...: converts the record built from the fields and prints it.</summary>
    private static void JpkRecord(string[] args)
    {
        Func<IntPtr, IntPtr, object> convert;
        // A missing or unknown KIND prints the usage line, listing the keys in dictionary order,
        // and nothing is allocated.
        if (args.Length == 0 || !jpkConverters.TryGetValue(args[0], out convert))
        {
            Console.WriteLine("usage: jpk-record KIND OFFSET:TYPE=VALUE...; kinds: " + string.Join(", ", jpkConverters.Keys));
            return;
        }
        // The converter is a bare 16-byte block from Module1.@new; its contents are not set here.
        void* converter = Module1.@new(16u);
        byte* record = Record(args.Skip(1));
        // The result is printed before both blocks are released, while the record and converter
        // still exist.
        Print(convert((IntPtr)converter, (IntPtr)record));
        Module1.delete(record);
        Module1.delete(converter);
    }
}
