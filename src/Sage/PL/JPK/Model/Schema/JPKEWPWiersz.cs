/*
 * Holds one row of the lump-sum register as plain settable properties, with no checks and no
 * logic.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>One row of the lump-sum revenue register.</summary>
    public class JPKEWPWiersz
    {
        public DateTime DataWpisu { get; set; }
        public DateTime DataPrzychodu { get; set; }
        public DateTime DataOtrzymaniaPrzychodu { get; set; }
        public string NrDowodu { get; set; }
        public decimal KwotaStawki20 { get; set; }
        public decimal KwotaStawki17 { get; set; }
        public decimal KwotaStawki10 { get; set; }
        public decimal KwotaStawki8 { get; set; }
        public decimal KwotaStawki5 { get; set; }
        public decimal KwotaStawki3 { get; set; }
        /// <summary>
        /// Nothing here adds up the per-rate amounts into OgolemPrzychody; the code that fills the
        /// row sets it, and an unset value reads 0.
        /// </summary>
        public decimal OgolemPrzychody { get; set; }
    }
}
