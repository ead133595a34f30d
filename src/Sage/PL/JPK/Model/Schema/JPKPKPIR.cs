/*
 * Carries the revenue and expense book data as plain classes: a yearly summary, stocktaking
 * entries and one class per book row. Nothing here computes totals, so the yearly figures and the
 * row sums are whatever the filling code sets.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>Yearly summary of the revenue and expense book.</summary>
    public class JPKPKPIRInfo
    {
        public decimal SpisZNaturyPoczatekRoku { get; set; }
        public decimal SpisZNaturyKoniecRoku { get; set; }
        public decimal KosztyUzyskania { get; set; }
        public decimal OsiagnietyDochod { get; set; }
    }

    /// <summary>One stocktaking entry.</summary>
    public class JPKPKPIRSpis
    {
        public DateTime DataSpisu { get; set; }
        public decimal WartoscSpisu { get; set; }
    }

    /// <summary>One row of the revenue and expense book.</summary>
    public class JPKPKPIRWiersz
    {
        public DateTime DataZdarzenia { get; set; }
        public string NrDowodu { get; set; }
        public string KontrahentFirma { get; set; }
        public string KontrahentAdres { get; set; }
        public string OpisZdarzenia { get; set; }
        public decimal PrzychodTowaryUslugi { get; set; }
        public decimal PrzychodPozostale { get; set; }
        /// <summary>
        /// PrzychodRazem is stored, not summed. A row with 100 and 20 in the two revenue columns
        /// keeps whatever total was assigned, or 0 if none was.
        /// </summary>
        public decimal PrzychodRazem { get; set; }
        public decimal ZakupTowaryHandlowe { get; set; }
        public decimal KosztyUboczneZakupu { get; set; }
        public decimal WydatkiWynagrodzenia { get; set; }
        public decimal WydatkiPozostale { get; set; }
        /// <summary>
        /// WydatkiRazem is likewise a set value, not the sum of the expense columns above it.
        /// </summary>
        public decimal WydatkiRazem { get; set; }
        public decimal WydatkiPoleWolne { get; set; }
        public decimal WartoscKosztu { get; set; }
        public string OpisKosztu { get; set; }
        public string Uwagi { get; set; }
    }
}
