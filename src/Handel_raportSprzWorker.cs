using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Types;
using Soneta.Handel;
using Soneta.Kasa;

// Registers the worker on sales invoices, so that the host offers its action there.
[assembly: Worker(typeof(Dravevan.RaportSprzZak.Handel_raportSprzWorker), typeof(DokumentHandlowy))]

namespace Dravevan.RaportSprzZak
{
    public partial class Handel_raportSprzWorker
    {
        // One list of settlements per purchase invoice for the whole report, so that two turnovers
        // out of one delivery never take the same payment twice.
        Dictionary<DokumentHandlowy, List<rozliczenie_Dravevan>> zaplaty_zak_all = new Dictionary<DokumentHandlowy, List<rozliczenie_Dravevan>>();

        /// <summary>
        /// Reads one sales invoice: its header and, for each turnover of each position, the sale,
        /// the purchase the goods came out of, and the payments of both invoices shared out over
        /// the turnovers in document order.
        /// </summary>
        public Dok_sprz raportuj_dok_sprzedaz(DokumentHandlowy dok)
        {
            Dok_sprz dok_s = new Dok_sprz();
            dok_s.Nabywca = dok.Kontrahent.Nazwa;
            dok_s.Nr_Fv_sprz = dok.Numer;
            dok_s.Data_fv_sprz = dok.Data.ToString("yyyy-MM-dd");
            dok_s.Kurs_sprz = dok.KursWaluty;
            dok_s.Termin_plat_sprz = termin_platnosci(dok);
            dok_s.Nr_kontraktu = nr_kontraktu(dok) ?? "";
            dok_s.Zaplaty_sprz_all = rozliczenia(dok);

            foreach (PozycjaDokHandlowego poz in dok.Pozycje)
            {
                Poz_sprz z = new Poz_sprz();
                z.nazwa_towaru = poz.Towar.Nazwa;
                z.waluta_sprz = poz.Cena.Symbol;
                z.Nr_kontraktu = dok_s.Nr_kontraktu;

                foreach (Obrot o in poz.Obroty)
                {
                    L_obrot j = new L_obrot();
                    j.Ilosc = o.Ilosc;
                    j.Cena_netto_sprz = poz.Cena;
                    j.Wartosc_netto_sprz_wyliczona = wartosc(poz.Cena, o.Ilosc, 0m);
                    j.Wartosc_brutto_sprz_wyliczona = wartosc(poz.Cena, o.Ilosc, poz.StawkaVat);
                    j.Zaplaty_sprz = new List<zaplata_Dravevan>();
                    j.Zaplacona_kwota_sprz = rozdziel_zaplaty(dok_s.Zaplaty_sprz_all, j.Wartosc_brutto_sprz_wyliczona, j.Zaplaty_sprz);
                    j.Zaplaty_zak = new List<zaplata_Dravevan>();

                    PozycjaDokHandlowego poz_zak = o.Przychod;
                    if (poz_zak == null)
                    {
                        j.uwagi = "brak dokumentu zakupu";
                    }
                    else
                    {
                        DokumentHandlowy dok_zak = poz_zak.Dokument;
                        j.Dostawca = dok_zak.Kontrahent.Nazwa;
                        j.Nr_fv_Zak = dok_zak.Numer;
                        j.Data_FV_Zak = dok_zak.Data.ToString("yyyy-MM-dd");
                        j.Ilosc_zak = poz_zak.Ilosc;
                        j.Cena_netto_zak = poz_zak.Cena;
                        j.Waluta_zak = poz_zak.Cena.Symbol;
                        j.Kurs_zak = dok_zak.KursWaluty;
                        j.Termin_zak = termin_platnosci(dok_zak);
                        j.Nr_kontraktu_dostawca = nr_kontraktu(dok_zak);
                        j.Wartosc_netto_zak_wyliczana = wartosc(poz_zak.Cena, o.Ilosc, 0m);
                        j.Wartosc_brutto_zak_wyliczana = wartosc(poz_zak.Cena, o.Ilosc, poz_zak.StawkaVat);

                        if (!zaplaty_zak_all.ContainsKey(dok_zak))
                        {
                            zaplaty_zak_all[dok_zak] = rozliczenia(dok_zak);
                        }
                        j.Zaplacona_kwota_zak = rozdziel_zaplaty(zaplaty_zak_all[dok_zak], j.Wartosc_brutto_zak_wyliczana, j.Zaplaty_zak);
                    }
                    z.obroty.Add(j);
                }
                dok_s.Poz_sprz.Add(z);
            }
            return dok_s;
        }

        /// <summary>
        /// Shares the settlements out over one turnover, oldest first: each settlement gives what it
        /// still has, up to what the turnover still needs. Adds the shares to zaplaty and returns
        /// their sum.
        /// </summary>
        Currency rozdziel_zaplaty(List<rozliczenie_Dravevan> rozl, Currency brutto, List<zaplata_Dravevan> zaplaty)
        {
            decimal zaplacono = 0m;
            foreach (rozliczenie_Dravevan r in rozl)
            {
                decimal udzial = (decimal)Min((double)r.Zostalo_z_platnosci.Value, (double)(brutto.Value - zaplacono));
                if (udzial <= 0)
                    continue;

                RozliczenieSP s = r.rozliczenieS;
                r.Zostalo_z_platnosci = new Currency(r.Zostalo_z_platnosci.Value - udzial, r.Zostalo_z_platnosci.Symbol);
                zaplata_Dravevan y = new zaplata_Dravevan();
                y.Data = s.Data.ToString("yyyy-MM-dd");
                y.Waluta = r.Waluta_paltnosci;
                y.Kurs = s.Kurs;
                y.Kwota_W_WALUCIE_PLATNOSCI = new Currency(udzial, r.Zostalo_z_platnosci.Symbol);
                // The share in the currency paid, in the settlement's own proportion.
                y.Kwota_w_walucie_zaplaty = new Currency(Math.Round(s.KwotaZaplaty.Value * udzial / s.KwotaDokumentu.Value, 2, MidpointRounding.AwayFromZero), r.Waluta_paltnosci);
                y.Zostalo = r.Zostalo_z_platnosci;
                zaplaty.Add(y);
                zaplacono += udzial;
            }
            return new Currency(zaplacono, brutto.Symbol);
        }

        /// <summary>
        /// The settlements of all the document's payments, oldest first, each with its whole amount
        /// in the document's currency still to be shared out.
        /// </summary>
        List<rozliczenie_Dravevan> rozliczenia(DokumentHandlowy dok)
        {
            return dok.Platnosci.SelectMany(pl => pl.Rozliczenia).OrderBy(s => s.Data)
                .Select(s => new rozliczenie_Dravevan { rozliczenieS = s, Zostalo_z_platnosci = s.KwotaDokumentu, Waluta_paltnosci = s.KwotaZaplaty.Symbol })
                .ToList();
        }

        /// <summary>
        /// The value of ilosc at the net unit price cena, with the VAT rate stawka_vat added
        /// (0 for the net value), to 0.01.
        /// </summary>
        Currency wartosc(Currency cena, double ilosc, decimal stawka_vat)
        {
            return new Currency(Math.Round(cena.Value * (decimal)ilosc * (1 + stawka_vat), 2, MidpointRounding.AwayFromZero), cena.Symbol);
        }

        /// <summary>
        /// The due date of the document's first payment, "" when it has none.
        /// </summary>
        string termin_platnosci(DokumentHandlowy dok)
        {
            return dok.Platnosci.Select(pl => pl.Termin.ToString("yyyy-MM-dd")).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// The document's feature "Nr kontraktu", null when it is not set.
        /// </summary>
        string nr_kontraktu(DokumentHandlowy dok)
        {
            return dok.Features.GetValueOrDefault("Nr kontraktu")?.ToString();
        }
    }
}
