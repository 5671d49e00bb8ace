using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Types;
using Soneta.Handel;
using System.Diagnostics;
using ClosedXML.Excel;
using System.Data.SqlClient;
using Soneta.Kasa;

namespace Dravevan.RaportSprzZak
{
    public class MyParams : ContextBase
    {
        public MyParams(Context ctx) : base(ctx)
        {
        }
    }
    public partial class Handel_raportSprzWorker
    {
        XLWorkbook plik;
        IXLWorksheet arkusz;
        int last_wiersz;
        /// <summary>
        /// Largest count of sale payments on any single turnover in the run. Each payment takes
        /// four columns, so kol_zap_sprz is four times this value.
        /// </summary>
        int max_il_zap_sprz;
        int kol_zap_sprz;
        /// <summary>
        /// Same as max_il_zap_sprz, but for purchase payments; kol_zap_zak is four times this
        /// value.
        /// </summary>
        int max_il_zap_zak;
        int kol_zap_zak;
        /// <summary>
        /// Column just before the purchase block of the current row, recomputed for every turnover
        /// in Zapisz_XM.
        /// </summary>
        int kol;
        int obrot = 1;
        int pozycja_sprz = 1;
        /// <summary>
        /// Column of the Uwagi header returned by zrob_nagłowki. The purchase payment total is
        /// written one column to its left.
        /// </summary>
        int lastColumn;
        string ścieżka = "";
        /// <summary>
        /// Every document is collected before anything is written, because the header width depends
        /// on the maximum payment counts over all documents.
        /// </summary>
        List<Dok_sprz> doki_S;

        [Context]
        public DokumentHandlowy[] dokumenty { get; set; }

        [Action("/&Teltabex/Raport FV sprzedaży", Mode = ActionMode.SingleSession | ActionMode.ConfirmSave | ActionMode.Progress)]
        public string ToDo()
        {
            Trace.Write("SHOWOUTPUT", "Raport");

            plik = new XLWorkbook();
            arkusz = plik.Worksheets.Add("raport");

            doki_S = new List<Dok_sprz>();
            Dok_sprz p;
            // Each document yields exactly one Dok_sprz, and the running maxima are updated as the
            // documents are collected.
            foreach (DokumentHandlowy x in dokumenty)
            {
                p = raportuj_dok_sprzedaz(x);
                doki_S.Add(p);
                if (max_il_zap_sprz < p.max_il_zaplat_sprz)
                {
                    max_il_zap_sprz = p.max_il_zaplat_sprz;
                }

                if (max_il_zap_zak < p.max_il_zaplat_zak)
                {
                    max_il_zap_zak = p.max_il_zaplat_zak;
                }
            }

            // Four columns per payment: with at most 3 sale payments, kol_zap_sprz is 12, and
            // those payments fill columns 13 to 24.
            kol_zap_sprz = max_il_zap_sprz * 4;
            kol_zap_zak = max_il_zap_zak * 4;

                // The headers must be written before any row, because Zapisz_XM places each row
                // below the last used row and reads lastColumn.
                lastColumn = zrob_nagłowki(arkusz, max_il_zap_sprz, max_il_zap_zak);
            try
            {
                foreach (Dok_sprz p1 in doki_S)
                {
                    Zapisz_XM(p1);
                }

                
            }
            catch (Exception ex)
            {
                // The exception is only traced. The finally block still formats and saves, so the
                // file holds the rows written before the failure, and the returned message still
                // reports success.
                Trace.WriteLine(String.Format("Wystąpił bład: \n{0} \n{1}", ex.Message, ex.Source), "Raport");
            }
            finally
            {
                // The last used row covers header rows 1 to 3 plus all data rows, so the borders
                // span the whole report.
                int i = arkusz.LastCellUsed().Address.RowNumber;
                arkusz.Range(arkusz.Cell(1, 1), arkusz.Cell(i, lastColumn)).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                arkusz.Range(arkusz.Cell(1, 1), arkusz.Cell(i, lastColumn)).Style.Border.InsideBorder = XLBorderStyleValues.Thin;

                // The bound is lastColumn + 1, so the loop also sizes the Uwagi column.
                for (int c_w = 1; c_w < lastColumn + 1; c_w++)
                {
                    arkusz.Column(c_w).AdjustToContents();
                }

                // The timestamp is precise only to the second, so two runs in the same second get
                // the same file name.
                string fileName = String.Format("raport_{0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmss"));
                 // The file goes to the user's Personal special folder, and the path is kept for
                 // the returned message.
                 ścieżka = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
                plik.SaveAs(ścieżka);
            }

           return String.Format("Raport został utworzony i zapisany {0}", ścieżka);
        }

        /// <summary>
        /// Appends the rows for one document below the last used row. Each turnover of each
        /// position gets one full row, and a position without turnovers gets a single marker row. A
        /// document without positions also gets one marker row, with text only in column 1. The
        /// method returns an empty string when it succeeds.
        /// </summary>
        public string Zapisz_XM(Dok_sprz dok_s)
        {
            try
            {
                if (dok_s.Poz_sprz != null && dok_s.Poz_sprz.Count > 0)
                {
                    foreach (Poz_sprz z in dok_s.Poz_sprz)
                    {
                        last_wiersz = arkusz.LastCellUsed().Address.RowNumber;
                        if (z.obroty == null || z.obroty.Count < 1)
                        {
                            arkusz.Cell(last_wiersz + 1, 1).Value = "brak obrotu towarów";
                        }
                        else
                        {
                            foreach (L_obrot j in z.obroty)
                            {

                                // The row is looked up again for each turnover, because the
                                // previous turnover's row is now the last used row.
                                int w_akt = arkusz.LastCellUsed().Address.RowNumber + 1;

                                arkusz.Cell(w_akt, 1).Value = z.nazwa_towaru;
                                arkusz.Cell(w_akt, 2).Value = dok_s.Nabywca;
                                arkusz.Cell(w_akt, 3).Value = dok_s.Nr_kontraktu;
                                arkusz.Cell(w_akt, 4).Value = dok_s.Nr_Fv_sprz;
                                arkusz.Cell(w_akt, 5).Value = dok_s.Data_fv_sprz;
                                arkusz.Cell(w_akt, 6).Value = j.Ilosc;
                                arkusz.Cell(w_akt, 7).Value = z.waluta_sprz;
                                arkusz.Cell(w_akt, 8).Value = dok_s.Kurs_sprz;
                                arkusz.Cell(w_akt, 9).Value = j.Cena_netto_sprz;
                                arkusz.Cell(w_akt, 10).Value = j.Wartosc_netto_sprz_wyliczona;
                                arkusz.Cell(w_akt, 11).Value = j.Wartosc_brutto_sprz_wyliczona;
                                arkusz.Cell(w_akt, 12).Value = dok_s.Termin_plat_sprz;

                                int ip_p_sp = 0;
                                // Sale payments start at column 13, four cells each: the payment
                                // with index 1 fills columns 17 to 20.
                                foreach (var y in j.Zaplaty_sprz)
                                {
                                    arkusz.Cell(w_akt, 12 + 4 * ip_p_sp + 1).Value = y.Data;
                                    arkusz.Cell(w_akt, 12 + 4 * ip_p_sp + 2).Value = y.Waluta;
                                    arkusz.Cell(w_akt, 12 + 4 * ip_p_sp + 3).Value = y.Kurs;
                                    arkusz.Cell(w_akt, 12 + 4 * ip_p_sp + 4).Value = y.Kwota_w_walucie_zaplaty;
                                    ip_p_sp++;
                                }
                                // The offset uses the run-wide maximum rather than this turnover's
                                // payment count, so the later columns line up with the headers.
                                // With a maximum of 2, kol is 20 and the sale total goes in column
                                // 21; a turnover with one payment leaves columns 17 to 20 empty.
                                kol = 12 + kol_zap_sprz;

                                // With no payments the loop does not run, and the total cell shows
                                // this zero.
                                Currency k = new Currency(0m);
                                try
                                {//przerzutowanie meteodą dla walut
                                    int ip = 0;
                                    foreach (var y in j.Zaplaty_sprz)
                                    {

                                        // The first payment is assigned rather than added, so the
                                        // total starts from that payment's own value instead of
                                        // being combined with the initial zero.
                                        if (ip == 0)
                                        {
                                            k = y.Kwota_w_walucie_zaplaty;
                                        }
                                        else
                                        {
                                            k += y.Kwota_w_walucie_zaplaty;
                                        }
                                        ip++;
                                    }
                                    arkusz.Cell(w_akt, kol + 1).Value = k;
                                }
                                catch (Exception)
                                {
                                    // Any exception while summing replaces the total with this
                                    // text.
                                    arkusz.Cell(w_akt, kol + 1).Value = "Kwoty w różnyh walutach";
                                }

                                //zapisywanie obrotów zakupu
                                kol++;
                                // kol was moved past the sale total. With a maximum of 2 sale
                                // payments, Dostawca lands in column 22 and Termin_zak in column
                                // 32, the same offsets the purchase headers use.
                                arkusz.Cell(w_akt, kol + 1).Value = j.Dostawca;
                                // The contract cell stays empty when the supplier contract number
                                // is null.
                                if (j.Nr_kontraktu_dostawca != null)
                                    arkusz.Cell(w_akt, kol + 2).Value = j.Nr_kontraktu_dostawca;
                                arkusz.Cell(w_akt, kol + 3).Value = j.Nr_fv_Zak;
                                arkusz.Cell(w_akt, kol + 4).Value = j.Data_FV_Zak;
                                arkusz.Cell(w_akt, kol + 5).Value = j.Ilosc_zak;
                                arkusz.Cell(w_akt, kol + 6).Value = j.Waluta_zak;
                                arkusz.Cell(w_akt, kol + 7).Value = j.Kurs_zak;
                                arkusz.Cell(w_akt, kol + 8).Value = j.Cena_netto_zak;
                                arkusz.Cell(w_akt, kol + 9).Value = j.Wartosc_netto_zak_wyliczana;
                                arkusz.Cell(w_akt, kol + 10).Value = j.Wartosc_brutto_zak_wyliczana;
                                arkusz.Cell(w_akt, kol + 11).Value = j.Termin_zak;

                                int ip_p_Z = 0;
                                // Purchase payments start at kol + 12, which is column 33 in the
                                // example above, again four cells per payment.
                                foreach (var y in j.Zaplaty_zak)
                                {
                                    arkusz.Cell(w_akt, kol + 11 + 4 * ip_p_Z + 1).Value = y.Data;
                                    arkusz.Cell(w_akt, kol + 11 + 4 * ip_p_Z + 2).Value = y.Waluta;
                                    arkusz.Cell(w_akt, kol + 11 + 4 * ip_p_Z + 3).Value = y.Kurs;
                                    arkusz.Cell(w_akt, kol + 11 + 4 * ip_p_Z + 4).Value = y.Kwota_w_walucie_zaplaty;
                                    ip_p_Z++;
                                }
                                k = new Currency(0m);
                                try
                                {//przerzutowanie meteodą dla walut
                                    int ip = 0;
                                    foreach (var y in j.Zaplaty_zak)
                                    {

                                        if (ip == 0)
                                        {
                                            k = y.Kwota_w_walucie_zaplaty;
                                        }
                                        else
                                        {
                                            k += y.Kwota_w_walucie_zaplaty;
                                        }
                                        ip++;
                                    }
                                    // The column is taken from lastColumn rather than from kol, so
                                    // the total always sits just before Uwagi, under the header's
                                    // second Suma zapłat.
                                    arkusz.Cell(w_akt, lastColumn - 1).Value = k;
                                }
                                catch (Exception)
                                {
                                    arkusz.Cell(w_akt, lastColumn - 1).Value = "Kwoty w różnyh walutach";
                                }
                                arkusz.Cell(w_akt, lastColumn).Value = j.uwagi;

                                obrot++;
                            }
                        }
                    }
                }
                else
                {
                    last_wiersz = arkusz.LastCellUsed().Address.RowNumber;
                    arkusz.Cell(last_wiersz + 1, 1).Value = "brak pozycji na dokumencie sprzedazy";
                }
                return "";
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the smaller of the two values; when they are equal it returns kwota.
        /// </summary>
        private double Min(double v, double kwota)
        {
            if (v < kwota)
                return v;
            else return kwota;
        }

        /// <summary>
        /// Writes the group labels in row 1 and the column labels in rows 2 and 3, then returns the
        /// column of Uwagi. Several positions come from LastCellUsed, so the order of the writes
        /// decides where later headers land.
        /// </summary>
        public int zrob_nagłowki(IXLWorksheet arkusz, int il_zap_sprz, int il_zap_zak)
        {
            int first_row = 2;

            arkusz.Cell(first_row, 1).Value = "Nazwa towaru";
            arkusz.Cell(first_row, 2).Value = "Nabywca";//Dla faktury sprzedaży
            arkusz.Cell(first_row, 3).Value = "N kontraktu";
            arkusz.Cell(first_row, 4).Value = "Numer faktury";
            arkusz.Cell(first_row, 5).Value = "Data faktury";
            arkusz.Cell(first_row, 6).Value = "Ilość sprzedaży, t";
            arkusz.Cell(first_row, 7).Value = "Waluta";
            arkusz.Cell(first_row, 8).Value = "Kurs";
            arkusz.Cell(first_row, 9).Value = "Cena netto";
            arkusz.Cell(first_row, 10).Value = "Wartość netto";
            arkusz.Cell(first_row, 11).Value = "Wartość brutto";
            arkusz.Cell(first_row, 12).Value = "Data płatności faktury";


            // The 12 fixed sale columns each span rows 2 and 3, since only payment groups use row
            // 3 for sub-labels.
            int kol_il = 12;
            for (int i = 1; i < kol_il+1; i++)
            {
                arkusz.Range(arkusz.Cell(first_row, i), arkusz.Cell(first_row + 1, i))
                    .Column(1).Merge();
                arkusz.Range(arkusz.Cell(first_row, i), arkusz.Cell(first_row + 1, i))
                    .Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            }

            // Each payment group gets a merged "Płatność n" label in row 2 and four sub-labels in
            // row 3. With kol_il at 12, group 2 spans columns 17 to 20.
            for (int i = 0; i < il_zap_sprz; i++)
            {
                arkusz.Cell(first_row, kol_il + i * 4 + 1).Value = "Płatność " + (i + 1);
                arkusz.Cell(first_row, kol_il + i * 4 + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                arkusz.Range(arkusz.Cell(first_row, kol_il + i * 4 + 1), arkusz.Cell(first_row, kol_il + i * 4 + 4))
                    .Row(1).Merge();

                arkusz.Cell(first_row + 1, kol_il + i * 4 + 1).Value = " Faktyczna data płatności";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 2).Value = "Waluta";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 3).Value = "Kurs";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 4).Value = "Płatnośc brutto";

            }

            // LastCellUsed is the cell at the last used row and column, here row 3. One step right
            // and one up gives row 2 of the next free column: after two payment groups ending at
            // column 20, this is (2, 21).
            var LastCell = arkusz.LastCellUsed().CellRight().CellAbove();
            LastCell.Value = "Suma zapłat";
            arkusz.Range(LastCell, LastCell.CellBelow()).Column(1).Merge();
            LastCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;


            // The fill starts at column 2, so Nazwa towaru in column 1 stays outside the Sprzedaż
            // group.
            arkusz.Range(arkusz.Cell(1, 2), LastCell.CellBelow()).Style
            .Fill.BackgroundColor = XLColor.Amber;
            // kol_il now holds the sale total column, 21 in the example, which matches Zapisz_XM's
            // kol + 1 before its kol++.
            kol_il = LastCell.Address.ColumnNumber;

            arkusz.Cell(1, 2).Value = "Sprzedaż";
            arkusz.Cell(1, 2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            arkusz.Range(arkusz.Cell(1, 2), arkusz.Cell( 1, kol_il))
                    .Row(1).Merge();

            // These headers sit at kol_il + 1 to kol_il + 11, which is 22 to 32 in the example.
            // Zapisz_XM fills the same columns with the purchase fields after its kol++.
            arkusz.Cell(first_row, kol_il+1).Value = "Nabywca";
             arkusz.Cell(first_row, kol_il + 2).Value = "N kontraktu";
            arkusz.Cell(first_row, kol_il + 3).Value = "Numer faktury";
            arkusz.Cell(first_row, kol_il + 4).Value = "Data faktury";
            arkusz.Cell(first_row, kol_il + 5).Value = "Ilość sprzedaży, t";
            arkusz.Cell(first_row, kol_il + 6).Value = "Waluta";
            arkusz.Cell(first_row, kol_il + 7).Value = "Kurs";
            arkusz.Cell(first_row, kol_il + 8).Value = "Cena netto";
            arkusz.Cell(first_row, kol_il + 9).Value = "Wartość netto";
            arkusz.Cell(first_row, kol_il + 10).Value = "Wartość brutto";
            arkusz.Cell(first_row, kol_il + 11).Value = "Data płatności faktury";

            // The merge starts at kol_il, so it merges the sales sum column a second time.
            for (int i = kol_il; i < kol_il + 12; i++)
            {
                arkusz.Range(arkusz.Cell(first_row, i), arkusz.Cell(first_row + 1, i))
                    .Column(1).Merge();
                arkusz.Range(arkusz.Cell(first_row, i), arkusz.Cell(first_row + 1, i))
                    .Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            }
            // kol_il becomes the last fixed purchase column: 21 + 12 - 1 = 32.
            kol_il = kol_il + 12-1;

            for (int i = 0; i < il_zap_zak; i++)
            {
                arkusz.Cell(first_row, kol_il + i * 4 + 1).Value = "Płatność " + (i + 1);
                arkusz.Cell(first_row, kol_il + i * 4 + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                arkusz.Range(arkusz.Cell(first_row, kol_il + i * 4 + 1), arkusz.Cell(first_row, kol_il + i * 4 + 4))
                    .Row(1).Merge();

                arkusz.Cell(first_row + 1, kol_il + i * 4 + 1).Value = " Faktyczna data płatności";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 2).Value = "Waluta";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 3).Value = "Kurs";
                arkusz.Cell(first_row + 1, kol_il + i * 4 + 4).Value = "Płatnośc brutto";

            }

            // With two purchase payment groups ending at column 40, this places Suma zapłat at (2,
            // 41), and this cell is not merged down.
            LastCell = arkusz.LastCellUsed().CellRight().CellAbove();
            LastCell.Value = "Suma zapłat";


            // The second lookup runs after column 41 is used. The last used cell is then (3, 41),
            // so Uwagi goes to (2, 42).
            LastCell = arkusz.LastCellUsed().CellRight().CellAbove();
            LastCell.Value = "Uwagi";
            LastCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            arkusz.Range(LastCell, LastCell.CellBelow()).Column(1).Merge();

            // kol_il - 10 is the first purchase column, 22 in the example. The green fill and the
            // Zakup label span from there to Uwagi.
            arkusz.Range(arkusz.Cell(1, kol_il - 10), LastCell.CellBelow()).Style
            .Fill.BackgroundColor = XLColor.GreenRyb;

            arkusz.Cell(1, kol_il - 10).Value = "Zakup";
            arkusz.Cell(1, kol_il - 10).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            arkusz.Range(arkusz.Cell(1, kol_il - 10), arkusz.Cell(1, LastCell.Address.ColumnNumber))
                    .Row(1).Merge();

            // Returned as lastColumn, 42 in the example. Zapisz_XM writes the purchase total at 41
            // and the remarks at 42.
            return LastCell.Address.ColumnNumber;
        }
    }

    public class Dok_sprz
    {
        public string Nabywca { get; set; }
        public string Nr_Fv_sprz { get; set; }
        public string Nr_kontraktu { get; set; }
        public string Data_fv_sprz { get; set; }
        public string Termin_plat_sprz { get; set; }
        public Double Kurs_sprz { get; set; }
        public List<rozliczenie_Dravevan> Zaplaty_sprz_all { get; set; }
        public int max_il_zaplat_zak
        {
            get
            {
                // Returns 0 for a document without positions, as Poz_sprz.max_il_zaplat_zak does
                // for a position without turnovers.
                if (Poz_sprz != null && Poz_sprz.Count > 0)
                    return Poz_sprz.Max(p => p.max_il_zaplat_zak);
                else return 0;
            }
        }
        /// <summary>
        /// The largest sale payment count over all turnovers of all positions, or 0 when there are
        /// no positions.
        /// </summary>
        public int max_il_zaplat_sprz
        {
            get
            {
                if (Poz_sprz != null && Poz_sprz.Count > 0)
                    return Poz_sprz.Max(p => p.max_il_zaplat_sprz);
                else return 0;
            }
        }
    /// <summary>
    /// A field rather than a property, initialized to an empty list, so a new document counts as
    /// having no positions.
    /// </summary>
    public List<Poz_sprz> Poz_sprz = new List<Poz_sprz>();
    }

    public class rozliczenie_Dravevan
    {
        public RozliczenieSP rozliczenieS { get; set; }
        public Currency Zostalo_z_platnosci { get; set; }
        public string Waluta_paltnosci { get; set; }
    }

    /// <summary>
    /// One payment. Data, Waluta, Kurs and Kwota_w_walucie_zaplaty are the four cells written for
    /// each payment group, and Kwota_w_walucie_zaplaty is also the amount summed into the totals.
    /// </summary>
    public class zaplata_Dravevan
    {
        public string Data { get; set; }
        public double Kurs { get; set; }
        public string Waluta { get; set; }
        public Currency Kwota_W_WALUCIE_PLATNOSCI { get; set; }
        public Currency Kwota_w_walucie_zaplaty { get; set; }
        public Currency Zostalo { get; set; }
    }
    /// <summary>
    /// One document position. The constructor sets obroty to an empty list, so the maximum
    /// properties return 0 until turnovers are added.
    /// </summary>
    public class Poz_sprz
    {
        public string Nr_kontraktu { get; set; }
        public List<L_obrot> obroty { get; set; }
        public string waluta_sprz { get; set; }
        public string nazwa_towaru { get; set; }
        public Poz_sprz()
        {
            obroty = new List<L_obrot>();
        }

        /// <summary>
        /// The largest purchase payment count among this position's turnovers, or 0 without
        /// turnovers.
        /// </summary>
        public int max_il_zaplat_zak
        {
            get
            {
                if (obroty != null && obroty.Count > 0)
                    return obroty.Max(p => p.ilosz_zaplat_zak);
                else return 0;
            }
        }
        public int max_il_zaplat_sprz
        {
            get
            {
                if (obroty != null && obroty.Count > 0)
                    return obroty.Max(p => p.ilosc_zaplat_sprz);
                else return 0;
            }
        }
    }

    /// <summary>
    /// One turnover, written as a single spreadsheet row: sale values on the left, the matching
    /// purchase values on the right, and each side's payment lists.
    /// </summary>
    public class L_obrot
    {
        public double Ilosc { get; set; }
        public Currency Cena_netto_sprz { get; set; }
        public Currency Wartosc_netto_sprz_wyliczona { get; set; }
        public Currency Wartosc_brutto_sprz_wyliczona { get; set; }
        public string Dostawca { get; set; }
        public string Nr_fv_Zak { get; set; }
        public Double Ilosc_zak { get; set; }
        public Currency Cena_netto_zak { get; set; }
        public string Data_FV_Zak { get; set; }
        public Currency Wartosc_netto_zak_wyliczana { get; set; }
        public Currency Wartosc_brutto_zak_wyliczana { get; set; }

        public string Waluta_zak { get; set; }
        public double Kurs_zak { get; set; }
        public string Termin_zak { get; set; }

        public Currency Zaplacona_kwota_sprz { get; set; }
        public Currency Zaplacona_kwota_zak { get; set; }

        public List<zaplata_Dravevan> Zaplaty_sprz { get; set; }
        public List<zaplata_Dravevan> Zaplaty_zak { get; set; }

        public int ilosc_zaplat_sprz
        {
            get { return Zaplaty_sprz.Count; }
        }
        /// <summary>
        /// The purchase counterpart of ilosc_zaplat_sprz, read by Poz_sprz.max_il_zaplat_zak.
        /// </summary>
        public int ilosz_zaplat_zak
        {
            get { return Zaplaty_zak.Count; }
        }

        public string Nr_kontraktu_dostawca { get; set; }
        public string uwagi { get; set; }
    }
}
