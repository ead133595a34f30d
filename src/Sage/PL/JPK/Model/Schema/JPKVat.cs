/*
 * Holds one row of each VAT register as plain data. The sales row has a net amount per kind of
 * supply and, for many of them, a matching VAT amount. The purchase row splits net and VAT between
 * two groups and adds separate correction amounts. Nothing checks a VAT figure against its net
 * figure, and no row totals are kept.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>One row of the sales VAT register.</summary>
    public class JPKSprzedazWiersz
    {
        public DateTime DataSprzedazy { get; set; }
        public DateTime DataWystawienia { get; set; }
        public string NrDokumentu { get; set; }
        public string NrKontrahenta { get; set; }
        public string NazwaNabywcy { get; set; }
        public string AdresNabywcy { get; set; }
        /// <summary>
        /// The first five net columns have no VAT partner in this class. From NettoObnizona2 on,
        /// most net fields are followed by their VAT field.
        /// </summary>
        public decimal NettoZwolniona { get; set; }
        public decimal NettoPoza { get; set; }
        public decimal NettoPozaUslugiUe { get; set; }
        public decimal NettoZero { get; set; }
        public decimal NettoZwrotPodrozy { get; set; }
        public decimal NettoObnizona2 { get; set; }
        public decimal VatObnizona2 { get; set; }
        public decimal NettoObnizona1 { get; set; }
        public decimal VatObnizona1 { get; set; }
        public decimal NettoPodstawowa { get; set; }
        public decimal VatPodstawowa { get; set; }
        public decimal NettoWdt { get; set; }
        public decimal NettoEksport { get; set; }
        public decimal NettoWnt { get; set; }
        public decimal VatWnt { get; set; }
        public decimal NettoUproszczona { get; set; }
        public decimal VatUproszczona { get; set; }
        public decimal NettoImportUslugNieUe { get; set; }
        public decimal VatImportUslugNieUe { get; set; }
        public decimal NettoImportUslugUe { get; set; }
        public decimal VatImportUslugUe { get; set; }
        public decimal NettoSprzedazOo { get; set; }
        public decimal NettoDostawaImport { get; set; }
        public decimal VatDostawaImport { get; set; }
        public decimal NettoZakupOo { get; set; }
        public decimal VatZakupOo { get; set; }
        /// <summary>
        /// The last four amounts are VAT figures with no net field beside them.
        /// </summary>
        public decimal VatSpisZNatury { get; set; }
        public decimal VatZwrotZakupKas { get; set; }
        public decimal VatSrodkiTransportuWnt { get; set; }
        public decimal VatPaliwaSilnikoweWnt { get; set; }
    }

    /// <summary>One row of the purchase VAT register.</summary>
    public class JPKZakupWiersz
    {
        public string NazwaWystawcy { get; set; }
        public string AdresWystawcy { get; set; }
        public string NrIdWystawcy { get; set; }
        public string NrFaktury { get; set; }
        /// <summary>
        /// Both dates are kept separately, and an unset one reads DateTime.MinValue.
        /// </summary>
        public DateTime DataZakupu { get; set; }
        public DateTime DataWplywuFaktury { get; set; }
        public decimal NettoSrodkiTrwale { get; set; }
        public decimal VatSrodkiTrwale { get; set; }
        public decimal NettoTowaryUslugi { get; set; }
        public decimal VatTowaryUslugi { get; set; }
        /// <summary>
        /// The four amounts from here on are separate values; nothing here ties them to the net or
        /// VAT figures above.
        /// </summary>
        public decimal KorektaSrodkiTrwale { get; set; }
        public decimal KorektaTowaryUslugi { get; set; }
        public decimal UlgaZleDlugi { get; set; }
        public decimal KorektaUlgaZleDlugi { get; set; }
    }
}
