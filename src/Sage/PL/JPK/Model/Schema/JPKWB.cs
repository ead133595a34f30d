/*
 * Holds bank statement data as plain classes: one statement line and an opening balance, neither
 * computed from the other.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>One bank statement line.</summary>
    public class JPKWyciagWiersz
    {
        public DateTime DataOperacji { get; set; }
        public string NazwaPodmiotu { get; set; }
        public string OpisOperacji { get; set; }
        public decimal KwotaOperacji { get; set; }
    }

    public class JPKSalda
    {
        public decimal SaldoPoczatkowe { get; set; }
    }
}
