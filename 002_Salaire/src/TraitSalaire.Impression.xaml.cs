/*
 * Builds the payslip as one single-column table: each row holds one paragraph of inline UI
 * elements. Bordered TextBoxes act as cells, and TextBlocks and panels hold the free text. Local
 * lambdas create the rows, cells and seven-column amount lines. The values are read as text from
 * the TraitSalaire window's controls, dynamic panels and fields, and nothing is recomputed. Amount
 * lines pass through aMontant, so empty or zero lines are dropped. Rows appear in the order they
 * are added. On any exception a message is shown and the document built so far is returned.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Builds the printed payslip from what the window shows: company header and logo, employee
        /// identity, period, every earning and deduction line with an amount (base, rate, amount),
        /// the period and year totals, the net pay and its amount in words, the convention and the
        /// signature. Used by print, preview, XPS and PDF.
        /// </summary>
        private FlowDocument documentImpression()
        {
            // Created before the try so that the catch can return it, even partly filled.
            FlowDocument doc = new FlowDocument();
            try
            {
                doc.Name = "flowDoc";
                doc.FontFamily = new FontFamily("Arial");
                doc.FontSize = 10;
                doc.PageWidth = 793;
                // A ColumnWidth equal to PageWidth keeps the whole slip in a single text column.
                doc.ColumnWidth = 793;
                doc.PagePadding = new Thickness(25);

                Table table = new Table();
                table.BorderBrush = Brushes.Transparent;
                table.BorderThickness = new Thickness(1);
                table.CellSpacing = 0;
                // One column only. Each row's single cell holds a paragraph whose inline elements
                // sit side by side.
                table.Columns.Add(new TableColumn());
                doc.Blocks.Add(table);
                TableRowGroup trg = new TableRowGroup();
                table.RowGroups.Add(trg);

                // One row of the table: a single cell holding one paragraph of side-by-side boxes.
                Func<Paragraph> nouvLigne = () =>
                {
                    TableRow tr = new TableRow();
                    trg.Rows.Add(tr);
                    TableCell cell = new TableCell();
                    tr.Cells.Add(cell);
                    Paragraph p = new Paragraph();
                    p.Margin = new Thickness(0);
                    cell.Blocks.Add(p);
                    return p;
                };
                // The border is 1,1,0,1 with no right edge, so neighbouring cells share one line.
                // Callers give the last cell of a row a full border to close it.
                Func<string, double, TextAlignment, bool, TextBox> cellule = (texte, largeur, align, entete) =>
                {
                    TextBox tb = new TextBox();
                    tb.Text = texte;
                    tb.Width = largeur;
                    tb.TextAlignment = align;
                    tb.BorderThickness = new Thickness(1, 1, 0, 1);
                    tb.BorderBrush = Brushes.Green;
                    tb.Background = entete ? Brushes.LightGreen : Brushes.White;
                    tb.FontWeight = entete ? FontWeights.Bold : FontWeights.Normal;
                    return tb;
                };
                Func<string, double, TextBlock> texteB = (texte, largeur) =>
                {
                    TextBlock tb = new TextBlock();
                    tb.Text = texte;
                    tb.Width = largeur;
                    tb.TextWrapping = TextWrapping.Wrap;
                    return tb;
                };
                // An amount line is printed only when its amount is not empty and not zero.
                Func<string, bool> aMontant = (montant) =>
                {
                    // Spaces are removed and "." becomes ",", so "1 250.50" becomes "1250,50".
                    // Blank text gives false. Text that IsFloat rejects is still printed.
                    // Otherwise the line is printed unless it parses to zero, so "0" or "0,00"
                    // hides it.
                    string m = (montant ?? "").Replace(" ", "").Replace(".", ",");
                    return m != "" && (!IsFloat(m) || float.Parse(m) != 0);
                };
                // Columns: designation, base, rate, gain, deduction, employer rate, employer part.
                double[] larg = { 235, 80, 50, 85, 85, 50, 85 };
                // Seven values at the widths in larg (670 in all). The designation is left-aligned
                // and the six number columns are right-aligned. Empty strings leave blank cells.
                Action<string, string, string, string, string, string, string> ligne = (nom, bse, taux, gain, retenue, tauxP, partP) =>
                {
                    Paragraph p = nouvLigne();
                    string[] val = { nom, bse, taux, gain, retenue, tauxP, partP };
                    for (int i = 0; i < val.Length; i++)
                    {
                        TextBox tb = cellule(val[i], larg[i], i == 0 ? TextAlignment.Left : TextAlignment.Right, false);
                        // Only the last cell gets a right border, closing the row.
                        if (i == val.Length - 1) tb.BorderThickness = new Thickness(1);
                        p.Inlines.Add(tb);
                    }
                };

                //==========================Entête================
                Paragraph pEnt = nouvLigne();
                // The logo is added only when the window shows one. It is 60 high, and its width
                // follows the image's proportions.
                if (imgLogoS.Source != null)
                {
                    Image I = new Image();
                    I.Height = 60;
                    I.Source = imgLogoS.Source;
                    I.Margin = new Thickness(0, 0, 20, 0);
                    pEnt.Inlines.Add(I);
                }
                StackPanel spSoc = new StackPanel();
                TextBlock tbSoc = texteB(Convert.ToString(lbSocieteImp.Content), 380);
                tbSoc.FontWeight = FontWeights.Bold; tbSoc.FontSize = 12; tbSoc.Foreground = Brushes.Green;
                spSoc.Children.Add(tbSoc);
                spSoc.Children.Add(texteB(_AdressS, 380));
                spSoc.Children.Add(texteB(Convert.ToString(lbAdresse.Content), 380));
                spSoc.Children.Add(texteB(Convert.ToString(lbContact.Content), 380));
                spSoc.Children.Add(texteB(Convert.ToString(lbRCCM.Content) + "   " + Convert.ToString(lbNIF.Content), 380));
                spSoc.Children.Add(texteB(Convert.ToString(lbNumSSS.Content), 380));
                pEnt.Inlines.Add(spSoc);
                StackPanel spTitre = new StackPanel();
                // The month label from the period code, without DecodeCode, which also recomputes the slip.
                string[] _per = Convert.ToString(lbCodePeriode.Content).Split('-');
                // The text after the first '-' is the period code, and the part before it is
                // appended after the month label. A value with no '-' gives an empty code.
                string _code = _per.Length > 1 ? _per[1] : "";
                // A numeric code such as "07" becomes "JUILLET", in French whatever the system
                // culture; year 2000 is used only to get the month name. A numeric code outside
                // 1–12 makes DateTime throw into the catch. Other codes: a leading C gives CONGES,
                // "13" gives TREIZIEME MOIS, G gives GRATIFICATION, and anything else gives SOLDE
                // DU COMPTE.
                string _moisLettre = (IsNumeric(_code) ? new DateTime(2000, int.Parse(_code), 1).ToString("MMMM", CultureInfo.GetCultureInfo("fr-FR")).ToUpper()
                    : _code.StartsWith("C") ? "CONGES" : _code.StartsWith("13") ? "TREIZIEME MOIS" : _code.StartsWith("G") ? "GRATIFICATION" : "SOLDE DU COMPTE") + " " + _per[0];
                TextBlock tbTitre = texteB("BULLETIN DE SALAIRE", 240);
                tbTitre.FontWeight = FontWeights.Bold; tbTitre.FontSize = 14; tbTitre.Foreground = Brushes.Green; tbTitre.TextAlignment = TextAlignment.Right;
                spTitre.Children.Add(tbTitre);
                TextBlock tbMois = texteB(_moisLettre, 240);
                tbMois.FontWeight = FontWeights.Bold; tbMois.TextAlignment = TextAlignment.Right;
                spTitre.Children.Add(tbMois);
                // A missing date picker value prints as empty text around "au".
                TextBlock tbDates = texteB("Du " + (dpDateDu.SelectedDate != null ? dpDateDu.SelectedDate.Value.ToShortDateString() : "") + " au " + (dpDateAu.SelectedDate != null ? dpDateAu.SelectedDate.Value.ToShortDateString() : ""), 240);
                tbDates.TextAlignment = TextAlignment.Right;
                spTitre.Children.Add(tbDates);
                TextBlock tbPaie = texteB("Date de paie : " + (dpDatePaie.SelectedDate != null ? dpDatePaie.SelectedDate.Value.ToShortDateString() : "") + "  " + cbType.Text, 240);
                tbPaie.TextAlignment = TextAlignment.Right;
                spTitre.Children.Add(tbPaie);
                pEnt.Inlines.Add(spTitre);

                //==========================Salarié================
                Paragraph pEmp = nouvLigne();
                pEmp.Margin = new Thickness(0, 10, 0, 10);
                Border bdEmp = new Border();
                bdEmp.BorderBrush = Brushes.Green; bdEmp.BorderThickness = new Thickness(1); bdEmp.Padding = new Thickness(3);
                WrapPanel wpEmp = new WrapPanel();
                // Items wrap when the next one would pass 735. For example, 365+180+180 fills one
                // line, and four 180-wide items fit on the last.
                wpEmp.Width = 735;
                TextBlock tbNomE = texteB("Nom : " + tbNom.Text, 365);
                tbNomE.FontWeight = FontWeights.Bold;
                wpEmp.Children.Add(tbNomE);
                wpEmp.Children.Add(texteB("Matricule : " + tbMatricule.Text, 180));
                wpEmp.Children.Add(texteB(Convert.ToString(lbSecu.Content) + " " + tbSecu.Text, 180));
                wpEmp.Children.Add(texteB("Fonction : " + tbFonction.Text, 365));
                wpEmp.Children.Add(texteB("Catégorie : " + tbCatg.Text, 180));
                wpEmp.Children.Add(texteB("Statut : " + tbStatut.Text, 180));
                wpEmp.Children.Add(texteB("Département : " + tbDeptEmp.Text, 365));
                // The entry date comes from the first row of monEmp; with no row or a non-date
                // value it prints empty.
                wpEmp.Children.Add(texteB("Date d'entrée : " + (monEmp.Rows.Count > 0 && monEmp.Rows[0]["DateEntreEmp"] is DateTime dEnt ? dEnt.ToShortDateString() : ""), 180));
                wpEmp.Children.Add(texteB("Ancienneté : " + tbAnciennete.Text, 180));
                wpEmp.Children.Add(texteB("Compte bancaire : " + tbNumBank.Text, 365));
                wpEmp.Children.Add(texteB("Nbr de charges : " + tbNbrCharge.Text, 180));
                wpEmp.Children.Add(texteB("Période : " + Convert.ToString(lbCodePeriode.Content), 180));
                wpEmp.Children.Add(texteB("Congés acquis : " + acquis + " Jr(s)", 180));
                wpEmp.Children.Add(texteB("Congés pris : " + tbCongePris.Text, 185));
                wpEmp.Children.Add(texteB("Absences justifiées : " + tbAbscenceJ.Text, 180));
                wpEmp.Children.Add(texteB("Absences non justifiées : " + tbAbscenceNJ.Text, 180));
                bdEmp.Child = wpEmp;
                pEmp.Inlines.Add(bdEmp);

                //==========================Lignes du bulletin================
                Paragraph pTete = nouvLigne();
                string[] titres = { "Désignation", "Base", "Taux", "Gain", "Retenue", "Taux pat.", "Part patronale" };
                // The headings use the same widths as ligne, so the headings sit over their
                // columns.
                for (int i = 0; i < titres.Length; i++)
                {
                    TextBox tb = cellule(titres[i], larg[i], TextAlignment.Center, true);
                    if (i == titres.Length - 1) tb.BorderThickness = new Thickness(1);
                    pTete.Inlines.Add(tb);
                }
                // Gains
                if (aMontant(tbRevenuSB.Text)) ligne(tbNomSB.Text, tbSalaireBase.Text, tbTauxMajoration.Text, tbRevenuSB.Text, "", "", "");
                if (aMontant(tbRevenuPR.Text)) ligne(tbNomPrime.Text, tbBasePrime.Text, tbTauxPrime.Text, tbRevenuPR.Text, "", "", "");
                TextBox[,] gains = { { tbNomIndemL, tbRevenuIdL }, { tbNomIndemT, tbRevenuIdT }, { tbNomIndemR, tbRevenuIdR }, { tbNomIndemI, tbRevenuIdI },
                    { tbNomIndemE, tbRevenuIdE }, { tbNomIndemA, tbRevenuIdA }, { tbNomIndemU, tbRevenuIdU }, { tbNomIndem3, tbRevenuId3 }, { tbNomIndem4, tbRevenuId4 } };
                for (int i = 0; i < gains.GetLength(0); i++)
                    if (aMontant(gains[i, 1].Text)) ligne(gains[i, 0].Text, "", "", gains[i, 1].Text, "", "", "");
                // Dynamic allowance rows (CreateAutres): name at child 3, base at 4, amount at 5.
                foreach (UIElement ui in spAutIdFix.Children)
                {
                    WrapPanel wpA = ui as WrapPanel;
                    if (wpA != null && aMontant(((TextBox)wpA.Children[5]).Text))
                        ligne(((TextBox)wpA.Children[3]).Text, ((TextBox)wpA.Children[4]).Text, "", ((TextBox)wpA.Children[5]).Text, "", "", "");
                }
                TextBox[,] hs = { { tbNomHeureSup1, tbRevenuIdHS1 }, { tbNomHeureSup2, tbRevenuIdHS2 }, { tbNomHeureSup3, tbRevenuIdHS3 }, { tbNomHeureSup4, tbRevenuIdHS4 },
                    { tbNomAutreAvan1, tbRevenuAutreAvan1 }, { tbNomAutreAvan2, tbRevenuAutreAvan2 }, { tbNomAutreAvan3, tbRevenuAutreAvan3 } };
                for (int i = 0; i < hs.GetLength(0); i++)
                    if (aMontant(hs[i, 1].Text)) ligne(hs[i, 0].Text, "", "", hs[i, 1].Text, "", "", "");
                // Overtime typed directly in the total box, without detail lines.
                if (aMontant(tbRevenuHeureSup.Text) && !aMontant(tbRevenuIdHS1.Text) && !aMontant(tbRevenuIdHS2.Text) && !aMontant(tbRevenuIdHS3.Text) && !aMontant(tbRevenuIdHS4.Text))
                    ligne("Heures supplémentaires", "", "", tbRevenuHeureSup.Text, "", "", "");
                if (aMontant(tbRevenuAvNature.Text)) ligne("Avantage en nature", "", "", tbRevenuAvNature.Text, "", "", "");
                foreach (UIElement ui in spAutIdVar.Children)
                {
                    WrapPanel wpA = ui as WrapPanel;
                    if (wpA != null && aMontant(((TextBox)wpA.Children[5]).Text))
                        ligne(((TextBox)wpA.Children[3]).Text, ((TextBox)wpA.Children[4]).Text, "", ((TextBox)wpA.Children[5]).Text, "", "", "");
                }
                Paragraph pBrut = nouvLigne();
                // The label spans the first three columns (365), the amount sits under Gain (85),
                // and a blank spans the last three (220), keeping the 670 width.
                pBrut.Inlines.Add(cellule("SALAIRE BRUT", larg[0] + larg[1] + larg[2], TextAlignment.Left, true));
                pBrut.Inlines.Add(cellule(tbSalaireBruteP.Text, larg[3], TextAlignment.Right, true));
                TextBox tbVide = cellule("", larg[4] + larg[5] + larg[6], TextAlignment.Right, true);
                tbVide.BorderThickness = new Thickness(1);
                pBrut.Inlines.Add(tbVide);

                // Cotisations sociales: the rate shown on the slip, or the configured one when empty.
                object[,] cotiz = { { tbNomCotiz, tbBaseCotiz, tbTauxCotizEmp, tbRetenuCotizEmp, tbTauxCotizPat, tbRetenuCotizPat, _tCtz1E, _tCtz1P },
                    { tbNomCotiz2, tbBaseCotiz2, tbTauxCotizEmp2, tbRetenuCotizEmp2, tbTauxCotizPat2, tbRetenuCotizPat2, _tCtz2E, _tCtz2P },
                    { tbNomCotiz3, tbBaseCotiz3, tbTauxCotizEmp3, tbRetenuCotizEmp3, tbTauxCotizPat3, tbRetenuCotizPat3, _tCtz3E, _tCtz3P },
                    { tbNomCotiz4, tbBaseCotiz4, tbTauxCotizEmp4, tbRetenuCotizEmp4, tbTauxCotizPat4, tbRetenuCotizPat4, _tCtz4E, _tCtz4P } };
                for (int i = 0; i < cotiz.GetLength(0); i++)
                {
                    string rE = ((TextBox)cotiz[i, 3]).Text, rP = ((TextBox)cotiz[i, 5]).Text;
                    // A contribution is printed when either the employee part or the employer part
                    // has an amount. An employer-only line shows an empty Retenue cell.
                    if (aMontant(rE) || aMontant(rP))
                    {
                        string tE = ((TextBox)cotiz[i, 2]).Text, tP = ((TextBox)cotiz[i, 4]).Text;
                        // An empty rate box falls back to the configured rate for that side.
                        ligne(((TextBox)cotiz[i, 0]).Text, ((TextBox)cotiz[i, 1]).Text, tE != "" ? tE : cotiz[i, 6].ToString(), "", rE, tP != "" ? tP : cotiz[i, 7].ToString(), rP);
                    }
                }
                // Impôts
                if (aMontant(tbRetenuImpot.Text)) ligne(tbNomImpo.Text, tbBaseImpot.Text, tbTauxAbatCharge.Text, "", tbRetenuImpot.Text, "", "");
                if (aMontant(tbRetenuImpot2.Text)) ligne(tbNomImpo2.Text, tbBaseImpot2.Text, tbTauxAbatCharge2.Text, "", tbRetenuImpot2.Text, "", "");
                if (aMontant(tbRetenuImpot3.Text)) ligne(_NomImpo3, tbBaseImpot3.Text, tbTauxAbatCharge3.Text, "", tbRetenuImpot3.Text, "", "");
                // Retenues de l'employeur
                if (aMontant(tbRetenuAvance.Text)) ligne(tbNomAvance.Text, tbBaseAvance.Text, tbTauxRemAvance.Text, "", tbRetenuAvance.Text, "", "");
                TextBox[,] ret = { { tbNomAutreRetenu1, tbRetenuAutreRetenu1 }, { tbNomAutreRetenu2, tbRetenuAutreRetenu2 }, { tbNomAutreRetenu3, tbRetenuAutreRetenu3 },
                    { tbAssurance, tbRetenuAssuranceP } };
                // Fixed deductions show only a name and a Retenue amount; the insurance line takes
                // its name from tbAssurance.
                for (int i = 0; i < ret.GetLength(0); i++)
                    if (aMontant(ret[i, 1].Text)) ligne(ret[i, 0].Text, "", "", "", ret[i, 1].Text, "", "");
                if (aMontant(tbRetenuRetNature.Text)) ligne("Retenue avantage en nature", "", "", "", tbRetenuRetNature.Text, "", "");
                if (aMontant(tbRetenuRetAbsence.Text)) ligne("Absences", "", "", "", tbRetenuRetAbsence.Text, "", "");
                // Dynamic deduction rows (CreateAutres): name at child 2, amount at 4.
                foreach (UIElement ui in spAutRet.Children)
                {
                    WrapPanel wpR = ui as WrapPanel;
                    if (wpR != null && aMontant(((TextBox)wpR.Children[4]).Text))
                        ligne(((TextBox)wpR.Children[2]).Text, "", "", "", ((TextBox)wpR.Children[4]).Text, "", "");
                }

                //==========================Totaux================
                Paragraph pTotT = nouvLigne();
                pTotT.Margin = new Thickness(0, 10, 0, 0);
                string[] tTitres = { "", "Salaire brut", "Charges sal.", "Impôts", "Retenues", "Charges pat.", "Coût total", "Net à payer" };
                // 105 + 7×90 = 735, the width of the net, amount-in-words and footer rows.
                double[] tLarg = { 105, 90, 90, 90, 90, 90, 90, 90 };
                for (int i = 0; i < tTitres.Length; i++)
                {
                    TextBox tb = cellule(tTitres[i], tLarg[i], TextAlignment.Center, true);
                    if (i == tTitres.Length - 1) tb.BorderThickness = new Thickness(1);
                    pTotT.Inlines.Add(tb);
                }
                // Two rows, the period and the yearly cumulative, with values in the column order
                // of tTitres.
                string[][] tot = { new[] { "Période", tbSalaireBruteP.Text, tbChargeEmpP.Text, tbImpotP.Text, tbHeureSupP.Text, tbChargePatP.Text, tbCoutTotalP.Text, tbNetP.Text },
                    new[] { "Cumul annuel", tbSalaireBruteC.Text, tbChargeEmpC.Text, tbImpotC.Text, tbHeureSupC.Text, tbChargePatC.Text, tbCoutTotalC.Text, tbNetC.Text } };
                foreach (string[] t in tot)
                {
                    Paragraph pTot = nouvLigne();
                    for (int i = 0; i < t.Length; i++)
                    {
                        // The first cell is styled as a heading. The last cell (net) is bold and
                        // fully bordered.
                        TextBox tb = cellule(t[i], tLarg[i], i == 0 ? TextAlignment.Left : TextAlignment.Right, i == 0);
                        if (i == t.Length - 1) { tb.BorderThickness = new Thickness(1); tb.FontWeight = FontWeights.Bold; }
                        pTot.Inlines.Add(tb);
                    }
                }

                //==========================Net à payer================
                Paragraph pNet = nouvLigne();
                pNet.Margin = new Thickness(0, 10, 0, 0);
                // varsGlobe._devise is placed directly after "NET A PAYER", before the colon.
                TextBox tbNetL = cellule("NET A PAYER" + varsGlobe._devise + " : " + tbNetP.Text, 735, TextAlignment.Right, true);
                tbNetL.BorderThickness = new Thickness(1); tbNetL.FontSize = 12;
                pNet.Inlines.Add(tbNetL);
                // The net amount in words: the whole part, and the decimals after "virgule" when
                // the configuration keeps decimals.
                string lettre = "";
                try
                {
                    // The same normalisation as aMontant. Any parse failure leaves lettre empty,
                    // so the sentence ends after the colon.
                    double leNet = double.Parse(tbNetP.Text.Replace(" ", "").Replace(".", ","));
                    lesFonctions _getFonct = new lesFonctions();
                    // When decimals are kept, the whole part is truncated (1250,75 gives 1250);
                    // with PDecimal 0 it is rounded (1250,75 gives 1251).
                    long mPL = (PDecimal > 0) ? (long)leNet : Convert.ToInt64(Math.Round(leNet));
                    // The decimals as an integer at PDecimal digits: 1250,75 with PDecimal 2 gives
                    // 125075 − 125000 = 75. With PDecimal 0 and rounding up, Re is zero or
                    // negative and is ignored.
                    int Re = (int)(leNet * Math.Pow(10, PDecimal) - (mPL * Math.Pow(10, PDecimal)));
                    lettre = _getFonct.MontantLettre(mPL.ToString());
                    // An empty result from MontantLettre becomes "zero ". The "virgule" part is
                    // added only when decimals are kept and Re is above zero.
                    lettre = (lettre != "" ? lettre : "zero ") + ((Re > 0 && PDecimal > 0) ? " virgule " + _getFonct.MontantLettre(Re.ToString()) : "");
                }
                catch (Exception) { }
                Paragraph pLettre = nouvLigne();
                pLettre.Inlines.Add(texteB("Arrêté le présent bulletin à la somme de : " + lettre.ToUpper(), 735));
                // The observation row is added only when there is text to show.
                if (!string.IsNullOrEmpty(tbObservation.Text))
                {
                    Paragraph pObs = nouvLigne();
                    pObs.Inlines.Add(texteB("Observation : " + tbObservation.Text, 735));
                }

                //==========================Signature et pied de page================
                Paragraph pSign = nouvLigne();
                pSign.Margin = new Thickness(0, 15, 0, 0);
                // 435 for the employee side plus 300 for the approver block fills the 735 width.
                pSign.Inlines.Add(texteB("Le salarié", 435));
                StackPanel spSign = new StackPanel();
                TextBlock tbSt = texteB(_stApv1, 300);
                tbSt.FontWeight = FontWeights.Bold;
                spSign.Children.Add(tbSt);
                if (imgSign.Source != null)
                {
                    Image S = new Image();
                    S.Source = imgSign.Source;
                    // Width comes from _tailSign and the height follows the image's proportions.
                    // The image is added only when the window shows a signature.
                    S.Width = _tailSign;
                    S.HorizontalAlignment = HorizontalAlignment.Left;
                    spSign.Children.Add(S);
                }
                spSign.Children.Add(texteB(_nomApv1, 300));
                pSign.Inlines.Add(spSign);

                Paragraph pPied = nouvLigne();
                pPied.Margin = new Thickness(0, 15, 0, 0);
                TextBlock tbConv = texteB(Convert.ToString(lbConventionC.Content), 735);
                tbConv.FontStyle = FontStyles.Italic;
                pPied.Inlines.Add(tbConv);
                // The licence line is printed small and grey under the italic convention text.
                TextBlock tbLic = texteB(Convert.ToString(lbLicence.Content), 735);
                tbLic.FontSize = 8; tbLic.Foreground = Brushes.Gray;
                pPied.Inlines.Add(tbLic);
            }
            catch (Exception ex)
            {
                // After the message, the document is returned with only the rows added before the
                // failure.
                MessageBox.Show(ex.Message + ("Erreur d'impression, vérifier que votre imprimante et bien en marche"), "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error); return doc;
            }
            return doc;
        }
    }
}
