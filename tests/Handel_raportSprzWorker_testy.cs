using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using Dravevan.RaportSprzZak;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Types;
using Xunit;

namespace RaportSprzZak.Tests
{
    // One class, so that the tests run one after another: reports made within one second share a
    // file name.
    public class Handel_raportSprzWorker_testy
    {
        const string komunikat_zapisu = "Raport został utworzony i zapisany ";

        [Fact]
        public void raport_zapisuje_obroty_z_ich_zakupem_i_zaplatami()
        {
            // The purchase keeps its own rate and contract for the purchase side of row 4: 2 of
            // its 10 t at 800 EUR give 1600 net and 1968 gross, all taken out of its 9840 EUR
            // settlement.
            DokumentHandlowy fz_1 = faktura("FZ/1", "Huta", rozliczenie(20, new Currency(9840m, "EUR"), new Currency(9840m, "EUR"), 4.25));
            fz_1.Data = new DateTime(2026, 11, 10);
            fz_1.KursWaluty = 4.25;
            fz_1.Features["Nr kontraktu"] = "D/1";
            DokumentHandlowy fz_2 = faktura("FZ/2", "Walcownia", rozliczenie(21, new Currency(7380m), new Currency(7380m), 1));
            // The 2460 EUR settled is paid as 10578 PLN; the sale turnover's 2000 EUR net is 2460
            // gross, so it takes the whole settlement and its PLN share is all 10578.
            DokumentHandlowy fs_1 = faktura("FS/1", "Budowa", rozliczenie(5, new Currency(2460m, "EUR"), new Currency(10578m), 4.3));
            fs_1.KursWaluty = 4.3;
            fs_1.Features["Nr kontraktu"] = "K/1";
            pozycja(fs_1, 2, new Currency(1000m, "EUR"), new Obrot { Ilosc = 2, Przychod = pozycja(fz_1, 10, new Currency(800m, "EUR")) });
            DokumentHandlowy fs_2 = faktura("FS/2", "Nowak", rozliczenie(6, new Currency(4920m), new Currency(4920m), 1));
            pozycja(fs_2, 1, new Currency(4000m), new Obrot { Ilosc = 1, Przychod = pozycja(fz_2, 10, new Currency(3000m)) });

            (string komunikat, IXLWorksheet arkusz) = raport(fs_1, fs_2);

            Assert.StartsWith(komunikat_zapisu, komunikat);
            Assert.EndsWith(".xlsx", komunikat);
            // Each payment block is four cells wide (date, currency paid, rate, amount in that
            // currency): M:P with the sum in Q on the sale side, AC:AF with the sum in AG on the
            // purchase side.
            Assert.Equal(new[] { "Sprzedaż", "Zakup" }, new[] { "B1", "R1" }.Select(a => tekst(arkusz.Cell(a))));
            Assert.Equal(new[] { "Płatność 1", "Suma zapłat", "Nabywca", "Płatność 1", "Suma zapłat", "Uwagi" },
                new[] { "M2", "Q2", "R2", "AC2", "AG2", "AH2" }.Select(a => tekst(arkusz.Cell(a))));
            // Column V shows the purchase position's whole quantity of 10, while the purchase
            // values use only the 2 sold; the empty last cell is the note.
            Assert.Equal("Blacha stalowa|Budowa|K/1|FS/1|2026-12-01|2|EUR|4.3|1000.00 EUR|2000.00 EUR|2460.00 EUR|2026-12-15"
                + "|2026-12-05|PLN|4.3|10578.00 PLN|10578.00 PLN"
                + "|Huta|D/1|FZ/1|2026-11-10|10|EUR|4.25|800.00 EUR|1600.00 EUR|1968.00 EUR|2026-12-15"
                + "|2026-12-20|EUR|4.25|1968.00 EUR|1968.00 EUR|", wiersz(arkusz, 4));
            Assert.Equal("Blacha stalowa|Nowak||FS/2|2026-12-01|1|PLN|1|4000.00 PLN|4000.00 PLN|4920.00 PLN|2026-12-15"
                + "|2026-12-06|PLN|1|4920.00 PLN|4920.00 PLN"
                + "|Walcownia||FZ/2|2026-12-01|10|PLN|1|3000.00 PLN|3000.00 PLN|3690.00 PLN|2026-12-15"
                + "|2026-12-21|PLN|1|3690.00 PLN|3690.00 PLN|", wiersz(arkusz, 5));
            Assert.Equal(5, arkusz.LastRowUsed().RowNumber());
        }

        [Fact]
        public void rozliczenie_wieksze_od_obrotu_przechodzi_na_nastepny_a_niepelne_zostawia_dalsze_bez_zaplaty()
        {
            // Given out of date order: the older settlement is shared out first.
            DokumentHandlowy fs = faktura("FS/1", "Budowa", rozliczenie(9, new Currency(300m), new Currency(300m), 1), rozliczenie(5, new Currency(2000m), new Currency(2000m), 1));
            // Each 1 × 1000 PLN turnover is 1230 gross: the first takes 1230 of the older 2000,
            // the second its last 770 plus all 300 of the later one, 1070 in total, and the third
            // finds nothing left.
            pozycja(fs, 3, new Currency(1000m), new Obrot { Ilosc = 1 }, new Obrot { Ilosc = 1 }, new Obrot { Ilosc = 1 });

            IXLWorksheet arkusz = raport(fs).arkusz;

            // Payment 1 in M:P, payment 2 in Q:T, their sum in U.
            Assert.Equal(new[] { "2026-12-05", "1230.00 PLN", "", "1230.00 PLN" }, new[] { "M4", "P4", "Q4", "U4" }.Select(a => tekst(arkusz.Cell(a))));
            Assert.Equal(new[] { "2026-12-05", "770.00 PLN", "2026-12-09", "300.00 PLN", "1070.00 PLN" }, new[] { "M5", "P5", "Q5", "T5", "U5" }.Select(a => tekst(arkusz.Cell(a))));
            // With nothing shared the payment cells stay empty, yet the sum is still written, as
            // 0.00 PLN.
            Assert.Equal(new[] { "", "0.00 PLN" }, new[] { "M6", "U6" }.Select(a => tekst(arkusz.Cell(a))));
        }

        [Fact]
        public void zaplaty_w_dwoch_walutach_nie_daja_sumy()
        {
            // The turnover is 2 × 1000 EUR, 2460 gross: 1000 comes from the settlement paid in
            // EUR, and 1460 from the one paid as 8600 PLN, giving 8600 × 1460 / 2000 = 6278 PLN.
            DokumentHandlowy fs = faktura("FS/1", "Budowa", rozliczenie(5, new Currency(1000m, "EUR"), new Currency(1000m, "EUR"), 4.3), rozliczenie(9, new Currency(2000m, "EUR"), new Currency(8600m), 4.3));
            pozycja(fs, 2, new Currency(1000m, "EUR"), new Obrot { Ilosc = 2 });

            IXLWorksheet arkusz = raport(fs).arkusz;

            // The second settlement gives 1460 of its 2000 EUR, paid in PLN in its own proportion.
            Assert.Equal(new[] { "1000.00 EUR", "PLN", "6278.00 PLN", "Kwoty w różnyh walutach" }, new[] { "P4", "R4", "T4", "U4" }.Select(a => tekst(arkusz.Cell(a))));
        }

        [Fact]
        public void pozycja_bez_obrotu_obrot_bez_dokumentu_zakupu_i_dokument_bez_pozycji()
        {
            DokumentHandlowy fs = faktura("FS/1", "Budowa", rozliczenie(5, new Currency(1230m), new Currency(1230m), 1));
            // This turnover has no Przychod, so its purchase cells stay empty except the zero
            // quantity and rate, the 0.00 PLN paid and the note; the next position has no
            // turnover, and FS/2 has neither positions nor settlements.
            pozycja(fs, 1, new Currency(1000m), new Obrot { Ilosc = 1 });
            pozycja(fs, 1, new Currency(300m));

            IXLWorksheet arkusz = raport(fs, faktura("FS/2", "Nowak")).arkusz;

            Assert.Equal("Blacha stalowa|Budowa||FS/1|2026-12-01|1|PLN|1|1000.00 PLN|1000.00 PLN|1230.00 PLN|2026-12-15"
                + "|2026-12-05|PLN|1|1230.00 PLN|1230.00 PLN"
                + "|||||0||0|||||0.00 PLN|brak dokumentu zakupu", wiersz(arkusz, 4));
            Assert.Equal(new[] { "brak obrotu towarów", "brak pozycji na dokumencie sprzedazy" }, new[] { "A5", "A6" }.Select(a => tekst(arkusz.Cell(a))));
        }

        [Fact]
        public void dwa_obroty_z_jednej_faktury_zakupu_dziela_jej_zaplate()
        {
            // The 2000 PLN is shared across two sale documents because the worker keeps one
            // settlement list per purchase invoice for the whole report: 1 t is 984 gross (800 ×
            // 1.23), 2 t are 1968, of which 1016 (2000 − 984) remains.
            DokumentHandlowy fz = faktura("FZ/1", "Huta", rozliczenie(1, new Currency(2000m), new Currency(2000m), 1));
            PozycjaDokHandlowego poz_zak = pozycja(fz, 10, new Currency(800m));
            DokumentHandlowy fs_1 = faktura("FS/1", "Budowa", rozliczenie(5, new Currency(1230m), new Currency(1230m), 1));
            pozycja(fs_1, 1, new Currency(1000m), new Obrot { Ilosc = 1, Przychod = poz_zak });
            DokumentHandlowy fs_2 = faktura("FS/2", "Nowak", rozliczenie(5, new Currency(2460m), new Currency(2460m), 1));
            pozycja(fs_2, 2, new Currency(1000m), new Obrot { Ilosc = 2, Przychod = poz_zak });

            IXLWorksheet arkusz = raport(fs_1, fs_2).arkusz;

            // 2000 PLN paid: 984 to the first turnover, what is left of it to the second.
            Assert.Equal(new[] { "984.00 PLN", "984.00 PLN" }, new[] { "AF4", "AG4" }.Select(a => tekst(arkusz.Cell(a))));
            Assert.Equal(new[] { "1968.00 PLN", "1016.00 PLN", "1016.00 PLN" }, new[] { "AA5", "AF5", "AG5" }.Select(a => tekst(arkusz.Cell(a))));
        }

        /// <summary>
        /// Does the host's part: finds the worker registered on DokumentHandlowy, hands it the
        /// selection, calls its action, and reads back the saved sheet.
        /// </summary>
        static (string komunikat, IXLWorksheet arkusz) raport(params DokumentHandlowy[] dokumenty)
        {
            // Single throws when the assembly registers no worker, or more than one, on
            // DokumentHandlowy.
            WorkerAttribute rejestracja = typeof(Handel_raportSprzWorker).Assembly.GetCustomAttributes<WorkerAttribute>().Single(w => w.DataType == typeof(DokumentHandlowy));
            // A new worker per report, so each report starts with empty purchase settlement lists
            // and no case's payments carry into another.
            Handel_raportSprzWorker worker = (Handel_raportSprzWorker)Activator.CreateInstance(rejestracja.WorkerType);
            worker.dokumenty = dokumenty;
            string komunikat = worker.ToDo();

            // The path is whatever follows the fixed prefix; a message shorter than the prefix
            // makes Substring throw.
            string sciezka = komunikat.Substring(komunikat_zapisu.Length);
            // XLWorkbook reads the file into memory, so it can be deleted at once while the sheet
            // stays readable, and no report files pile up.
            XLWorkbook plik = new XLWorkbook(sciezka);
            File.Delete(sciezka);
            return (komunikat, plik.Worksheet(1));
        }

        static string tekst(IXLCell komorka)
        {
            // Dates come back as DateTime and become yyyy-MM-dd; everything else goes through the
            // invariant culture, so rates such as 4.3 keep their point on any machine.
            return komorka.Value is DateTime data ? data.ToString("yyyy-MM-dd") : Convert.ToString(komorka.Value, CultureInfo.InvariantCulture);
        }

        static string wiersz(IXLWorksheet arkusz, int nr)
        {
            // Joins the cells from A up to the sheet's last used column, so an empty cell shows as
            // an empty field between two bars.
            return String.Join("|", arkusz.Row(nr).Cells(1, arkusz.LastColumnUsed().ColumnNumber()).Select(tekst));
        }

        /// <summary>
        /// Every invoice gets the same date, rate 1 and one payment with a fixed due date holding
        /// the given settlements; cases set Data, KursWaluty or Features afterwards where a row
        /// needs other values.
        /// </summary>
        static DokumentHandlowy faktura(string numer, string kontrahent, params RozliczenieSP[] rozliczenia)
        {
            return new DokumentHandlowy
            {
                Numer = numer, Data = new DateTime(2026, 12, 1), KursWaluty = 1,
                Kontrahent = new Kontrahent { Nazwa = kontrahent },
                Platnosci = { new Platnosc { Termin = new DateTime(2026, 12, 15), Rozliczenia = rozliczenia.ToList() } }
            };
        }

        /// <summary>
        /// dzien is the day of the settlement's date, which sets the order the settlements are
        /// shared out in.
        /// </summary>
        static RozliczenieSP rozliczenie(int dzien, Currency kwota_dokumentu, Currency kwota_zaplaty, double kurs)
        {
            return new RozliczenieSP { Data = new DateTime(2026, 12, dzien), KwotaDokumentu = kwota_dokumentu, KwotaZaplaty = kwota_zaplaty, Kurs = kurs };
        }

        /// <summary>
        /// Sets Dokument and adds the position to dok.Pozycje, so one helper builds both sale
        /// positions and the purchase positions that Obrot.Przychod points to; every position is
        /// named Blacha stalowa at 23% VAT.
        /// </summary>
        static PozycjaDokHandlowego pozycja(DokumentHandlowy dok, double ilosc, Currency cena, params Obrot[] obroty)
        {
            PozycjaDokHandlowego poz = new PozycjaDokHandlowego { Dokument = dok, Towar = new Towar { Nazwa = "Blacha stalowa" }, Ilosc = ilosc, Cena = cena, StawkaVat = 0.23m, Obroty = obroty.ToList() };
            dok.Pozycje.Add(poz);
            return poz;
        }
    }
}
