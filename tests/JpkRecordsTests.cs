/*
 * Tests that build one native record per command from byte-offset arguments and check what the
 * library's converters print. Each argument gives an offset, a type letter and a value, and each
 * expected line pairs a field name with its formatted value. Amounts print with two decimals, and
 * ties round away from zero. A quantity keeps six decimals. Totals are sums of chosen offsets, so
 * every test shows which offsets feed each total.
 */
using System.Linq;
using Xunit;

/// <summary>The host's `jpk-record KIND FIELD...` through the library's converters.</summary>
public class JpkRecordsTests
{
    private static string[] Lines(params string[] args)
    {
        // Prefixes jpk-record so each test passes only the kind and its field arguments.
        return HostRun.Run(new[] { "jpk-record" }.Concat(args).ToArray()).Split('\n');
    }

    [Fact]
    public void VatRegisterRows()
    {
        string[] sale = Lines("sprzedaz", "0:d=2017-03-01", "4:d=2017-03-05", "8:s=FV/1/2017", "12:s=K1", "16:s=Firma A",
            "20:s=Warszawa", "96:f=100.5", "104:f=23.125");
        Assert.Equal(new[] { "DataSprzedazy 2017-03-01", "DataWystawienia 2017-03-05", "NrDokumentu FV/1/2017", "NrKontrahenta K1",
            "NazwaNabywcy Firma A", "AdresNabywcy Warszawa" }, sale.Take(6));
        Assert.Contains("NettoPodstawowa 100.50", sale);
        // 23.125 is exact in binary, yet it prints 23.13, so the tie rounds away from zero and not
        // to even.
        Assert.Contains("VatPodstawowa 23.13", sale);
        // All 28 amount fields that were not given print as 0.00.
        Assert.Equal(28, sale.Count(l => l.EndsWith(" 0.00")));
        string[] purchase = Lines("zakup", "0:s=Dostawca B", "4:s=Krakow", "8:s=PL123", "12:s=FZ/9", "16:d=2017-02-10",
            "20:d=2017-02-12", "40:f=200", "48:f=46.004");
        Assert.Contains("NazwaWystawcy Dostawca B", purchase);
        Assert.Contains("NrIdWystawcy PL123", purchase);
        Assert.Contains("NrFaktury FZ/9", purchase);
        Assert.Contains("DataZakupu 2017-02-10", purchase);
        Assert.Contains("DataWplywuFaktury 2017-02-12", purchase);
        Assert.Contains("NettoTowaryUslugi 200.00", purchase);
        // 46.004 rounds down to 46.00.
        Assert.Contains("VatTowaryUslugi 46.00", purchase);
    }

    [Fact]
    public void EntityHeaderCopiesIdentifierAndReadsEmail()
    {
        string[] lines = Lines("podmiot", "0:s=Firma SA", "4:s=5260001234", "8:s=012345678", "12:s=biuro@firma.pl",
            "16:s=PL", "32:s=Prosta", "44:s=Warszawa");
        // The identifier fields print indented under IdentyfikatorPodmiotu:, while NIP, PelnaNazwa
        // and Email print at the top level.
        Assert.Contains("IdentyfikatorPodmiotu:", lines);
        Assert.Contains("  REGON 012345678", lines);
        Assert.Contains("  Ulica Prosta", lines);
        Assert.Contains("  Miejscowosc Warszawa", lines);
        Assert.Contains("NIP 5260001234", lines);
        Assert.Contains("PelnaNazwa Firma SA", lines);
        Assert.Contains("Email biuro@firma.pl", lines);
    }

    [Fact]
    public void WarehouseDocuments()
    {
        string[] pz = Lines("pz", "4:s=PZ/1", "8:d=2017-02-01", "12:f=99.999", "20:d=2017-02-02", "24:s=Dostawca", "28:s=FV/7", "32:d=2017-01-31");
        Assert.Contains("NumerPZ PZ/1", pz);
        // 99.999 rounds up to 100.00.
        Assert.Contains("WartoscPZ 100.00", pz);
        Assert.Contains("NumerFaPZ FV/7", pz);
        Assert.Contains("DataFaPZ 2017-01-31", pz);
        string[] line = Lines("wz-wiersz", "4:s=WZ/3", "16:f=2.1234567", "24:s=szt", "28:f=9.999");
        // The quantity keeps six decimals: 2.1234567 becomes 2.123457. The unit price 9.999 still
        // rounds to 10.00.
        Assert.Contains("IloscWydanaWZ 2.123457", line);
        Assert.Contains("CenaJednWZ 10.00", line);
        string[] mm = Lines("mm", "4:s=MM/2", "36:s=Magazyn A", "40:s=Magazyn B");
        Assert.Contains("SkadMM Magazyn A", mm);
        Assert.Contains("DokadMM Magazyn B", mm);
    }

    [Fact]
    public void PzWithoutInvoiceNumberLeavesInvoiceFieldsAtDefaults()
    {
        string[] pz = Lines("pz", "4:s=PZ/2", "32:d=2017-01-31");
        // With no invoice number, the invoice date at offset 32 is not copied either, so both
        // fields keep their defaults.
        Assert.Contains("NumerFaPZ (null)", pz);
        Assert.Contains("DataFaPZ 0001-01-01", pz);
    }

    [Fact]
    public void AccountingBooks()
    {
        string[] posting = Lines("konto-zapis", "0:s=Z/1", "4:s=201", "8:f=10", "32:s=700", "36:f=11", "44:f=12");
        Assert.Contains("KodKontaWinien 201", posting);
        Assert.Contains("KwotaWinien 10.00", posting);
        Assert.Contains("KodKontaMa 700", posting);
        Assert.Contains("KwotaMa 11.00", posting);
        Assert.Contains("KwotaMaWaluta 12.00", posting);
        string[] journal = Lines("dziennik", "16:d=2017-01-02", "20:d=2017-01-03", "24:d=2017-01-04", "36:f=5.5");
        Assert.Contains("DataOperacji 2017-01-02", journal);
        // The booking date comes from offset 24; offset 20 is not printed as it.
        Assert.Contains("DataKsiegowania 2017-01-04", journal);
        Assert.Contains("DziennikKwotaOperacji 5.50", journal);
        Assert.Contains("SaldoMa 3.00", Lines("zois", "0:s=100", "92:f=3"));
    }

    [Fact]
    public void BankStatement()
    {
        string[] lines = Lines("wyciag", "0:d=2017-04-01", "4:s=Bank", "8:s=Przelew", "12:f=-15.375");
        Assert.Contains("DataOperacji 2017-04-01", lines);
        Assert.Contains("OpisOperacji Przelew", lines);
        Assert.Contains("KwotaOperacji -15.38", lines);
        Assert.Contains("SaldoPoczatkowe 7.00", Lines("salda", "0:f=7"));
    }

    [Fact]
    public void RevenueAndExpenseBookTotals()
    {
        string[] lines = Lines("pkpir-wiersz", "0:d=2017-03-01", "20:f=10.1", "28:f=2.25", "36:f=100", "52:f=5", "60:f=1.5");
        // 10.1 + 2.25 = 12.35 and 5 + 1.5 = 6.50. The 100 at offset 36 goes into neither total.
        Assert.Contains("PrzychodRazem 12.35", lines);
        Assert.Contains("WydatkiRazem 6.50", lines);
        Assert.Contains("WartoscSpisu 8.00", Lines("pkpir-spis", "0:d=2017-12-31", "4:f=8"));
        Assert.Contains("OsiagnietyDochod 4.00", Lines("pkpir-info", "24:f=4"));
    }

    [Fact]
    public void LumpSumRegisterTotal()
    {
        string[] lines = Lines("ewp", "12:s=R/1", "16:f=100", "24:f=50.5", "56:f=25.25");
        Assert.Contains("NrDowodu R/1", lines);
        // 100 + 50.5 + 25.25 = 175.75, from offsets 16, 24 and 56.
        Assert.Contains("OgolemPrzychody 175.75", lines);
    }

    [Fact]
    public void StoredReportRecord()
    {
        string[] lines = Lines("raport", "0:i=7", "4:s=jpk.xml", "28:h=-1", "30:s=Firma", "34:s=123", "38:d=2017-05-06");
        Assert.Contains("Id 7", lines);
        Assert.Contains("FileName jpk.xml", lines);
        // The value at offset 28 prints back unchanged as -1.
        Assert.Contains("SubmittingPurpose -1", lines);
        Assert.Contains("TaxPayerName Firma", lines);
        Assert.Contains("TaxPayerNip 123", lines);
        Assert.Contains("CreatedDate 2017-05-06", lines);
    }
}
