/*
 * Describes the reporting entity through nested identifier and address objects, all with plain
 * settable properties.
 */
namespace Sage.PL.JPK.Model.Schema
{
    /// <summary>The reporting entity: its identifier, address, NIP, name and e-mail.</summary>
    public class JPKPodmiot
    {
        /// <summary>
        /// NIP and PelnaNazwa appear both here and on the identifier object, and nothing keeps the
        /// two copies equal. The nested objects stay null until they are assigned.
        /// </summary>
        public TIdentyfikatorOsobyNiefizycznej IdentyfikatorPodmiotu { get; set; }
        public TAdresPolski AdresPodmiotu { get; set; }
        public string NIP { get; set; }
        public string PelnaNazwa { get; set; }
        public string Email { get; set; }
    }

    public class TIdentyfikatorOsobyNiefizycznej
    {
        public string NIP { get; set; }
        public string PelnaNazwa { get; set; }
        public string REGON { get; set; }
    }

    public class TAdresPolski
    {
        public string KodKraju { get; set; }
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string Miejscowosc { get; set; }
        public string KodPocztowy { get; set; }
        public string Poczta { get; set; }
    }
}
