// Does the host program's part: builds a small selection of sales invoices in memory, as the
// host's database would hand them in, finds the worker registered on DokumentHandlowy, hands it
// the selection and calls its action.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Types;

namespace Dravevan.RaportSprzZak.Example
{
    /// <summary>
    /// The worker is reached only through the add-on's assembly-level WorkerAttribute and the
    /// ContextAttribute and ActionAttribute on its members, never by its type name.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The host shows the trace output, where ToDo writes the errors it catches.
            Trace.Listeners.Add(new ConsoleTraceListener());

            // Each Towar object is shared by a purchase position and the sale positions that take
            // from it; the report reads the goods name from the sale position.
            Towar blacha = new Towar { Nazwa = "Blacha stalowa" };
            Towar pret = new Towar { Nazwa = "Pręt zbrojeniowy" };

            // This purchase's 19680 EUR settlement is the one pool that every turnover out of pz_1
            // draws on, across both sale documents: the 3 t on FS/2026/12/01 take 2952 EUR (3 ×
            // 800 × 1.23), then the 4 t on FS/2026/12/02 take 3936, leaving 12792.
            DokumentHandlowy fz_1 = new DokumentHandlowy
            {
                Numer = "FZ/2026/11/01", Data = new DateTime(2026, 11, 12), KursWaluty = 4.25,
                Kontrahent = new Kontrahent { Nazwa = "Huta Południe S.A." },
                Features = { ["Nr kontraktu"] = "D/2026/31" },
                Platnosci = { new Platnosc { Termin = new DateTime(2026, 12, 10), Rozliczenia =
                {
                    new RozliczenieSP { Data = new DateTime(2026, 11, 20), KwotaDokumentu = new Currency(19680m, "EUR"), KwotaZaplaty = new Currency(19680m, "EUR"), Kurs = 4.25 }
                } } }
            };
            // pz_1 is not in fz_1.Pozycje: the report reaches a purchase only through
            // Obrot.Przychod and then Dokument, so the Dokument link is all it needs.
            PozycjaDokHandlowego pz_1 = new PozycjaDokHandlowego { Dokument = fz_1, Towar = blacha, Ilosc = 20, Cena = new Currency(800m, "EUR"), StawkaVat = 0.23m };

            // The 2 rods sold are worth 7380 PLN gross on the purchase side (2 × 3000 × 1.23), of
            // which this 5000 PLN settlement covers 5000.
            DokumentHandlowy fz_2 = new DokumentHandlowy
            {
                Numer = "FZ/2026/11/02", Data = new DateTime(2026, 11, 18), KursWaluty = 1,
                Kontrahent = new Kontrahent { Nazwa = "Walcownia Północ Sp. z o.o." },
                Platnosci = { new Platnosc { Termin = new DateTime(2026, 12, 18), Rozliczenia =
                {
                    new RozliczenieSP { Data = new DateTime(2026, 11, 30), KwotaDokumentu = new Currency(5000m), KwotaZaplaty = new Currency(5000m), Kurs = 1 }
                } } }
            };
            PozycjaDokHandlowego pz_2 = new PozycjaDokHandlowego { Dokument = fz_2, Towar = pret, Ilosc = 10, Cena = new Currency(3000m), StawkaVat = 0.23m };

            // Payments in two currencies; the second position is not yet paid in full, and 2 t of
            // the steel sheet came out of stock that has no purchase invoice.
            DokumentHandlowy fs_1 = new DokumentHandlowy
            {
                Numer = "FS/2026/12/01", Data = new DateTime(2026, 12, 2), KursWaluty = 4.22,
                Kontrahent = new Kontrahent { Nazwa = "Budowy Mostów Sp. z o.o." },
                Features = { ["Nr kontraktu"] = "K/2026/07" },
                Pozycje =
                {
                    new PozycjaDokHandlowego { Towar = blacha, Ilosc = 5, Cena = new Currency(1000m, "EUR"), StawkaVat = 0.23m,
                        Obroty = { new Obrot { Ilosc = 3, Przychod = pz_1 }, new Obrot { Ilosc = 2 } } },
                    new PozycjaDokHandlowego { Towar = pret, Ilosc = 2, Cena = new Currency(900m, "EUR"), StawkaVat = 0.23m,
                        Obroty = { new Obrot { Ilosc = 2, Przychod = pz_2 } } }
                },
                Platnosci = { new Platnosc { Termin = new DateTime(2026, 12, 16), Rozliczenia =
                {
                    new RozliczenieSP { Data = new DateTime(2026, 12, 5), KwotaDokumentu = new Currency(4000m, "EUR"), KwotaZaplaty = new Currency(4000m, "EUR"), Kurs = 4.22 },
                    new RozliczenieSP { Data = new DateTime(2026, 12, 8), KwotaDokumentu = new Currency(3000m, "EUR"), KwotaZaplaty = new Currency(12690m), Kurs = 4.23 }
                } } }
            };

            // A service with no turnover, beside steel sheet out of the same purchase invoice as
            // above.
            DokumentHandlowy fs_2 = new DokumentHandlowy
            {
                Numer = "FS/2026/12/02", Data = new DateTime(2026, 12, 3), KursWaluty = 1,
                Kontrahent = new Kontrahent { Nazwa = "Konstrukcje Stalowe Nowak" },
                Pozycje =
                {
                    new PozycjaDokHandlowego { Towar = blacha, Ilosc = 4, Cena = new Currency(4500m), StawkaVat = 0.23m,
                        Obroty = { new Obrot { Ilosc = 4, Przychod = pz_1 } } },
                    new PozycjaDokHandlowego { Towar = new Towar { Nazwa = "Usługa cięcia" }, Ilosc = 1, Cena = new Currency(300m), StawkaVat = 0.23m }
                },
                Platnosci = { new Platnosc { Termin = new DateTime(2026, 12, 17), Rozliczenia =
                {
                    new RozliczenieSP { Data = new DateTime(2026, 12, 10), KwotaDokumentu = new Currency(22509m), KwotaZaplaty = new Currency(22509m), Kurs = 1 }
                } } }
            };

            // Assembly.Load finds the add-on by its name; First throws InvalidOperationException
            // when none of its WorkerAttribute registrations names DokumentHandlowy.
            Assembly dodatek = Assembly.Load("RaportSprzZak");
            WorkerAttribute rejestracja = dodatek.GetCustomAttributes<WorkerAttribute>().First(w => w.DataType == typeof(DokumentHandlowy));
            // CreateInstance needs a public parameterless constructor on the registered worker
            // type.
            object worker = Activator.CreateInstance(rejestracja.WorkerType);
            // The selection must be set before the action runs, and SetValue throws
            // ArgumentException unless the marked property can hold a DokumentHandlowy[]. On
            // FS/2026/12/01 the 3 t take 3690 of the older 4000 EUR settlement; the 2 t without
            // purchase take its last 310 plus 2150 of the later one, paid as 9094.50 PLN (12690 ×
            // 2150 / 3000); the rods get its last 850 of their 2214 EUR gross.
            worker.GetType().GetProperties().First(p => p.IsDefined(typeof(ContextAttribute))).SetValue(worker, new[] { fs_1, fs_2 });
            // Invoke passes no arguments, so the action must take none; Console.WriteLine prints
            // what it returns through ToString.
            MethodInfo akcja = worker.GetType().GetMethods().First(m => m.IsDefined(typeof(ActionAttribute)));
            // FS/2026/12/02's 22509 PLN settlement is 22140 for the 4 t of sheet plus 369 that
            // stays unshared, since the cutting service has no turnover to take it.
            Console.WriteLine(akcja.Invoke(worker, null));
        }
    }
}
