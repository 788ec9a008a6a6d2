/*
 * Builds the printable FlowDocument for the yearly medical-expense follow-up, with one bordered
 * table for each page of up to 32 people. First, the rows bound to dgParPerso are copied into
 * parallel string arrays: ordinal, matricule, name, location, and three amounts formatted for
 * display. A page count is then worked out from the row total. Each page table repeats the same
 * five-row layout: a company header with the title and budget box, a banner, the column headings
 * with that page's rows, a page-number or totals row, and a footer image. The header and totals
 * print whatever the window's labels hold when this runs. Any exception stops the build, and the
 * partly filled document is still returned.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Globalization;

using System.Data;
using System.Data.SqlClient;
using System.Timers;
using System.Windows.Automation;
using System.Windows.Annotations;



using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Interop;
using System.Windows.Xps;




namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour FraisMedoc.xaml
    /// </summary>

    public partial class FraisMedoc : Window
    {

       /// <summary>
       /// Two counters carry across all pages: peti is the next array index to print and nolig is
       /// the number of rows still to place. Page k therefore starts exactly where page k-1
       /// stopped. If the grid has no rows, the page loop never runs and the document comes back
       /// with no blocks at all.
       /// </summary>
       private FlowDocument documentImpressionGlobal()
        {
            // The document is created before the try block so that the catch path can still return
            // it, holding every block added before the failure.
            FlowDocument dataTableDocument = new FlowDocument();
            try
            {

              
                dataTableDocument.Name = "flowDoc";
                dataTableDocument.FontFamily = new System.Windows.Media.FontFamily("Arial");
                dataTableDocument.FontSize = 11.5;
                // The seven data columns below add up to 735 wide and the table margins add 20
                // plus 30, so one 850-wide column holds a full row of labels.
                dataTableDocument.ColumnWidth = 850;
                dataTableDocument.MinPageHeight = 1120;// taille a4// 1120px = 29.7cm donc 1 cm = 37.7 px              
                dataTableDocument.Foreground = Brushes.Black;
                dataTableDocument.FontWeight = FontWeights.ExtraLight;


                // The row count sizes every array. The two spare slots leave num[totaligne] null,
                // and the row loop uses that null to detect that the last person has been printed.
                int totaligne = dgParPerso.Items.Count;
                // These are parallel arrays indexed by row position. prest holds the matricule,
                // refr the name, taux the location, and benef, lien and depens the annual
                // provision, total reimbursed and remainder as display strings.
                string[] num = new string[totaligne + 2];
                string[] prest = new string[totaligne + 2];
                string[] refr = new string[totaligne + 2];
                string[] taux = new string[totaligne + 2];
                string[] benef = new string[totaligne + 2];
                string[] lien = new string[totaligne + 2];
                string[] depens = new string[totaligne + 2];
                // flos holds each amount as a float just before formatting. A float keeps about
                // seven significant digits, so very large amounts are rounded to that before they
                // are printed.
                float flos = 0;
                string slos;
                string drty;
                int ii = 0;
                // Each item must be a DataRowView with the named columns below. A missing column,
                // or an item of another type, throws and lands in the catch.
                foreach (DataRowView post in dgParPerso.ItemsSource)
                {
                    // The 1-based ordinal printed in the N° column, so the first person shows 1.
                    num[ii] = (ii + 1).ToString();

                    // The matricule goes to prest and is printed under the Matricule heading.
                    slos =post["NumMatricule"].ToString();
                    prest[ii] = slos;

                    slos = post["Nom Prénom"].ToString();                    
                    refr[ii] = slos;

                    slos = post["Localisation"].ToString();
                    taux[ii] = slos;


                    // The decimal point is swapped for a comma for the display pattern; the amount
                    // is parsed with the invariant culture, the comma read back as the point. An empty
                    // or non-numeric cell throws here, and the catch at the end then shows a
                    // message and returns the document built up to that point.
                    slos = post["Provision Annuelle"].ToString().Replace(".", ",");
                    flos = float.Parse(slos.Replace(",", "."), CultureInfo.InvariantCulture);
                    // The pattern that format returns for this text is applied to the parsed
                    // float, so the printed string comes from the number and not from the raw cell
                    // text.
                    drty = format(slos, 0);
                    benef[ii] = flos.ToString(drty);

                    // The same conversion applies to the reimbursed total, which fills lien for
                    // the Remboursé column.
                    slos = post["Total Remboursé"].ToString().Replace(".", ",");
                    flos = float.Parse(slos.Replace(",", "."), CultureInfo.InvariantCulture);
                    drty = format(slos, 0);
                    lien[ii] = flos.ToString(drty);

                    // The same conversion applies to the remainder, which fills depens for the
                    // Reliquat column.
                    slos = post["Reliquat"].ToString().Replace(".", ",");
                    flos = float.Parse(slos.Replace(",", "."), CultureInfo.InvariantCulture);
                    drty = format(slos, 0);
                    depens[ii] = flos.ToString(drty);


                    // ii is the next free slot. After the loop it equals the number of rows
                    // copied.
                    ii++;
                }// fin foreach datasource


            


                // nolig drops by one for every row slot tried, including the slot that finds the
                // end of data. The page loop stops once it reaches zero or less.
                int nolpage = totaligne;
                int nolig = nolpage;
                // This is the number of data rows per page. It drives both the page count and the
                // inner row loop.
                int nolparpag = 32;
                int peti = 0;

                // For example, 70 rows give 70 / 32 = 2.1875, so nop starts at 2 after truncation.
                double tempdoble = double.Parse(nolpage.ToString()) / nolparpag;
                // result1 is the page number being built. It starts at 1 and goes up after each
                // table.
                int result1 = 1;
                int nop = (int)tempdoble;

                // Fewer than 32 rows truncate to 0, so one page is counted. Zero rows also count
                // one page, although no table is built for them.
                if (nop == 0)
                {
                    nop = 1;
                }
                else
                {
                    // The fractional part is scaled by 100 and truncated. For 70 rows, 0.1875
                    // gives 18, so a third page is counted. An exact multiple such as 64 rows
                    // gives 2.0, a remainder of 0, and stays at 2 pages. With 32 rows per page the
                    // smallest nonzero fraction is 1/32, which gives 3.
                    int reste = (int)((tempdoble - nop) * 100);
                    if (reste > 0)
                        nop = nop + 1;
                }

                // Each pass builds one page table. For 70 rows the passes print 32, 32 and 6 rows,
                // which matches nop = 3, so the last pass is the one that shows the totals.
                while (nolig > 0)
                {
                                // The grid has 40 columns. The first row splits them into spans of
                                // 21 and 19, and every other row spans all 40, so each row covers
                                // the full grid.
                                int par = 40;
                                Table curTable = new Table();
                                curTable.Background = Brushes.Transparent;
                                   curTable.Margin = new Thickness(20, 0, 30, 0);
                                curTable.CellSpacing = 0;
                                // The table is appended before it is filled, so the page tables
                                // appear in the document in page order.
                                dataTableDocument.Blocks.Add(curTable);

                                // Create 40 columns 
                                
                                for (int i = 0; i < par; i++)
                                {
                                    curTable.Columns.Add(new TableColumn());
                                }


                                // Create and add an empty TableRowGroup.
                                TableRowGroup trgBody = new TableRowGroup();
                                // A single row group holds five fixed rows. Row 0 is the header, 1
                                // the banner, 2 the headings and data, 3 the page number or
                                // totals, and 4 the footer.
                                curTable.RowGroups.Add(trgBody);

                                // Add 5 rows 
                             
                                for (int i = 0; i < 5; i++)
                                {
                                 

                                   // The rows are created empty first so that the code below can
                                   // address them as Rows[0] to Rows[4].
                                   trgBody.Rows.Add(new TableRow());
                                   
                           
                                }

                                TableCell tcPage = new TableCell();
                                // This cell takes 21 of the 40 columns for the logo or company
                                // name plus the address block. tcEntete takes the remaining 19.
                                tcPage.ColumnSpan = 21;
                                Paragraph pcPage = new Paragraph();
                                
                              
                                //// rangée 1

                                Boolean boollogo = true;

                                // If the text of imgLogoS.Source does not start with "pack", that
                                // image is printed 75 high. Otherwise the name in _nomS is printed
                                // at size 18. A null Source, or text shorter than four characters,
                                // throws here and goes to the catch.
                                if (imgLogoS.Source.ToString().Substring(0, 4) != "pack")
                                {
                                    Image imglogoImpr = new Image();
                                    imglogoImpr.Height = 75;
                                    imglogoImpr.Source = imgLogoS.Source;
                                    pcPage.Inlines.Add(imglogoImpr);
                                }
                                else
                                {
                                    // This replaces the empty paragraph, so the text paragraph is
                                    // the one that gets added to the cell.
                                    pcPage = new Paragraph(new Run(_nomS));
                                    pcPage.FontSize = 18;
                                    // boollogo false means the name is already in pcPage, so the
                                    // address block below leaves out its own name label.
                                    boollogo = false;

                                }



                                  Paragraph phAdresse = new Paragraph();
                                // When the logo was printed, the company name is added from
                                // lbNomSociete. Its font, colour and padding are copied so it
                                // prints like the window label.
                                if (boollogo == true)
                                {
                                    Label lblnomsoc = new Label();
                                    lblnomsoc.Content = lbNomSociete.Content;
                                    lblnomsoc.FontSize = lbNomSociete.FontSize;
                                    lblnomsoc.FontFamily = lbNomSociete.FontFamily;
                                    lblnomsoc.Foreground = lbNomSociete.Foreground;
                                    lblnomsoc.Padding = lbNomSociete.Padding;
                                    lblnomsoc.Width = 385;
                                    lblnomsoc.Background = Brushes.White;

                                    phAdresse.Inlines.Add(lblnomsoc);
                                }
                                // The address and contact labels are always printed, each 385
                                // wide, copying the look of lbAdresse and lbContact.
                                Label lblAdr = new Label();
                                lblAdr.Content = lbAdresse.Content;
                                lblAdr.FontSize = lbAdresse.FontSize;
                                lblAdr.FontFamily = lbAdresse.FontFamily;
                                lblAdr.Foreground = lbAdresse.Foreground;
                                lblAdr.Padding = lbAdresse.Padding;
                                lblAdr.Width = 385;

                                phAdresse.Inlines.Add(lblAdr);

                                Label lblphone = new Label();
                                lblphone.Content = lbContact.Content;
                                lblphone.FontSize = lbContact.FontSize;
                                lblphone.FontFamily = lbContact.FontFamily;
                                lblphone.Foreground = lbContact.Foreground;
                                lblphone.Padding = lbContact.Padding;
                                lblphone.Width = 385;
                                phAdresse.Inlines.Add(lblphone);



                                // Add paragraphs to cell.

                                tcPage.Blocks.Add(pcPage);
                                // The cell holds the logo or name paragraph first, then the
                                // address block.
                                tcPage.Blocks.Add(phAdresse);


                                
                                // Second cell spans the remaining columns, until the end of the row
                                TableCell tcEntete = new TableCell();
                                tcEntete.ColumnSpan = 19;
                                tcEntete.Padding = new Thickness(5, 0, 0, 0);
                                tcEntete.TextAlignment = TextAlignment.Center;

                               
                              
                                // This right-aligned paragraph holds a StackPanel with the date
                                // above a second rule.
                                Paragraph pcEnDroit = new Paragraph();

                                pcEnDroit.TextAlignment = TextAlignment.Right;

                                StackPanel spnlDtDep = new StackPanel();
                                Label lbldate = new Label();
                                lbldate.BorderBrush = Brushes.Green;
                                lbldate.BorderThickness = new Thickness(0, 0, 0, 1);
                                // Today's date, formatted with the current culture's short date
                                // pattern.
                                lbldate.Content = DateTime.Today.ToShortDateString();
                                lbldate.HorizontalContentAlignment = HorizontalAlignment.Right;

                                 // This label is 55 high and empty. Its top border sits one unit
                                 // below the date's bottom border because of the margin, which
                                 // draws a double green rule and leaves space before the title.
                                 Label lblligne = new Label();

                                 lblligne.Height = 55;
                                lblligne.BorderBrush = Brushes.Green;
                                lblligne.BorderThickness = new Thickness(0, 1, 0, 0);
                                lblligne.Margin = new Thickness(0, 1, 0, 1);

                                spnlDtDep.Children.Add(lbldate);
                                spnlDtDep.Children.Add(lblligne);
                             

                                pcEnDroit.Inlines.Add(spnlDtDep);
                                Paragraph phTitreS = new Paragraph();
                                phTitreS.TextAlignment = TextAlignment.Right;

                                Label lblt = new Label();
                                
                                // The content of lbPrecSuiv appears twice, in this title and again
                                // in the ANNEE line.
                                lblt.Content = "SUIVI FRAIS MEDICAUX | " + lbPrecSuiv.Content;
                                lblt.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblt.FontSize = 20;
                                lblt.Foreground = Brushes.CadetBlue;
                                lblt.FontFamily = new System.Windows.Media.FontFamily("Segoe UI");
                                lblt.Width = 340;
                                lblt.Padding = new Thickness(0, 0, 0, 0);

                                phTitreS.Inlines.Add(lblt);

                            
				            // This 1-high, 346-wide green rule is the top edge of a framed box.
				            // The labels below act as the box's sides: 15-wide labels with only a
				            // left or only a right border. Each group of labels adds up to 346 so
				            // the sides line up with this rule: 15+316+15, then 80+251+15, then
				            // 80+100+51+100+15.
				            Label lblligne1 = new Label();
                                lblligne1.BorderBrush = Brushes.Green;
                                lblligne1.BorderThickness = new Thickness(1);
                                lblligne1.Height = 1;
                            lblligne1.Width = 346;
                            lblligne1.Padding = new Thickness(0, 5, 0, 3);
                                phTitreS.Inlines.Add(lblligne1);


                                // The transparent letter gives the label a text line's height, so
                                // its left border shows while the letter stays invisible. The "Y"
                                // labels do the same for the right side.
                                Label lblvide11 = new Label();
                                lblvide11.Content = "B";
                                lblvide11.Foreground = Brushes.Transparent;
                                lblvide11.BorderBrush = Brushes.Green;
                                lblvide11.Width = 15;
                                lblvide11.BorderThickness = new Thickness(1, 0, 0, 0);
                                phTitreS.Inlines.Add(lblvide11);

                                Label lblSalnet = new Label();
                                lblSalnet.Content = "ANNEE : " + lbPrecSuiv.Content;
                                lblSalnet.Width = 316;
                                lblSalnet.Padding = new Thickness(0, 5, 0, 3);
                                phTitreS.Inlines.Add(lblSalnet);
                                Label lblvideSVB = new Label();
                                lblvideSVB.Content = "Y";
                                lblvideSVB.Foreground = Brushes.Transparent;
                                lblvideSVB.BorderBrush = Brushes.Green;
                                lblvideSVB.Width = 15;
                                lblvideSVB.BorderThickness = new Thickness(0, 0, 1, 0);
                                phTitreS.Inlines.Add(lblvideSVB);

                                // This 0.5-high edge label and the 316-wide light grey label after
                                // it form a thin separator inside the box, between the year line
                                // and the budget figures.
                                Label lblvide1 = new Label();
                                lblvide1.Content = "B";
                                lblvide1.Height = 0.5;
                                lblvide1.BorderBrush = Brushes.Green;
                                lblvide1.Width = 15;
                                lblvide1.BorderThickness = new Thickness(1, 0, 0, 0);
                                phTitreS.Inlines.Add(lblvide1);

                                Label lblvideliaison = new Label();
                                lblvideliaison.BorderBrush = Brushes.LightGray;
                                lblvideliaison.BorderThickness = new Thickness(1);
                                lblvideliaison.Height = 0.5;
                                lblvideliaison.Width = 316;
                                lblvideliaison.Padding = new Thickness(0, 0, 0, 0);
                                phTitreS.Inlines.Add(lblvideliaison);

                            


                                Label lblvide12 = new Label();
                                lblvide12.Content = "Y";
                                lblvide12.Height = 0.5;
                                lblvide12.BorderBrush = Brushes.Green;
                                lblvide12.Width = 15;
                                lblvide12.BorderThickness = new Thickness(0, 0, 1, 0);
                                phTitreS.Inlines.Add(lblvide12);


                                // "Budget :" carries the box's left border. It sits in front of
                                // the value copied from lblebudPrev.
                                Label lblharb = new Label();
                                lblharb.Content = "Budget :";
                                lblharb.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblharb.BorderBrush = Brushes.Green;
                                lblharb.BorderThickness = new Thickness(1, 0, 0, 0);
                                lblharb.Padding = new Thickness(0, 5, 0, 3);
                                lblharb.Foreground = Brushes.LightGreen;
                                lblharb.Width = 80;
                                phTitreS.Inlines.Add(lblharb);

                                Label lblbudPrevImpr = new Label();
                                // This prints whatever lblebudPrev shows on the window at the
                                // moment of the call. Nothing is recomputed here.
                                lblbudPrevImpr.Content = lblebudPrev.Content ;
                                lblbudPrevImpr.BorderThickness = new Thickness(0, 0, 0, 1);
                                lblbudPrevImpr.BorderBrush = Brushes.LightGray;
                            lblbudPrevImpr.Padding = new Thickness(5, 3, 5, 2);
                                lblbudPrevImpr.Width = 251;
                                phTitreS.Inlines.Add(lblbudPrevImpr);

                                Label lblvideblebud = new Label();
                                lblvideblebud.Content = "Y";
                                lblvideblebud.Padding = lblharb.Padding;
                                lblvideblebud.Foreground = Brushes.Transparent;
                                lblvideblebud.BorderBrush = Brushes.Green;
                                lblvideblebud.Width = 15;
                                lblvideblebud.BorderThickness = new Thickness(0, 0, 1, 0);
                                phTitreS.Inlines.Add(lblvideblebud);

                                // The spent amount and the remainder share one line. Their widths,
                                // 80+100+51+100, plus the 15-wide right edge, add up to 346.
                                Label lblhebudebread = new Label();
                                lblhebudebread.Content = "Depensé :";
                                lblhebudebread.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblhebudebread.BorderBrush = Brushes.Green;
                                lblhebudebread.BorderThickness = new Thickness(1, 0, 0, 0);
                                lblhebudebread.Padding = new Thickness(0, 5, 0, 3);
                                lblhebudebread.Foreground = Brushes.LightGreen;
                                lblhebudebread.Width = 80;
                                phTitreS.Inlines.Add(lblhebudebread);

                                Label lblletotRemb1 = new Label();
                                // The spent figure is copied from lbLetotRemb, and the remainder
                                // below from lblereliqPrevi.
                                lblletotRemb1.Content = lbLetotRemb.Content;
                                lblletotRemb1.BorderThickness = new Thickness(0, 0, 0, 1);
                                lblletotRemb1.BorderBrush = Brushes.LightGray;
                            lblletotRemb1.Padding = new Thickness(5, 3, 5, 2);
                                lblletotRemb1.Width = 100;
                                phTitreS.Inlines.Add(lblletotRemb1);


                                Label lblheReli = new Label();
                                lblheReli.Content = "Reliquat :";
                                lblheReli.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblheReli.BorderBrush = Brushes.Green;
                                lblheReli.BorderThickness = new Thickness(0);
                                lblheReli.Padding = new Thickness(0, 5, 0, 3);
                                lblheReli.Foreground = Brushes.LightGreen;
                                lblheReli.Width = 51;
                                phTitreS.Inlines.Add(lblheReli);

                                Label lblletotbReli = new Label();
                                lblletotbReli.Content = lblereliqPrevi.Content;
                                lblletotbReli.BorderThickness = new Thickness(0, 0, 0, 1);
                                lblletotbReli.BorderBrush = Brushes.LightGray;
                                lblletotbReli.Padding = new Thickness(5, 3, 5, 2);
                                lblletotbReli.Width = 100;
                                phTitreS.Inlines.Add(lblletotbReli);

                                Label lblvideblebud1 = new Label();
                                lblvideblebud1.Content = "Y";
                                lblvideblebud1.Padding = lblharb.Padding;
                                lblvideblebud1.Foreground = Brushes.Transparent;
                                lblvideblebud1.BorderBrush = Brushes.Green;
                                lblvideblebud1.Width = 15;
                                lblvideblebud1.BorderThickness = new Thickness(0, 0, 1, 0);
                                phTitreS.Inlines.Add(lblvideblebud1);

                                // This is a 10-high line with both box sides and an empty middle.
                                // It leaves space before the closing rule.
                                Label lblvide13 = new Label();
                                lblvide13.Content = "B";
                                lblvide13.Height = 10;
                                lblvide13.Width = 15;
                                lblvide13.BorderBrush = Brushes.Green;
                                lblvide13.BorderThickness = new Thickness(1, 0, 0, 0);
                                phTitreS.Inlines.Add(lblvide13);


                                Label lblligneNetRuppel11 = new Label();
                                lblligneNetRuppel11.BorderBrush = Brushes.LightGray;

                                lblligneNetRuppel11.Height = 10;
                                lblligneNetRuppel11.Width = 316;
                                 lblligneNetRuppel11.Padding = new Thickness(0, 0, 0, 0);
                                phTitreS.Inlines.Add(lblligneNetRuppel11);


                                Label lblvide21 = new Label();
                                lblvide21.Content = "Y";
                                lblvide21.Height = 10;
                                lblvide21.BorderBrush = Brushes.Green;
                                lblvide21.Width = 15;
                                lblvide21.BorderThickness = new Thickness(0, 0, 1, 0);
                                phTitreS.Inlines.Add(lblvide21);


                                // The bottom green rule closes the box and matches the 346-wide
                                // top rule.
                                Label lblligneNetRuppel111 = new Label();
                                lblligneNetRuppel111.BorderBrush = Brushes.Green;
                                lblligneNetRuppel111.BorderThickness = new Thickness(1);

                                lblligneNetRuppel111.Height = 1;
                                lblligneNetRuppel111.Width = 346;
                                lblligneNetRuppel111.Padding = new Thickness(0, 0, 0, 0);
                                phTitreS.Inlines.Add(lblligneNetRuppel111);

                                // Add paragraphs to cell.
                                tcEntete.Blocks.Add(pcEnDroit);
                                tcEntete.Blocks.Add(phTitreS);

                                // Row 0 gets the two header cells, which together fill the 40
                                // columns.
                                trgBody.Rows[0].Cells.Add(tcPage);
                                trgBody.Rows[0].Cells.Add(tcEntete);

                                // rangée 2
                                // Create first cell and add it to the second row
                                TableCell tcBonCmde = new TableCell();
                                // The banner spans all 40 columns and is framed by its paragraph's
                                // green border.
                                tcBonCmde.ColumnSpan = 40;
                                tcBonCmde.TextAlignment = TextAlignment.Center;
                                

                                Paragraph pcBonCmde = new Paragraph();
                                pcBonCmde.BorderBrush = Brushes.Green;
                                pcBonCmde.BorderThickness = new Thickness(1);
                                pcBonCmde.Margin = new Thickness(0, 10, 0, 5);
                                


                                Label lblRemb = new Label();
                                lblRemb.Content = "ETAT GLOBAL DES REMBOURSEMENTS CUMULES PAR PERSONNE";
                                lblRemb.FontSize = 15;
                                lblRemb.HorizontalContentAlignment = HorizontalAlignment.Center;

                                pcBonCmde.Inlines.Add(lblRemb);


                                tcBonCmde.Blocks.Add(pcBonCmde);

                                trgBody.Rows[1].Cells.Add(tcBonCmde);

                                // rangée 3

                                // Create first cell and add it to the third row
                                TableCell tcE = new TableCell();
                                // This single cell holds the heading paragraph and every data
                                // paragraph of the page. Its green border frames the whole list.
                                tcE.ColumnSpan = 40;
                                tcE.BorderBrush = Brushes.Green;
                                tcE.BorderThickness = new Thickness(1);
                                tcE.Padding = new Thickness(0.50);


                                Paragraph peBlock = new Paragraph();

                                peBlock.Background = Brushes.LightGreen;

                                peBlock.BorderBrush = Brushes.Green;
                                peBlock.BorderThickness = new Thickness(0, 0, 0, 1);


                                // The heading labels fix the column layout: N° 40, Matricule 80,
                                // Nom & Prénom 185, Localisation 130, and three amounts of 100
                                // each. Every data row copies its width, border and alignment from
                                // the matching heading, so changing a heading width moves that
                                // whole column.
                                Label lblEntetNum = new Label();

                                lblEntetNum.Content = "N° ";
                                lblEntetNum.BorderBrush = Brushes.Green;
                                lblEntetNum.BorderThickness = new Thickness(0, 0, 1, 0);

                                lblEntetNum.HorizontalContentAlignment = HorizontalAlignment.Right;
                                // Integer division, so this label is 40 wide.
                                lblEntetNum.Width = 80 / 2;


                                peBlock.Inlines.Add(lblEntetNum);


                                Label lblEntetFournis = new Label();

                                lblEntetFournis.Content = "Matricule ";

                                lblEntetFournis.BorderBrush = Brushes.Green;
                                lblEntetFournis.BorderThickness = new Thickness(0, 0, 1, 0);
                                // 70.0 + 10 makes this column 80 wide.
                                lblEntetFournis.Width = 70.0 + 10;
                                peBlock.Inlines.Add(lblEntetFournis);

                                Label lblrefber = new Label();

                                lblrefber.Content = "Nom & Prénom ";

                                lblrefber.BorderBrush = Brushes.Green;
                                lblrefber.BorderThickness = new Thickness(0, 0, 1, 0);

                                lblrefber.Width = 185;

                                peBlock.Inlines.Add(lblrefber);


                                Label lblTauxp = new Label();

                                lblTauxp.Content = "Localisation";

                                lblTauxp.BorderBrush = Brushes.Green;
                                lblTauxp.BorderThickness = new Thickness(0, 0, 1, 0);

                                lblTauxp.Width = 130;

                                peBlock.Inlines.Add(lblTauxp);

                                Label lblRembPer = new Label();

                                lblRembPer.Content = "Budget aloué";

                                lblRembPer.BorderBrush = Brushes.Green;
                                // The amount headings are right-aligned, and the data labels below
                                // copy that alignment, so the figures line up on their right edge.
                                lblRembPer.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblRembPer.BorderThickness = new Thickness(0, 0, 1, 0);

                                lblRembPer.Width = 100;

                                peBlock.Inlines.Add(lblRembPer);

                                Label lblbrutPer = new Label();

                                lblbrutPer.Content = "Remboursé";

                                lblbrutPer.BorderBrush = Brushes.Green;
                                lblbrutPer.HorizontalContentAlignment = HorizontalAlignment.Right;
                                lblbrutPer.BorderThickness = new Thickness(0, 0, 1, 0);
                                lblbrutPer.Width = 100;

                                peBlock.Inlines.Add(lblbrutPer);

                                Label lblCotiPer = new Label();

                                lblCotiPer.Content = "Reliquat";

                                lblCotiPer.BorderBrush = Brushes.Green;
                                lblCotiPer.HorizontalContentAlignment = HorizontalAlignment.Right;
                                // The last column has no right border, because the cell's own
                                // border closes the row.
                                lblCotiPer.BorderThickness = new Thickness(0);
                                lblCotiPer.Width = 100;

                                peBlock.Inlines.Add(lblCotiPer);

                                tcE.Blocks.Add(peBlock);

                                // There are up to 32 slots per page. nolig drops before the null
                                // check, so the slot that finds the end of data still counts. For
                                // 70 rows, the third page fills 6 rows; the seventh slot takes
                                // nolig to -1, meets num[70] == null and breaks, which also ends
                                // the page loop.
                                for (int n = 0; n < nolparpag; n++)
                                {
                                    nolig--;

                                    // The null slot is at index totaligne, which always exists
                                    // because the arrays were sized with two spare slots.
                                    if (num[peti] == null)
                                        break;


                                    Paragraph psED = new Paragraph();
                                    // The element names include peti, which never resets between
                                    // pages, so each name is unique across the whole document.
                                    psED.Name = "_ligneBemb" + peti;

                                    // n restarts at 0 on each page, so each page's first row is
                                    // transparent and the rows then alternate with MintCream.
                                    psED.Background = ((n % 2) == 0 ? Brushes.Transparent : Brushes.MintCream);


                                    Label lbldateL = new Label();
                                    lbldateL.Name = "_dateL" + peti;
                                    // Each data label takes its value from the arrays at peti,
                                    // then its geometry from the heading above it.
                                    lbldateL.Content = num[peti];

                                    lbldateL.Width = lblEntetNum.Width;

                                    lbldateL.BorderBrush = lblEntetNum.BorderBrush;
                                    lbldateL.BorderThickness = lblEntetNum.BorderThickness;
                                    lbldateL.HorizontalContentAlignment = lblEntetNum.HorizontalContentAlignment;

                                    psED.Inlines.Add(lbldateL);

                                    Label lblPrestataireL = new Label();
                                    lblPrestataireL.Name = "_prestaL" + peti;
                                    lblPrestataireL.Content = prest[peti];

                                    lblPrestataireL.Width = lblEntetFournis.Width;

                                    lblPrestataireL.BorderBrush = lblEntetFournis.BorderBrush;
                                    lblPrestataireL.BorderThickness = lblEntetFournis.BorderThickness;
                                    lblPrestataireL.HorizontalContentAlignment = lblEntetFournis.HorizontalContentAlignment;
                                    

                                    psED.Inlines.Add(lblPrestataireL);

                                    Label lblrefFoL = new Label();
                                    lblrefFoL.Name = "_refrL" + peti;
                                    lblrefFoL.Content = refr[peti];

                                    lblrefFoL.Width = lblrefber.Width;

                                    lblrefFoL.BorderBrush = lblrefber.BorderBrush;
                                    lblrefFoL.BorderThickness = lblrefber.BorderThickness;
                                    lblrefFoL.HorizontalContentAlignment = lblrefber.HorizontalContentAlignment;

                                    psED.Inlines.Add(lblrefFoL);


                                    Label lblTauxL = new Label();
                                    lblTauxL.Name = "_tauxL" + peti;
                                    lblTauxL.Content = taux[peti];

                                    lblTauxL.Width = lblTauxp.Width;

                                    lblTauxL.BorderBrush = lblTauxp.BorderBrush;
                                    lblTauxL.BorderThickness = lblTauxp.BorderThickness;
                                    lblTauxL.HorizontalContentAlignment = lblTauxp.HorizontalContentAlignment;

                                    psED.Inlines.Add(lblTauxL);

                                    Label lblBenefL = new Label();
                                    lblBenefL.Name = "_benefL" + peti;
                                    lblBenefL.Content = benef[peti];

                                    lblBenefL.Width = lblRembPer.Width;

                                    lblBenefL.BorderBrush = lblRembPer.BorderBrush;
                                    lblBenefL.BorderThickness = lblRembPer.BorderThickness;
                                    lblBenefL.HorizontalContentAlignment = lblRembPer.HorizontalContentAlignment;

                                    psED.Inlines.Add(lblBenefL);

                                    Label lblLienL = new Label();
                                    lblLienL.Name = "_lienL" + peti;
                                    lblLienL.Content = lien[peti];

                                    lblLienL.Width = lblbrutPer.Width;

                                    lblLienL.BorderBrush = lblbrutPer.BorderBrush;
                                    lblLienL.BorderThickness = lblbrutPer.BorderThickness;
                                    lblLienL.HorizontalContentAlignment = lblbrutPer.HorizontalContentAlignment;

                                    psED.Inlines.Add(lblLienL);

                                    Label lblDepensL = new Label();
                                    lblDepensL.Name = "_depensL" + peti;
                                    lblDepensL.Content = depens[peti];

                                    lblDepensL.Width = lblCotiPer.Width;

                                    lblDepensL.BorderBrush = lblCotiPer.BorderBrush;
                                    lblDepensL.BorderThickness = lblCotiPer.BorderThickness;
                                    lblDepensL.HorizontalContentAlignment = lblCotiPer.HorizontalContentAlignment;

                                    psED.Inlines.Add(lblDepensL);

                                  


                                    // The row paragraph goes into the single data cell, under the
                                    // headings.
                                    tcE.Blocks.Add(psED);

                                    // peti moves to the next person. The next page continues from
                                    // this index.
                                    peti = peti + 1;
                                }
                                // The page's headings and rows fill table row 2.
                                trgBody.Rows[2].Cells.Add(tcE);


                                // Create the totals row with one cell
                                TableCell tcRech = new TableCell();
                                tcRech.ColumnSpan = 40;
                                tcRech.BorderBrush = Brushes.Green;
                                tcRech.BorderThickness = new Thickness(1, 0, 1, 1);
                                tcRech.Padding = new Thickness(0.50);

                                Paragraph pcRech = new Paragraph();
                                pcRech.Background = Brushes.LightGreen;
                                Label lblrechPageTotbl= new Label();
                                
                                // The page label reads, for example, "2/3" on the second page of
                                // three.
                                lblrechPageTotbl.Content = result1 + "/" + nop;
                                lblrechPageTotbl.BorderBrush = lblEntetNum.BorderBrush;
                                lblrechPageTotbl.BorderThickness = lblEntetNum.BorderThickness;
                                lblrechPageTotbl.Width = lblEntetNum.Width ;
                                pcRech.Inlines.Add(lblrechPageTotbl);

                                // lligne = 40+80+185+130+100+100+100 = 735, the width of a full
                                // data row. The totals row and the footer are sized from it.
                                double lligne = lblEntetNum.Width + lblEntetFournis.Width+ lblrefber.Width + lblTauxp.Width +
                                     lblRembPer.Width + lblbrutPer.Width + lblCotiPer.Width;

                                Paragraph pcLig = new Paragraph();

                                
                                
                                // Pages before the last show only a note that the totals are on
                                // page nop. It is 695 wide (735 minus the 40-wide page label).
                                if (result1 != nop)
                                {
                                    Label lblTotal = new Label();
                                    lblTotal.Content = "Les totaux reportés à la page " + nop + " ";

                                    lblTotal.BorderBrush = lblEntetNum.BorderBrush;
                                    lblTotal.BorderThickness = lblEntetNum.BorderThickness;
                                    lblTotal.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    lblTotal.Width = lligne - lblEntetNum.Width ;
                                    pcRech.Inlines.Add(lblTotal);
                                }
                                else
                                {
                                    // On the last page a 395-wide caption (80+185+130) sits under
                                    // Matricule to Localisation. The three 100-wide amounts after
                                    // it line up with the amount columns.
                                    Label lblotal = new Label();
                                    lblotal.Content = "Totaux des montants : ";
                             
                                    lblotal.BorderBrush = lblEntetNum.BorderBrush;
                                    lblotal.BorderThickness = lblEntetNum.BorderThickness;
                                    lblotal.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    lblotal.Width = lblEntetFournis.Width + lblrefber.Width + lblTauxp.Width;
                                    pcRech.Inlines.Add(lblotal);

                                    Label lblReg1 = new Label();
                                    // The totals come from lblebud, lbLetot and lblereliq on the
                                    // window. They are not summed from the printed rows.
                                    lblReg1.Content = lblebud.Content;

                                    lblReg1.BorderBrush = lblRembPer.BorderBrush;
                                    lblReg1.BorderThickness = lblRembPer.BorderThickness;
                                    lblReg1.HorizontalContentAlignment = lblRembPer.HorizontalContentAlignment;
                                    lblReg1.Width = lblRembPer.Width;
                                    pcRech.Inlines.Add(lblReg1);

                                    Label lblNet1 = new Label();
                                    lblNet1.Content = lbLetot.Content;

                                    lblNet1.BorderBrush = lblbrutPer.BorderBrush;
                                    lblNet1.BorderThickness = lblbrutPer.BorderThickness;
                                    lblNet1.HorizontalContentAlignment = lblbrutPer.HorizontalContentAlignment;
                                    lblNet1.Width = lblbrutPer.Width;
                                    pcRech.Inlines.Add(lblNet1);

                                    Label lblheuresup1 = new Label();
                                    lblheuresup1.Content = lblereliq.Content;

                                    lblheuresup1.BorderBrush = lblCotiPer.BorderBrush;
                                    lblheuresup1.BorderThickness = lblCotiPer.BorderThickness;
                                    lblheuresup1.HorizontalContentAlignment = lblCotiPer.HorizontalContentAlignment;
                                    lblheuresup1.Width = lblCotiPer.Width;
                                    pcRech.Inlines.Add(lblheuresup1);

                          

                                }


                                tcRech.Blocks.Add(pcRech);

                                // The page number, with either the carry-over note or the totals,
                                // fills table row 3.
                                trgBody.Rows[3].Cells.Add(tcRech);


                                TableCell tcPied = new TableCell();

                                tcPied.ColumnSpan = 40;
                                tcPied.Padding = new Thickness(0.50);

                                Paragraph pcPied = new Paragraph();
                                Label lblvides3 = new Label();
                               
                                // The spacer is 735 - 65 = 670 wide. It pushes the 65-wide,
                                // 19-high image to the right end of the row.
                                lblvides3.Width = lligne;
                                lblvides3.Width -= 65;

                                Image imgLocalite = new Image();
                                imgLocalite.Height = 19;
                                imgLocalite.Width = 65;
                                // The footer image reuses imgLogoImpression's source on every
                                // page.
                                imgLocalite.Source = imgLogoImpression.Source;

                                pcPied.Inlines.Add(lblvides3);
                                pcPied.Inlines.Add(imgLocalite);
                             
                                
                                tcPied.Blocks.Add(pcPied);



                                // An empty paragraph follows the footer image, below it in the
                                // same cell.
                                tcPied.Blocks.Add(pcLig);

                                // The footer fills table row 4, the last of the five.
                                trgBody.Rows[4].Cells.Add(tcPied);

                                // The next page number. It decides whether the next table shows
                                // the carry-over note or the totals.
                                result1++;
                }//fin boucle table


            }
            catch (Exception e)
            {
                // Every exception shows this printer message, including a failed amount parse or
                // the logo check. Execution then continues to the return.
                System.Windows.MessageBox.Show(e.Message+"Erreur d'impression, vérifier que votre imprimante et bien en marche", "Salaire+ : Impression",MessageBoxButton.OK, MessageBoxImage.Stop);
            }


            // After an error the caller receives the document as built so far. This can be empty
            // or end in a half-filled table.
            return dataTableDocument;
        }//fin doc impression
    }
}
