/*
 * Builds the printable medical-expense report as a WPF FlowDocument from the rows shown in
 * dgAllForRapport. The rows are first copied, column by column, into parallel string arrays, and
 * the invoice and reimbursed amounts are summed as they are read. The arrays are then laid out
 * thirty rows per page. Each page is its own Table holding a company header with the active
 * filters, a report title, a column header with the data rows, a carry-over or totals line, and a
 * footer logo. An exception thrown while building shows a message box, and whatever was built up
 * to that point is still returned.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : Window
    {
        /// <summary>
        /// Reads many controls of the window (the grid, logos, company labels, filter combo boxes
        /// and text boxes, lbPrecSuiv and _nomS) and creates WPF Label and Image elements, so it
        /// has to run on the window's UI thread. The document is built in two passes: data is
        /// gathered into arrays with running totals, then pages are generated from those arrays.
        /// </summary>
        private FlowDocument documentImpressionRapport()
        {
            
            // Created outside the try block so the method can always return a document, even an
            // empty or partly filled one after an error.
            FlowDocument myFlowDoc = new FlowDocument();
            try
            {

                myFlowDoc.Name = "flowDoc";
                myFlowDoc.FontFamily = new FontFamily("Arial");
                myFlowDoc.FontSize = 11.5;
                // ColumnWidth and PageWidth are fixed values. Together with the fixed label widths
                // below, they decide how the report fits on the page.
                myFlowDoc.ColumnWidth = 675;
                myFlowDoc.PageWidth = 1380;
                myFlowDoc.Foreground = Brushes.Black;
                myFlowDoc.FontWeight = FontWeights.ExtraLight;

                // The row count comes from Items while the loop below walks ItemsSource. Each
                // array gets two spare slots, so index nbrLignS exists and stays null. The page
                // loop relies on this null entry to detect the end of the data.
                int nbrLignS = dgAllForRapport.Items.Count;
                string[] tabMatricule = new string[nbrLignS + 2];
                string[] tabNom = new string[nbrLignS + 2];
                string[] tabLocalisation = new string[nbrLignS + 2];
                string[] tabReference = new string[nbrLignS + 2];
                string[] tabDate = new string[nbrLignS + 2];
                string[] tabNature = new string[nbrLignS + 2];
                string[] tabPrestataire = new string[nbrLignS + 2];
                string[] tabFacture = new string[nbrLignS + 2];
                string[] tabTaux = new string[nbrLignS + 2];
                string[] tabRbmé = new string[nbrLignS + 2];
                string[] tabBeneficiaire = new string[nbrLignS + 2];
                // val holds one parsed amount at a time as a float; the running totals are doubles
                // and add up every row, not one page.
                float val = 0;
                string s;
                string f;
                int n = 0;
                double tblFacture=0;
                double tblRemb = 0;
                // Each item must be a DataRowView that has all the columns named below. A wrong
                // type, a missing column or an unparsable value throws, and the catch block ends
                // the build.
                foreach (DataRowView row in dgAllForRapport.ItemsSource)
                {
                    s = row["Matricule"].ToString();
                    tabMatricule[n] = s;
                    s = row["Nom Prénom"].ToString();
                    tabNom[n] = s;
                    s = row["Localisation"].ToString();
                    tabLocalisation[n] = s;
                    s = row["Référence"].ToString();
                    tabReference[n] = s;
                    s = row["Date Remboursé"].ToString();
                    // The stored date is re-parsed with the current culture and reduced to a short
                    // date. A filled row therefore never has a null date, which the page loop uses
                    // as its end test.
                    tabDate[n] = DateTime.Parse(s).ToShortDateString();
                    s = row["Nature"].ToString();
                    tabNature[n] = s;
                    s = row["Prestataire"].ToString();
                    tabPrestataire[n] = s;
                    // Dots are turned into commas for the display pattern. The amount is parsed
                    // with the invariant culture, with the comma read back as the decimal point.
                    s = row["Facture"].ToString().Replace(".", ",");
                    // Example: a stored value of "12.5" becomes "12,5" in s, then "12.5" again for
                    // the invariant parse, giving 12.5.
                    val = float.Parse(s.Replace(",", "."), CultureInfo.InvariantCulture);
                    // The format helper receives the comma form of the text and returns the format
                    // string that float.ToString applies to the parsed value.
                    f = format(s, 0);
                    tabFacture[n] = val.ToString(f);
                    // The invoice total grows with every row before any page is drawn, so the last
                    // page can show the grand total.
                    tblFacture = tblFacture + val;
                    // The rate is copied as text with no parsing or formatting.
                    s = row["LeTaux"].ToString();
                    tabTaux[n] = s;
                    s = row["Remboursé"].ToString().Replace(".", ",");
                    val = float.Parse(s.Replace(",", "."), CultureInfo.InvariantCulture);
                    f = format(s, 0);
                    tabRbmé[n] = val.ToString(f);
                    // Same parse-and-format path as the invoice, feeding the reimbursed grand
                    // total.
                    tblRemb = tblRemb + val;
                    s = row["Beneficiaire"].ToString();
                    tabBeneficiaire[n] = s;
                    // n is the array index for the next row; after the loop it equals the number
                    // of rows copied.
                    n++;
                }

                // reste counts rows still to be placed and drives the page loop; ligne is the
                // global index into the arrays across all pages.
                int reste = nbrLignS;
                int nbrParPage = 30;
                int ligne = 0;
                // Page count is the quotient rounded up. Example: 65 rows gives 2.1666, truncated
                // to 2; the fraction times 100 is 16, so there are 3 pages. 60 rows gives exactly
                // 2. Any nonzero remainder is at least 1/30, so the test after the truncation
                // always sees a value of at least 3.
                double nbrPagesCalc = (double)nbrLignS / nbrParPage;
                int page = 1;
                int nbrPages = (int)nbrPagesCalc;
                if (nbrPages == 0)
                {
                    // With fewer than 30 rows the quotient truncates to 0, so the count is forced
                    // to one page. With zero rows, the page loop below never runs.
                    nbrPages = 1;
                }
                else if ((int)((nbrPagesCalc - nbrPages) * 100) > 0)
                {
                    nbrPages = nbrPages + 1;
                }
                // One iteration builds one page. When there are no rows, reste starts at 0 and the
                // document stays empty.
                while (reste > 0)
                {
                    //Table pour chaque page
                    Table myTable = new Table();
                    // Each page table is added to the document as soon as it is created. Filling
                    // it afterwards still changes the same object the document holds.
                    myTable.Background = Brushes.Transparent;
                    myTable.Margin = new Thickness(10, 50, 15, 50);
                    myTable.CellSpacing = 0;
                    myFlowDoc.Blocks.Add(myTable);

                    // Forty columns. Row 0 splits them into cells spanning 21, 11 and 8, which add
                    // up to 40, and every later row uses a single cell spanning 32.
                    int rmnd = 40;
                    for (int i = 0; i < rmnd; i++)
                    {
                        myTable.Columns.Add(new TableColumn());
                    }


                    TableRowGroup trg = new TableRowGroup();
                    myTable.RowGroups.Add(trg);
                    // Five fixed rows, used by index below: 0 header, 1 title, 2 grid, 3 totals or
                    // carry-over, 4 footer.
                    for (int ij = 0; ij < 5; ij++)
                    {
                        trg.Rows.Add(new TableRow());
                    }

                    //En tête *********************************************************************************
                    TableCell tblCell = new TableCell();
                    // Left header cell holds the logo or company name, then the company name,
                    // address and contact labels.
                    tblCell.ColumnSpan = 21;
                    Paragraph par = new Paragraph();
                    bool avecLogo = true;
                    // A logo source whose URI text does not start with "pack" is shown as a
                    // 75-high image. A pack URI makes the header fall back to the company name in
                    // 18-point text.
                    if (imgLogoS.Source.ToString().Substring(0,4)!="pack"){
                        Image img2 = new Image();
                        img2.Height = 75;
                        img2.Source = imgLogoS.Source;
                        par.Inlines.Add(img2);
                    }
                    else{
                        // Replaces the empty paragraph created above, so the fallback header holds
                        // only the name.
                        par = new Paragraph(new Run(_nomS));
                        par.FontSize = 18;
                        avecLogo = false;
                    }
                    Paragraph par0 = new Paragraph();
                    // The company name label is added only next to a logo, because without a logo
                    // the name already appears in par.
                    if (avecLogo)
                    {
                        Label tb2 = new Label();
                        tb2.Content = lbNomSociete.Content;
                        tb2.FontSize = lbNomSociete.FontSize;
                        tb2.FontFamily = lbNomSociete.FontFamily;
                        tb2.Foreground = lbNomSociete.Foreground;
                        tb2.Padding = lbNomSociete.Padding;
                        tb2.Width = 385;
                        tb2.Background = Brushes.White;
                        par0.Inlines.Add(tb2);
                    }

                    // The address and contact labels copy content and styling from the window's
                    // own labels and are always shown, 385 wide each.
                    Label tb = new Label();
                    tb.Content = lbAdresse.Content;
                    tb.FontSize = lbAdresse.FontSize;
                    tb.FontFamily = lbAdresse.FontFamily;
                    tb.Foreground = lbAdresse.Foreground;
                    tb.Padding = lbAdresse.Padding;
                    tb.Width = 385;
                    par0.Inlines.Add(tb);

                    Label tb3 = new Label();
                    tb3.Content = lbContact.Content;
                    tb3.FontSize = lbContact.FontSize;
                    tb3.FontFamily = lbContact.FontFamily;
                    tb3.Foreground = lbContact.Foreground;
                    tb3.Padding = lbContact.Padding;
                    tb3.Width = 385;
                    par0.Inlines.Add(tb3);

                    tblCell.Blocks.Add(par);
                    tblCell.Blocks.Add(par0);

                    // Middle header cell, spanning 11 columns: date block, then title, then the
                    // boxed filter area.
                    TableCell tblCell2 = new TableCell();
                    tblCell2.ColumnSpan = 11;
                    tblCell2.Padding = new Thickness(5, 0, 0, 0);
                    tblCell2.TextAlignment = TextAlignment.Center;
                    Paragraph par2 = new Paragraph();
                    par2.TextAlignment = TextAlignment.Right;
                    StackPanel sp4 = new StackPanel();
                    Label lDt = new Label();
                    lDt.BorderBrush = Brushes.Green;
                    lDt.BorderThickness = new Thickness(0, 0, 0, 1);
                    // Today's date is printed with a green underline. The empty 55-high label
                    // below it gives a framed blank area under the date.
                    lDt.Content = DateTime.Today.ToShortDateString();
                    lDt.HorizontalContentAlignment = HorizontalAlignment.Right;
                    sp4.Children.Add(lDt);
                    Label lDtV = new Label();
                    lDtV.Height = 55;
                    lDtV.BorderBrush = Brushes.Green;
                    lDtV.BorderThickness = new Thickness(0, 1, 0, 0);
                    lDtV.Margin = new Thickness(0, 1, 0, 1);
                    sp4.Children.Add(lDtV);
                    par2.Inlines.Add(sp4);

                    Paragraph par22 = new Paragraph();
                    par22.TextAlignment = TextAlignment.Right;
                    Label lb = new Label();
                    lb.Content = "FRAIS MEDICAUX";
                    lb.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb.FontSize = 20;
                    lb.Foreground = Brushes.CadetBlue;
                    lb.FontFamily = new FontFamily("Segoe UI");
                    lb.Width = 340;
                    lb.Padding = new Thickness(0, 0, 0, 0);
                    par22.Inlines.Add(lb);
                    // A 1-high bordered label used as a 346-wide horizontal rule above the filter
                    // box.
                    Label lb3 = new Label();
                    lb3.BorderBrush = Brushes.Green;
                    lb3.BorderThickness = new Thickness(1);
                    lb3.Height = 1;
                    lb3.Width = 346;
                    lb3.Padding = new Thickness(0, 5, 0, 3);
                    par22.Inlines.Add(lb3);
                    // Each filter line is a 131-wide name with a left border, a 200-wide value and
                    // a 15-wide spacer with a right border. 131 + 200 + 15 = 346, the same width
                    // as the rules, so the green borders form a closed box.
                    Label lb40 = new Label();
                    lb40.Content = cbVariableFiltre.Text  + " : ";
                    lb40.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb40.BorderBrush = Brushes.Green;
                    lb40.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb40.Padding = new Thickness(0, 5, 0, 3);
                    lb40.Foreground = Brushes.LightGreen;
                    lb40.Width = 131;
                    par22.Inlines.Add(lb40);
                    Label lb41 = new Label();
                    lb41.Content = tbValeurFiltre.Text;
                    lb41.BorderThickness = new Thickness(0, 0, 0, 1);
                    lb41.BorderBrush = Brushes.LightGray;
                    lb41.Padding = new Thickness(5, 3, 5, 2);
                    lb41.Width = 200;
                    par22.Inlines.Add(lb41);
                    Label lb5x = new Label();
                    lb5x.Content = "Y";
                    lb5x.Padding = lb40.Padding;
                    // The "Y" text is painted transparent. The label exists only to give the line
                    // its height and right border.
                    lb5x.Foreground = Brushes.Transparent;
                    lb5x.BorderBrush = Brushes.Green;
                    lb5x.Width = 15;
                    lb5x.BorderThickness = new Thickness(0, 0, 1, 0);
                    par22.Inlines.Add(lb5x);
                    //
                    Label lb42 = new Label();
                    lb42.Content = cbVariableFiltre1.Text  + " : ";
                    lb42.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb42.BorderBrush = Brushes.Green;
                    lb42.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb42.Padding = new Thickness(0, 5, 0, 3);
                    lb42.Foreground = Brushes.LightGreen;
                    lb42.Width = 131;
                    par22.Inlines.Add(lb42);
                    Label lb43 = new Label();
                    lb43.Content = tbValeurFiltre1.Text;
                    lb43.BorderThickness = new Thickness(0, 0, 0, 1);
                    lb43.BorderBrush = Brushes.LightGray;
                    lb43.Padding = new Thickness(5, 3, 5
                        , 2);
                    lb43.Width = 200;
                    par22.Inlines.Add(lb43);
                    Label lb7x = new Label();
                    lb7x.Content = "Y";
                    lb7x.Padding = lb42.Padding;
                    lb7x.Foreground = Brushes.Transparent;
                    lb7x.BorderBrush = Brushes.Green;
                    lb7x.Width = 15;
                    lb7x.BorderThickness = new Thickness(0, 0, 1, 0);
                    par22.Inlines.Add(lb7x);
                    //
                    Label lb44 = new Label();
                    lb44.Content = cbVariableFiltre2.Text + " : ";
                    lb44.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb44.BorderBrush = Brushes.Green;
                    lb44.BorderThickness = new Thickness(1, 0, 0, 0);
                    lb44.Padding = new Thickness(0, 5, 0, 3);
                    lb44.Foreground = Brushes.LightGreen;
                    lb44.Width = 131;
                    par22.Inlines.Add(lb44);
                    Label lb45 = new Label();
                    lb45.Content = tbValeurFiltre2.Text;
                    lb45.BorderThickness = new Thickness(0, 0, 0, 1);
                    lb45.BorderBrush = Brushes.LightGray;
                    lb45.Padding = new Thickness(5, 3, 5
                        , 2);
                    lb45.Width = 200;
                    par22.Inlines.Add(lb45);
                    Label lb9x = new Label();
                    lb9x.Content = "Y";
                    lb9x.Padding = lb44.Padding;
                    lb9x.Foreground = Brushes.Transparent;
                    lb9x.BorderBrush = Brushes.Green;
                    lb9x.Width = 15;
                    lb9x.BorderThickness = new Thickness(0, 0, 1, 0);
                    par22.Inlines.Add(lb9x);
                    //
                    Label lb3x = new Label();
                    lb3x.Content = "B";
                    lb3x.Height = 10;
                    lb3x.Width = 15;
                    lb3x.BorderBrush = Brushes.Green;
                    lb3x.BorderThickness = new Thickness(1, 0, 0, 0);
                    par22.Inlines.Add(lb3x);
                    Label lb3y = new Label();
                    lb3y.BorderBrush = Brushes.LightGray;
                    lb3y.Height = 10;
                    lb3y.Width = 316;
                    lb3y.Padding = new Thickness(0, 0, 0, 0);
                    par22.Inlines.Add(lb3y);
                    Label lb3z = new Label();
                    lb3z.Content = "Y";
                    lb3z.Height = 10;
                    lb3z.BorderBrush = Brushes.Green;
                    lb3z.Width = 15;
                    lb3z.BorderThickness = new Thickness(0, 0, 1, 0);
                    par22.Inlines.Add(lb3z);
                    // Closing 346-wide rule under the filter box.
                    Label lb3w = new Label();
                    lb3w.BorderBrush = Brushes.Green;
                    lb3w.BorderThickness = new Thickness(1);
                    lb3w.Height = 1;
                    lb3w.Width = 346;
                    lb3w.Padding = new Thickness(0, 0, 0, 0);
                    par22.Inlines.Add(lb3w);
                    //
                    //
                    tblCell2.Blocks.Add(par2);
                    tblCell2.Blocks.Add(par22);

                    //************************************************************************************************
                    TableCell tblCell3 = new TableCell();
                    // Right header cell, left empty, spanning the remaining 8 of the 40 columns.
                    tblCell3.ColumnSpan = 8;
                    tblCell3.Padding = new Thickness(5, 0, 0, 0);
                    tblCell3.TextAlignment = TextAlignment.Center;

                    // Cells are added left to right, and their spans must keep adding up to the
                    // table's 40 columns.
                    trg.Rows[0].Cells.Add(tblCell);
                    trg.Rows[0].Cells.Add(tblCell2);
                    trg.Rows[0].Cells.Add(tblCell3);



                    //intTitreRapport*************************************************************
                    TableCell tbl2Cell = new TableCell();
                    // Title row; this cell and each row below span 32 columns.
                    tbl2Cell.ColumnSpan = 32;
                    Paragraph par2Cell = new Paragraph();
                    par2Cell.Margin = new Thickness(0, 5, 0, 5);
                    Label l = new Label();
                    l.Content = "Rapport récapitulatif ".ToUpper();
                    // The lbPrecSuiv text is appended only when no filter variable is chosen in
                    // any of the three combo boxes.
                    if (String.IsNullOrEmpty( cbVariableFiltre.Text) && String.IsNullOrEmpty(cbVariableFiltre1.Text) && String.IsNullOrEmpty(cbVariableFiltre2.Text))
                    {
                        l.Content = l.Content.ToString() + lbPrecSuiv.Content.ToString();
                    }
                    l.FontSize = 15;
                    l.HorizontalContentAlignment = HorizontalAlignment.Left;
                    par2Cell.Inlines.Add(l);
                    tbl2Cell.Blocks.Add(par2Cell);
                    trg.Rows[1].Cells.Add(tbl2Cell);

                    //intTableauentête3*************************************************************
                    TableCell tbl3Cell = new TableCell();
                    tbl3Cell.ColumnSpan = 32;
                    // Grid cell: one green-bordered cell holds the header paragraph and one
                    // paragraph per data row.
                    tbl3Cell.BorderBrush = Brushes.Green;
                    tbl3Cell.BorderThickness = new Thickness(1);
                    tbl3Cell.Padding = new Thickness(0.5);
                    Paragraph par3Cell = new Paragraph();
                    par3Cell.Background = Brushes.LightGreen;
                    par3Cell.BorderBrush = Brushes.Green;
                    par3Cell.BorderThickness = new Thickness(0, 0, 0, 1);
                    // lb3 is reused here. The rule label made earlier stays in the filter box, and
                    // from now on lb3 is the "N°" column header, the width and border template for
                    // the row number and page counter.
                    lb3 = new Label();
                    lb3.Content = "N° ";
                    lb3.BorderBrush = Brushes.Green;
                    lb3.BorderThickness = new Thickness(0, 0, 1, 0);
                    lb3.HorizontalContentAlignment = HorizontalAlignment.Right;
                    // Header widths are 35, 70, 170, 100, 80, 70, 100, 120, 70, 55, 70 and 110,
                    // which add up to 1050. Each data row copies these, so changing a header width
                    // moves that whole column.
                    lb3.Width = 35;

                    par3Cell.Inlines.Add(lb3);
                    Label lb16 = new Label();
                    lb16.Content = "Matricule";
                    lb16.BorderBrush = Brushes.Green;
                    lb16.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb16.Width = 70;
                    par3Cell.Inlines.Add(lb16);
                    
                    Label lb4 = new Label();
                    lb4.Content = "Nom & Prénom";
                    lb4.BorderBrush = Brushes.Green;
                    lb4.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb4.Width = 170;
                    par3Cell.Inlines.Add(lb4);
                    
                    Label lb5 = new Label();
                    lb5.Content = "Localisation";
                    lb5.BorderBrush = Brushes.Green;
                    lb5.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb5.Width = 100;
                    par3Cell.Inlines.Add(lb5);
                    
                    Label lb6 = new Label();
                    lb6.Content = "Référence";
                    lb6.BorderBrush = Brushes.Green;
                    lb6.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb6.Width = 80;
                    par3Cell.Inlines.Add(lb6);
                    
                    Label lb7 = new Label();
                    lb7.Content = "Date";
                    lb7.BorderBrush = Brushes.Green;
                    lb7.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb7.Width = 70;
                    par3Cell.Inlines.Add(lb7);

                    Label lb8 = new Label();
                    lb8.Content = "Nature";
                    lb8.BorderBrush = Brushes.Green;
                    lb8.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb8.Width = 100;
                    par3Cell.Inlines.Add(lb8);

                    Label lb9 = new Label();
                    lb9.Content = "Prestataire";
                    lb9.BorderBrush = Brushes.Green;
                    lb9.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb9.Width = 120;
                    par3Cell.Inlines.Add(lb9);

                    Label lb10 = new Label();
                    lb10.Content = "Facture";
                    lb10.BorderBrush = Brushes.Green;
                    lb10.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb10.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb10.Width = 70;
                    par3Cell.Inlines.Add(lb10);

                    Label lb11 = new Label();
                    lb11.Content = "Taux(%)";
                    lb11.BorderBrush = Brushes.Green;
                    lb11.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb11.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb11.Width = 55;
                    par3Cell.Inlines.Add(lb11);

                    Label lb12 = new Label();
                    lb12.Content = "Remboursé";
                    lb12.BorderBrush = Brushes.Green;
                    lb12.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb12.BorderThickness = new Thickness(0, 0, 1, 0);
                    
                    lb12.Width = 70;
                    par3Cell.Inlines.Add(lb12);

                    Label lb13 = new Label();
                    lb13.Content = "Bénéficiaire";
                    lb13.BorderBrush = Brushes.Green;
                    lb13.BorderThickness = new Thickness(0);
                    
                    lb13.Width = 110;
                    par3Cell.Inlines.Add(lb13);
                    //
                    tbl3Cell.Blocks.Add(par3Cell);
                    
                    // Fills at most 30 rows on this page, continuing from the global ligne index.
                    for (int j = 0; j < nbrParPage; j++)
                    {
                        // reste is decremented before the end test, so on a short last page it
                        // goes below zero. Example with 65 rows: page 3 places rows 61 to 65
                        // (reste goes from 5 to 0), then at j = 5 reste becomes -1 and tabDate[65]
                        // is null, so the loop breaks and the page loop ends.
                        reste--;
                        // The first null date marks the spare slot after the last copied row.
                        if(tabDate[ligne]==null) { break; }

                        Paragraph par4Cell = new Paragraph();
                        // Element names carry the global row index, so they stay distinct across
                        // all pages of the document.
                        par4Cell.Name = "_ligneBemb" + ligne;
                        // The stripe depends on j, which restarts each page, so every page begins
                        // with a transparent row followed by a mint row.
                        par4Cell.Background = (j % 2 == 0) ? Brushes.Transparent : Brushes.MintCream;
                        Label lb2 = new Label();
                        lb2.Name = "_numL" + ligne;
                        // Row numbers are 1-based and run on across pages; the first row on page 2
                        // is 31.
                        lb2.Content = (ligne + 1).ToString();
                        // Width, border and alignment come from the matching header label, which
                        // keeps each cell under its header.
                        lb2.Width = lb3.Width;
                        lb2.BorderBrush = lb3.BorderBrush;
                        lb2.BorderThickness = lb3.BorderThickness;
                        lb2.HorizontalContentAlignment = lb3.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb2);
                        Label lb1 = new Label();
                        lb1.Name = "_matL" + ligne;
                        lb1.Content = tabMatricule[ligne];
                        lb1.Width = lb16.Width;
                        lb1.BorderBrush = lb16.BorderBrush;
                        lb1.BorderThickness = lb16.BorderThickness;
                        lb1.HorizontalContentAlignment = lb16.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb1);

                        Label lb17 = new Label();
                        lb17.Name = "_nomL" + ligne;
                        lb17.Content = tabNom[ligne];
                        lb17.Width = lb4.Width;
                        lb17.BorderBrush = lb4.BorderBrush;
                        lb17.BorderThickness = lb4.BorderThickness;
                        lb17.HorizontalContentAlignment = lb4.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb17);

                        Label lb18 = new Label();
                        lb18.Name = "_locL" + ligne;
                        lb18.Content = tabLocalisation[ligne];
                        lb18.Width = lb5.Width;
                        lb18.BorderBrush = lb5.BorderBrush;
                        lb18.BorderThickness = lb5.BorderThickness;
                        lb18.HorizontalContentAlignment = lb5.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb18);

                        Label lb19 = new Label();
                        lb19.Name = "_refL" + ligne;
                        lb19.Content = tabReference[ligne];
                        lb19.Width = lb6.Width;
                        lb19.BorderBrush = lb6.BorderBrush;
                        lb19.BorderThickness = lb6.BorderThickness;
                        lb19.HorizontalContentAlignment = lb6.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb19);

                        Label lb20 = new Label();
                        lb20.Name = "_datL" + ligne;
                        lb20.Content = tabDate[ligne];
                        lb20.Width = lb7.Width;
                        lb20.BorderBrush = lb7.BorderBrush;
                        lb20.BorderThickness = lb7.BorderThickness;
                        lb20.HorizontalContentAlignment = lb7.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb20);

                        Label lb21 = new Label();
                        lb21.Name = "_natL" + ligne;
                        lb21.Content = tabNature[ligne];
                        lb21.Width = lb8.Width;
                        lb21.BorderBrush = lb8.BorderBrush;
                        lb21.BorderThickness = lb8.BorderThickness;
                        lb21.HorizontalContentAlignment = lb8.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb21);

                        Label lb22 = new Label();
                        lb22.Name = "_prsL" + ligne;
                        lb22.Content = tabPrestataire[ligne];
                        lb22.Width = lb9.Width;
                        lb22.BorderBrush = lb9.BorderBrush;
                        lb22.BorderThickness = lb9.BorderThickness;
                        lb22.HorizontalContentAlignment = lb9.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb22);

                        Label lb23 = new Label();
                        lb23.Name = "_facL" + ligne;
                        // Amounts are printed with the strings formatted during the gathering
                        // pass; no parsing happens here.
                        lb23.Content = tabFacture[ligne];
                        lb23.Width = lb10.Width;
                        lb23.BorderBrush = lb10.BorderBrush;
                        lb23.BorderThickness = lb10.BorderThickness;
                        lb23.HorizontalContentAlignment = lb10.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb23);

                        Label lb24 = new Label();
                        lb24.Name = "_tauL" + ligne;
                        lb24.Content = tabTaux[ligne];
                        lb24.Width = lb11.Width;
                        lb24.BorderBrush = lb11.BorderBrush;
                        lb24.BorderThickness = lb11.BorderThickness;
                        lb24.HorizontalContentAlignment = lb11.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb24);

                        Label lb25 = new Label();
                        lb25.Name = "_rmbL" + ligne;
                        lb25.Content = tabRbmé[ligne];
                        lb25.Width = lb12.Width;
                        lb25.BorderBrush = lb12.BorderBrush;
                        lb25.BorderThickness = lb12.BorderThickness;
                        lb25.HorizontalContentAlignment = lb12.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb25);

                        Label lb30 = new Label();
                        lb30.Name = "_bnfL" + ligne;
                        lb30.Content = tabBeneficiaire[ligne];
                        lb30.Width = lb13.Width;
                        lb30.BorderBrush = lb13.BorderBrush;
                        lb30.BorderThickness = lb13.BorderThickness;
                        lb30.HorizontalContentAlignment = lb13.HorizontalContentAlignment;
                        par4Cell.Inlines.Add(lb30);
                        //
                        tbl3Cell.Blocks.Add(par4Cell);
                        // ligne is not reset between pages, so the next page picks up where this
                        // one stopped.
                        ligne++;
                    }
                    // The grid cell is added only after all its rows are in it.
                    trg.Rows[2].Cells.Add(tbl3Cell);
                    //Totaux de fin de grille**************************************************************
                    TableCell tbl4Cell = new TableCell();
                    tbl4Cell.ColumnSpan = 32;
                    tbl4Cell.BorderBrush = Brushes.Green;
                    tbl4Cell.BorderThickness = new Thickness(1, 0, 1, 1);
                    tbl4Cell.Padding = new Thickness(0.5);
                    Paragraph par5Cell = new Paragraph();
                    par5Cell.Background = Brushes.LightGreen;
                    Label lb29 = new Label();
                    // Page counter such as "2/3", placed under the 35-wide number column.
                    lb29.Content = page + "/" + nbrPages;
                    lb29.Width = lb3.Width;
                    lb29.BorderBrush = lb3.BorderBrush;
                    lb29.BorderThickness = lb3.BorderThickness;
                    par5Cell.Inlines.Add(lb29);
                    // Full grid width, the sum of all header widths, which is 1050 with the
                    // current values.
                    double largeur = lb3.Width + lb16.Width + lb4.Width + lb5.Width + lb6.Width + lb7.Width + lb8.Width + lb9.Width + lb10.Width + lb11.Width + lb12.Width + lb13.Width;
                    Paragraph par7Cell = new Paragraph();

                    // Every page but the last shows only a note that totals appear on the final
                    // page.
                    if (page != nbrPages)
                    {
                        Label lb28 = new Label();
                        lb28.Content = "Les totaux reportés à la page " + nbrPages + " ";
                        lb28.BorderBrush = lb16.BorderBrush;
                        lb28.BorderThickness = lb16.BorderThickness;
                        lb28.HorizontalContentAlignment = HorizontalAlignment.Right;
                        // The note fills the rest of the line: 1050 - 35 = 1015.
                        lb28.Width = largeur - lb3.Width;
                        par5Cell.Inlines.Add(lb28);
                    }
                    else
                    {
                        Label lb27 = new Label();
                        lb27.Content = "Totaux des montants : ";
                        lb27.BorderBrush = lb16.BorderBrush;
                        lb27.BorderThickness = lb16.BorderThickness;
                        lb27.HorizontalContentAlignment = HorizontalAlignment.Right;
                        // Width 70 + 170 + 100 + 80 + 70 + 100 + 120 = 710. After the 35-wide
                        // counter this reaches 745, the left edge of the Facture column, so the
                        // total sits under it.
                        lb27.Width = lb16.Width + lb4.Width+lb5.Width+ lb6.Width+ lb7.Width+ lb8.Width+ lb9.Width;
                        par5Cell.Inlines.Add(lb27);

                        Label lb26 = new Label();
                        // Grand invoice total over every row of the report, formatted like the
                        // single amounts from its own text.
                        f = format(tblFacture.ToString(), 0);
                        lb26.Content = tblFacture.ToString(f);
                        lb26.BorderBrush = lb10.BorderBrush;
                        lb26.BorderThickness = lb10.BorderThickness;
                        lb26.HorizontalContentAlignment = lb10.HorizontalContentAlignment;
                        lb26.Width = lb10.Width;
                        par5Cell.Inlines.Add(lb26);

                        // Empty filler under the Taux column, so the reimbursed total lines up
                        // under Remboursé.
                        Label lb30 = new Label();
                        lb30.Content = "";
                        lb30.BorderBrush = lb11.BorderBrush;
                        lb30.BorderThickness = lb11.BorderThickness;
                        lb30.HorizontalContentAlignment = lb11.HorizontalContentAlignment;
                        lb30.Width = lb11.Width;
                        par5Cell.Inlines.Add(lb30);
                        

                        Label lb31 = new Label();
                        // Grand reimbursed total over every row, placed under the Remboursé
                        // column.
                        f = format(tblRemb.ToString(), 0);
                        lb31.Content = tblRemb.ToString(f);
                        lb31.BorderBrush = lb12.BorderBrush;
                        lb31.BorderThickness = lb12.BorderThickness;
                        lb31.HorizontalContentAlignment = lb12.HorizontalContentAlignment;
                        lb31.Width = lb12.Width;
                        par5Cell.Inlines.Add(lb31);

                        // Empty filler under Bénéficiaire so the totals line keeps the full grid
                        // width.
                        Label lb32 = new Label();
                        lb32.Content = "";
                        lb32.BorderBrush = lb13.BorderBrush;
                        lb32.BorderThickness = lb13.BorderThickness;
                        lb32.HorizontalContentAlignment = lb13.HorizontalContentAlignment;
                        lb32.Width = lb13.Width;
                        par5Cell.Inlines.Add(lb32);
                    }

                    tbl4Cell.Blocks.Add(par5Cell);
                    trg.Rows[3].Cells.Add(tbl4Cell);
                    //Pied de page***********************************
                    TableCell tbl5Cell = new TableCell();
                    tbl5Cell.ColumnSpan = 32;
                    tbl5Cell.Padding = new Thickness(0.5);
                    Paragraph par6Cell = new Paragraph();
                    Label lb60 = new Label();
                    // A 1050 - 65 = 985 wide blank label pushes the 65-wide print logo to the
                    // right edge of the grid.
                    lb60.Width = largeur;
                    lb60.Width = lb60.Width - 65;
                    Image img4 = new Image();
                    img4.Height = 19;
                    img4.Width = 65;
                    img4.Source = imgLogoImpression.Source;
                    par6Cell.Inlines.Add(lb60);
                    par6Cell.Inlines.Add(img4);
                    tbl5Cell.Blocks.Add(par6Cell);
                    // par7Cell is added without any content, after the logo paragraph.
                    tbl5Cell.Blocks.Add(par7Cell);
                    trg.Rows[4].Cells.Add(tbl5Cell);
                    // Advances the page number used in the counter and in the last-page test.
                    page++;
                }
            }
            catch (Exception ex1)
            {
                // The exception message and a printer hint are shown together. The page being
                // built at that point is left as it was when the exception occurred.
                MessageBox.Show(ex1.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression",
                     MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Returns the document in every case: full on success, partial after an error, and
            // empty when there were no rows.
            return myFlowDoc;
        }
    }
}
