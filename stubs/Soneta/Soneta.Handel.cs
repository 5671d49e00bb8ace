// A plain stand-in for the host program's Soneta.Core, Soneta.Handel and Soneta.Kasa assemblies,
// which can't be had: the business rows that the add-on reads, as plain classes that the caller
// fills in, as the host's database would.
using System;
using System.Collections.Generic;
using Soneta.Core;
using Soneta.Kasa;
using Soneta.Types;

namespace Soneta.Core
{
    public class Kontrahent
    {
        public string Nazwa { get; set; }
    }
}

namespace Soneta.Handel
{
    public class DokumentHandlowy
    {
        public string Numer { get; set; }
        public DateTime Data { get; set; }
        public Kontrahent Kontrahent { get; set; }
        public double KursWaluty { get; set; }
        /// <summary>
        /// The document's own fields by name, such as "Nr kontraktu".
        /// </summary>
        public Dictionary<string, object> Features { get; set; } = new Dictionary<string, object>();
        public List<PozycjaDokHandlowego> Pozycje { get; set; } = new List<PozycjaDokHandlowego>();
        public List<Platnosc> Platnosci { get; set; } = new List<Platnosc>();
    }

    public class Towar
    {
        public string Nazwa { get; set; }
    }

    public class PozycjaDokHandlowego
    {
        public DokumentHandlowy Dokument { get; set; }
        public Towar Towar { get; set; }
        public double Ilosc { get; set; }
        /// <summary>
        /// The net unit price.
        /// </summary>
        public Currency Cena { get; set; }
        /// <summary>
        /// The VAT rate, 0.23 for 23%.
        /// </summary>
        public decimal StawkaVat { get; set; }
        public List<Obrot> Obroty { get; set; } = new List<Obrot>();
    }

    /// <summary>
    /// A quantity issued out of one delivery: Przychod is the purchase position the goods came
    /// out of, null when they came in without a purchase invoice.
    /// </summary>
    public class Obrot
    {
        public double Ilosc { get; set; }
        public PozycjaDokHandlowego Przychod { get; set; }
    }
}

namespace Soneta.Kasa
{
    public class Platnosc
    {
        public DateTime Termin { get; set; }
        public List<RozliczenieSP> Rozliczenia { get; set; } = new List<RozliczenieSP>();
    }

    /// <summary>
    /// One settlement of a payment: KwotaDokumentu in the document's currency, KwotaZaplaty in
    /// the currency paid.
    /// </summary>
    public class RozliczenieSP
    {
        public DateTime Data { get; set; }
        public Currency KwotaDokumentu { get; set; }
        public Currency KwotaZaplaty { get; set; }
        public double Kurs { get; set; }
    }
}
