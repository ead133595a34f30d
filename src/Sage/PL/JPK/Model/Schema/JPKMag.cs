/*
 * Holds warehouse document data as plain property bags. Header classes carry a document number,
 * dates and a total value; row classes carry an item code, name, quantity, unit, unit price and
 * line value. No object reference joins a row to a header; each row has its own Numer2 string
 * instead. No class here computes or checks anything.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>Goods receipt (PZ) header.</summary>
    public class JPKPZWartosc
    {
        public string NumerPZ { get; set; }
        public DateTime DataPZ { get; set; }
        public decimal WartoscPZ { get; set; }
        public DateTime DataOtrzymaniaPZ { get; set; }
        public string Dostawca { get; set; }
        public string NumerFaPZ { get; set; }
        public DateTime DataFaPZ { get; set; }
    }

    /// <summary>
    /// One line of a PZ document. Its fields mirror the other row classes, with a PZ suffix.
    /// </summary>
    public class JPKPZWiersz
    {
        public string Numer2PZ { get; set; }
        public string KodTowaruPZ { get; set; }
        public string NazwaTowaruPZ { get; set; }
        public decimal IloscPrzyjetaPZ { get; set; }
        public string JednostkaMiaryPZ { get; set; }
        public decimal CenaJednPZ { get; set; }
        /// <summary>
        /// Stored as given, not computed. With IloscPrzyjetaPZ 3 and CenaJednPZ 2.50, nothing here
        /// makes this 7.50.
        /// </summary>
        public decimal WartoscPozycjiPZ { get; set; }
    }

    /// <summary>
    /// One line of a WZ document, shaped like the PZ row.
    /// </summary>
    public class JPKWZWiersz
    {
        public string Numer2WZ { get; set; }
        public string KodTowaruWZ { get; set; }
        public string NazwaTowaruWZ { get; set; }
        public decimal IloscWydanaWZ { get; set; }
        public string JednostkaMiaryWZ { get; set; }
        public decimal CenaJednWZ { get; set; }
        public decimal WartoscPozycjiWZ { get; set; }
    }

    /// <summary>Internal issue (RW) header.</summary>
    public class JPKRWWartosc
    {
        public string NumerRW { get; set; }
        public DateTime DataRW { get; set; }
        public decimal WartoscRW { get; set; }
        public DateTime DataWydaniaRW { get; set; }
        public string SkadRW { get; set; }
    }

    /// <summary>
    /// One line of an RW document, shaped like the PZ and WZ rows.
    /// </summary>
    public class JPKRWWiersz
    {
        public string Numer2RW { get; set; }
        public string KodTowaruRW { get; set; }
        public string NazwaTowaruRW { get; set; }
        public decimal IloscWydanaRW { get; set; }
        public string JednostkaMiaryRW { get; set; }
        public decimal CenaJednRW { get; set; }
        public decimal WartoscPozycjiRW { get; set; }
    }

    /// <summary>Transfer between locations (MM) header.</summary>
    public class JPKMMWartosc
    {
        public string NumerMM { get; set; }
        public DateTime DataMM { get; set; }
        public decimal WartoscMM { get; set; }
        public DateTime DataWydaniaMM { get; set; }
        public string SkadMM { get; set; }
        /// <summary>
        /// SkadMM and DokadMM are free text, and nothing checks their values against each other.
        /// </summary>
        public string DokadMM { get; set; }
    }

    /// <summary>
    /// One line of an MM document, with the same seven fields as the other rows.
    /// </summary>
    public class JPKMMWiersz
    {
        public string Numer2MM { get; set; }
        public string KodTowaruMM { get; set; }
        public string NazwaTowaruMM { get; set; }
        public decimal IloscWydanaMM { get; set; }
        public string JednostkaMiaryMM { get; set; }
        public decimal CenaJednMM { get; set; }
        public decimal WartoscPozycjiMM { get; set; }
    }
}
