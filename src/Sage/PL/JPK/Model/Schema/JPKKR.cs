/*
 * Carries the trial balance, posting and journal data as plain classes: one per account, one per
 * posting and one per journal entry. The classes hold no references to one another and compute
 * nothing. Every value is whatever the filling code assigns: unset strings stay null, decimals 0
 * and dates DateTime.MinValue.
 */
using System;

namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>One account of the trial balance (ZOiS).</summary>
    public class JPKZOiS
    {
        public string KodKonta { get; set; }
        public string OpisKonta { get; set; }
        public string TypKonta { get; set; }
        public string KodZespolu { get; set; }
        public string OpisZespolu { get; set; }
        public string KodKategorii { get; set; }
        public string OpisKategorii { get; set; }
        public string KodPodkategorii { get; set; }
        public string OpisPodkategorii { get; set; }
        /// <summary>
        /// The eight amounts from here on come in Winien/Ma pairs. None is derived from another
        /// here, so a caller must set each one it needs.
        /// </summary>
        public decimal BilansOtwarciaWinien { get; set; }
        public decimal BilansOtwarciaMa { get; set; }
        public decimal ObrotyWinien { get; set; }
        public decimal ObrotyMa { get; set; }
        public decimal ObrotyWinienNarast { get; set; }
        public decimal ObrotyMaNarast { get; set; }
        public decimal SaldoWinien { get; set; }
        public decimal SaldoMa { get; set; }
    }

    /// <summary>One posting on the debit and credit accounts.</summary>
    public class JPKKontoZapis
    {
        public string NrZapisu { get; set; }
        public string KodKontaWinien { get; set; }
        /// <summary>
        /// Each side of the posting carries its own account code, amount, currency amount and
        /// currency code. The class does not compare KwotaWinien with KwotaMa.
        /// </summary>
        public decimal KwotaWinien { get; set; }
        public decimal KwotaWinienWaluta { get; set; }
        public string KodWalutyWinien { get; set; }
        public string OpisZapisuWinien { get; set; }
        public string KodKontaMa { get; set; }
        public decimal KwotaMa { get; set; }
        public decimal KwotaMaWaluta { get; set; }
        public string KodWalutyMa { get; set; }
        public string OpisZapisuMa { get; set; }
    }

    /// <summary>One journal entry.</summary>
    public class JPKDziennik
    {
        public string NrZapisuDziennika { get; set; }
        public string OpisDziennika { get; set; }
        public string NrDowoduKsiegowego { get; set; }
        public string RodzajDowodu { get; set; }
        /// <summary>
        /// The three dates are set independently. One left unset stays DateTime.MinValue, the
        /// DateTime default.
        /// </summary>
        public DateTime DataOperacji { get; set; }
        public DateTime DataDowodu { get; set; }
        public DateTime DataKsiegowania { get; set; }
        public string KodOperatora { get; set; }
        public string OpisOperacji { get; set; }
        public decimal DziennikKwotaOperacji { get; set; }
    }
}
