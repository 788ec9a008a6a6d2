/*
 * Builds the printable FlowDocument for one employee's medical expenses for one year. With
 * _isRapport false it is a full statement of every reimbursement and its paid status; with
 * _isRapport true it is a reimbursement request limited to rows not yet validated. Rows of
 * mesSuiviFrais are first filtered by the identifier and year typed in the window, sorted by date
 * and copied into parallel string arrays, while the spent and reimbursable totals are summed. The
 * page loop then emits one Table per page of at most 30 rows, each repeating the company header,
 * the employee frame, the column headings and a page counter. Grand totals appear only on the last
 * page. Header texts, logos and the remaining credit are read from the window's controls, and any
 * exception is shown in a message box while the document built so far is still returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : Window
    {
        // IMPRESSION
        FlowDocument documentImpression(bool _isRapport)
        {
            // The document is created before the try block so it can be returned even when
            // building stops part way; after an error the caller receives whatever pages were
            // already added, possibly none.
            FlowDocument fd = new FlowDocument();
            try
            {
                fd.Name = "flowDoc";
                fd.FontFamily = new FontFamily("Arial");
                fd.FontSize = 11.5;
                // The column width of 850 leaves room for each page table: its 735-unit lines plus
                // the 20 and 30 unit side margins set on every Table below.
                fd.ColumnWidth = 850;
                fd.MinPageHeight = 1120;
                fd.Foreground = Brushes.Black;
                fd.FontWeight = FontWeights.ExtraLight;

                // Keeps only rows whose NumIdent and AnneeSuivi equal the text box contents
                // exactly as strings, ordered by DateRembours ascending. The query is deferred, so
                // Count() and the foreach below each run it again against the current contents of
                // mesSuiviFrais.
                var infoExtraits = from _info in mesSuiviFrais.AsEnumerable()
                                    where _info.Field<string>("NumIdent") == tbNumID.Text
                                    && _info.Field<string>("AnneeSuivi") == tbAnnee.Text
                                    orderby _info.Field<DateTime>("DateRembours")
                                    select _info;

                // In request mode the selection is narrowed to rows whose isValide is false, so
                // the row count, the page count and both totals describe only outstanding
                // reimbursements.
                if (_isRapport == true)
                {
                    infoExtraits = from _info in infoExtraits
                                   where _info.Field<bool>("isValide") == false
                                   orderby _info.Field<DateTime>("DateRembours")
                                   select _info;
                }
                #region test
                // The count sizes every buffer and drives the page count. It is also reused as the
                // countdown of rows still to print in the page loop, so once that loop ends it is
                // zero or below.
                int totalDataCount = infoExtraits.Count();

                // Création de la variable de setLigne par page
                string[] dateRb = new string[totalDataCount + 2];
                // Each array is two slots longer than the row count, so the slot just after the
                // last row exists and stays null. The page loop reads that null slot to detect the
                // end of data. Example: with 45 rows, indexes 0 to 44 hold data and index 45 is
                // null.
                string[] nRembours = new string[totalDataCount + 2];
                string[] refR = new string[totalDataCount + 2];
                string[] tauxS = new string[totalDataCount + 2];
                string[] beneficiaireS = new string[totalDataCount + 2];
                string[] lienEmbSec = new string[totalDataCount + 2];
                string[] montFactr = new string[totalDataCount + 2];
                string[] montRemb = new string[totalDataCount + 2];
                // Status texts are filled only in statement mode. In request mode every slot stays
                // null, and the status column is laid out with zero width.
                string[] etatRemboursement = new string[totalDataCount + 2];

                // Variable pour calculer le montant total des montants depenses et montant rembourses
                float totalMontFactr = 0;
                float totalMontRemb = 0;
                // montRemb_ holds first the invoiced amount, then the reimbursable amount of the
                // same row. Each value must be added to its total before the next parse overwrites
                // it.
                float montRemb_ = 0;
                string valeur = "";
                string FormValeur = "";

                // The remaining credit is parsed after its spaces are stripped, so a display such
                // as 1 250,50 becomes 1250,50 before float.Parse reads it with the current
                // culture. Text that still does not parse throws and ends in the error message.
                float resteAPayer = float.Parse(tbCreditRestant.Text.Replace(" ", ""));

                // Recuperation des informations dans un grid par lignes
                int ligneEnCours = 0;
                // ligneEnCours indexes the parallel arrays, so slot i of every array describes the
                // i-th row in date order. The page loop later reads them back through resteDeT.
                foreach (DataRow _info in infoExtraits.AsEnumerable())
                {
                    // Récupération de la date de remboursement
                    valeur = _info["DateRembours"].ToString();
                    // The stored date is parsed back from its text and rewritten with the short
                    // date pattern of the current culture, which drops any time part.
                    dateRb[ligneEnCours] = DateTime.Parse(valeur).ToShortDateString();

                    // Récupération de la nature du remboursement
                    valeur = _info["NatureRembours"].ToString();
                    nRembours[ligneEnCours] = valeur;

                    // Récupération de la reference du remboursement
                    valeur = _info["LaReference"].ToString();
                    refR[ligneEnCours] = valeur;

                    // Récupération du taux pour le remboursement
                    valeur = _info["LeTaux"].ToString();
                    tauxS[ligneEnCours] = valeur;

                    // Récupération du nom du bénéficiaire
                    valeur = _info["Beneficiaire"].ToString();
                    beneficiaireS[ligneEnCours] = valeur;

                    // Récupération du lien entre l'employé et le bénéficiaire
                    valeur = _info["LienEmploye"].ToString();
                    lienEmbSec[ligneEnCours] = valeur;

                    // Récupération du Montant de la facture                   
                    valeur = _info["MontantFacture"].ToString().Replace(".", ",");
                    // Dots were replaced by commas in the text just read, so float.Parse sees a
                    // comma as the decimal separator. The same text is then passed to format to
                    // pick the format string used to print the parsed number.
                    montRemb_ = float.Parse(valeur);
                    FormValeur = format(valeur);
                    // The cell text is the parsed float rendered with that format string, not the
                    // raw column text. The float value is what goes into the running total.
                    montFactr[ligneEnCours] = montRemb_.ToString(FormValeur);

                    // Enregistrement du total du montant dépensé
                    totalMontFactr += montRemb_;

                    // Récupération du montant à rembourser
                    valeur = _info["MontantRembours"].ToString().Replace(".", ",");
                    // The reimbursable amount follows the same parse-and-format path as the
                    // invoiced amount, but it feeds totalMontRemb instead of totalMontFactr.
                    montRemb_ = float.Parse(valeur);
                    FormValeur = format(valeur);
                    montRemb[ligneEnCours] = montRemb_.ToString(FormValeur);              

                    // Enregistrement du total du montant total des montants rembourses
                    totalMontRemb += montRemb_;

                    // The status is filled only for the full statement. In request mode the filter
                    // above already leaves only unpaid rows, so the column stays empty.
                    if (_isRapport == false)
                    {
                        // Récupération de l'état du remboursement
                        valeur = _info["isValide"].ToString();                       
                        // isValide is read back through its string form: True becomes Payé and
                        // False becomes Non payé. Any other text makes bool.Parse throw.
                        valeur = bool.Parse(valeur) == true ? "Payé" : "Non payé";
                        etatRemboursement[ligneEnCours] = valeur;
                    }

                    ligneEnCours++;
                }

                if (_isRapport == true)
                {
                    // In request mode the printed credit is the parsed credit plus the sum still
                    // to reimburse. Example: a credit of 500 with pending amounts of 120 and 80
                    // prints 700 in the header.
                    resteAPayer += totalMontRemb;
                }

                decimal reste = totalDataCount;
                // jumpNb is the number of data lines per page. It sets both the page count and the
                // length of the per-page line loop, so both stay consistent when it changes.
                int jumpNb = 30;
                // resteDeT is the index of the next row to print. It carries over from one page to
                // the next, unlike _j, which restarts at zero on every page.
                int resteDeT = 0;

                // pagine is the row count divided by the lines per page, reached through a string
                // round trip from decimal to double. Example: 45 rows give 1.5.
                double pagine = double.Parse(reste.ToString()) / jumpNb;

                // Calcul du nombre de page total
                int pageTotal = 1;
                // pagination starts as the whole part of that quotient and is rounded up below. It
                // is the total shown in each Page x/y label and marks which page gets the totals.
                int pagination = (int)pagine;

                if (pagination == 0)
                {
                    // With fewer than 30 rows the whole part is 0, and the count is set to one
                    // page. With no rows at all the page loop below never runs, so the document
                    // holds no table.
                    pagination = 1;
                }
                else
                {
                    // The fractional part is scaled to hundredths and truncated, and any leftover
                    // adds a page. The smallest non-zero fraction is 1/30, about 0.033, which
                    // gives 3, so every remainder is caught. Example: 45 rows give fraction 50 and
                    // 2 pages; 60 rows give fraction 0 and stay at 2.
                    int vomitif = (int)((pagine - pagination) * 100);

                    if (vomitif > 0)
                    {
                        pagination++;
                    }
                }
                #endregion

            // Each pass builds one complete page as its own Table, header included. The inner loop
            // lowers totalDataCount by up to 30, so the number of passes matches pagination.
            // Example: 45 rows give a first pass of 30 lines and a second of 15.
            while (totalDataCount > 0)
            {
                Table t = new Table();

                t.Background = Brushes.Transparent;
                // Each page table gets the same side margins and no cell spacing. It is added to
                // the document before it is filled, so pages appear in the order they are built.
                t.Margin = new Thickness(20, 0, 30, 0);
                t.CellSpacing = 0;

                fd.Blocks.Add(t);

                // Forty columns are created so that the header cells spanning 21 and 19 columns
                // and the full-width cells spanning 40 all line up in one grid.
                for (int _i = 0, u = 40; _i < u; _i++)
                {
                    t.Columns.Add(new TableColumn());
                }

                TableRowGroup trgroup = new TableRowGroup();
                t.RowGroups.Add(trgroup);

                // The five rows have fixed roles: 0 holds the company and employee header, 1 the
                // report title, 2 the framed list of reimbursements, 3 the page counter or the
                // totals, and 4 the footer logo plus the signature block when present.
                for (int _i = 0, u = 5; _i < u; _i++)
                {
                    trgroup.Rows.Add(new TableRow());
                }

                #region ENTETE

                #region NOM LOGO + INFO

                TableCell tc1 = new TableCell();
                // The company cell spans 21 of the 40 columns, leaving 19 for the employee block,
                // so the header row covers the full table width.
                tc1.ColumnSpan = 21;

                Paragraph logE = new Paragraph();
                bool simpleSoc = true;
                // A logo source that does not begin with pack is printed as a 75-unit-high image.
                // Otherwise the company name _nomS is printed as 18-point text in its place, and
                // simpleSoc becomes false so the name label is not repeated.
                if (imgLogoS.Source.ToString().Substring(0, 4) != "pack")
                {
                    System.Windows.Controls.Image monLogo = new System.Windows.Controls.Image();
                    monLogo.Height = 75;
                    monLogo.Source = imgLogoS.Source;
                    logE.Inlines.Add(monLogo);
                }
                else
                {
                    // This new paragraph replaces the empty one created above, so logE always ends
                    // up as the single paragraph holding either the image or the name.
                    logE = new Paragraph(new Run(_nomS));
                    logE.FontSize = 18;

                    simpleSoc = false;
                }

                Paragraph infS = new Paragraph();

                // The name label is added only next to a graphic logo, since the text fallback
                // already shows the company name.
                if (simpleSoc == true)
                {
                    Label lNomSoc = new Label();
                    lNomSoc.Content = lbNomSociete.Content;
                    // Each company label copies its content and styling from the matching label on
                    // the window, so the print follows what the window shows. A width of 385 keeps
                    // each label on its own line within the cell.
                    lNomSoc.FontSize = lbNomSociete.FontSize;
                    lNomSoc.FontFamily = lbNomSociete.FontFamily;
                    lNomSoc.Foreground = lbNomSociete.Foreground;
                    lNomSoc.Padding = lbNomSociete.Padding;
                    lNomSoc.Width = 385;
                    lNomSoc.Background = Brushes.White;

                    infS.Inlines.Add(lNomSoc);
                }
                // The address and contact labels are printed whatever the logo choice, copied the
                // same way from the window labels.
                Label lAdr = new Label();
                lAdr.Content = lbAdresse.Content;
                lAdr.FontSize = lbAdresse.FontSize;
                lAdr.FontFamily = lbAdresse.FontFamily;
                lAdr.Foreground = lbAdresse.Foreground;
                lAdr.Padding = lbAdresse.Padding;
                lAdr.Width = 385;

                infS.Inlines.Add(lAdr);

                Label lContact = new Label();
                lContact.Content = lbContact.Content;
                lContact.FontSize = lbContact.FontSize;
                lContact.FontFamily = lbContact.FontFamily;
                lContact.Foreground = lbContact.Foreground;
                lContact.Padding = lbContact.Padding;
                lContact.Width = 385;

                infS.Inlines.Add(lContact);

                // The logo or name comes first, then the company details, both inside the left
                // header cell.
                tc1.Blocks.Add(logE);
                tc1.Blocks.Add(infS);
                #endregion

                #region SUIVI EMPLOYE

                TableCell tc2 = new TableCell();
                tc2.ColumnSpan = 19;
                // The right header cell spans the remaining 19 columns and is padded slightly on
                // the left, away from the company details.
                tc2.Padding = new Thickness(5, 0, 0, 0);
                tc2.TextAlignment = TextAlignment.Center;

                #region Date du jour

                // Date du jour                
                Paragraph editeDate = new Paragraph();
                editeDate.TextAlignment = TextAlignment.Right;

                // The right-aligned stack holds today's date above an empty 55-unit label. The
                // date's bottom border and the empty label's top border draw two green rules
                // around that blank space.
                StackPanel sp = new StackPanel();

                // Initialisation
                Label labelDate = new Label();
                labelDate.BorderBrush = Brushes.Green;
                labelDate.BorderThickness = new Thickness(0, 0, 0, 1);
                // The print date is the current day, not a date from the data. It is reused in the
                // signature line of the request.
                labelDate.Content = DateTime.Today.ToShortDateString();
                labelDate.HorizontalContentAlignment = HorizontalAlignment.Right;

                sp.Children.Add(labelDate);

                Label labelMatricule = new Label();
                labelMatricule.Height = 55;
                labelMatricule.BorderBrush = Brushes.Green;
                labelMatricule.BorderThickness = new Thickness(0, 1, 0, 0);
                labelMatricule.Margin = new Thickness(0, 1, 0, 1);
                sp.Children.Add(labelMatricule);

                editeDate.Inlines.Add(sp);
                #endregion

                #region Titre + Info Employé
                // Titre et Info Employé
                Paragraph titreEmp = new Paragraph();
                // The employee block is one paragraph of inline labels whose widths add up to 346
                // per visual line, so the labels wrap into rows of a bordered frame.
                titreEmp.TextAlignment = TextAlignment.Right;


                Label lName = new Label();
                lName.Content = "FRAIS MEDICAUX";
                lName.HorizontalContentAlignment = HorizontalAlignment.Right;
                lName.FontSize = 20;
                lName.Foreground = Brushes.CadetBlue;
                lName.FontFamily = new FontFamily("Segoe UI");
                lName.Width = 340;
                lName.Padding = new Thickness(0, 0, 0, 0);

                titreEmp.Inlines.Add(lName);

                // A 346-wide label only one unit high, with a full green border, draws the rule
                // that opens the frame.
                Label lBordTitre = new Label();
                lBordTitre.BorderBrush = Brushes.Green;
                lBordTitre.BorderThickness = new Thickness(1);
                lBordTitre.Height = 1;
                lBordTitre.Width = 346;
                lBordTitre.Padding = new Thickness(0, 5, 0, 3);

                titreEmp.Inlines.Add(lBordTitre);

                // Edge labels hold a letter in transparent colour so they take the height of a
                // text line while only their green left or right border shows. They form the
                // frame's sides around the 316-wide employee name: 15 + 316 + 15 = 346.
                Label lInfoHautTL = new Label();
                lInfoHautTL.Content = "B";
                lInfoHautTL.Foreground = Brushes.Transparent;
                lInfoHautTL.BorderBrush = Brushes.Green;
                lInfoHautTL.Width = 15;
                lInfoHautTL.BorderThickness = new Thickness(1, 0, 0, 0);

                titreEmp.Inlines.Add(lInfoHautTL);

                Label lInfoHaut = new Label();
                lInfoHaut.Content = tbNom.Text;
                lInfoHaut.Width = 316;
                lInfoHaut.Padding = new Thickness(0, 5, 0, 3);

                titreEmp.Inlines.Add(lInfoHaut);

                Label lInfoHautTR = new Label();
                lInfoHautTR.Content = "Y";
                lInfoHautTR.Foreground = Brushes.Transparent;
                lInfoHautTR.BorderBrush = Brushes.Green;
                lInfoHautTR.Width = 15;
                lInfoHautTR.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lInfoHautTR);

                Label lBLG = new Label();
                lBLG.Content = "B";
                // This half-unit-high line repeats the side pieces around a light grey rule,
                // separating the name from the details below.
                lBLG.Height = .5;
                lBLG.BorderBrush = Brushes.Green;
                lBLG.Width = 15;
                lBLG.BorderThickness = new Thickness(1, 0, 0, 0);

                titreEmp.Inlines.Add(lBLG);

                Label lInfoHautBond = new Label();
                lInfoHautBond.BorderBrush = Brushes.LightGray;
                lInfoHautBond.BorderThickness = new Thickness(1);
                lInfoHautBond.Height = .5;
                lInfoHautBond.Width = 316;
                lInfoHautBond.Padding = new Thickness(0, 0, 0, 0);

                titreEmp.Inlines.Add(lInfoHautBond);


                Label lBRG = new Label();
                lBRG.Content = "Y";
                lBRG.Height = .5;
                lBRG.BorderBrush = Brushes.Green;
                lBRG.Width = 15;
                lBRG.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lBRG);

                Label lMat = new Label();
                // Captions use light green text and right alignment; the value label next to each
                // caption carries a light grey underline. This line adds up to 80 + 100 + 51 + 100
                // + 15 = 346.
                lMat.Content = "Matricule :";
                lMat.HorizontalContentAlignment = HorizontalAlignment.Right;
                lMat.BorderBrush = Brushes.Green;
                lMat.BorderThickness = new Thickness(1, 0, 0, 0);
                lMat.Padding = new Thickness(0, 5, 0, 3);
                lMat.Foreground = Brushes.LightGreen;
                lMat.Width = 80;

                titreEmp.Inlines.Add(lMat);

                Label lInfoMat = new Label();
                lInfoMat.Content = tbMatricule.Text;
                lInfoMat.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoMat.BorderBrush = Brushes.LightGray;
                lInfoMat.Padding = new Thickness(5, 3, 5, 2);
                lInfoMat.Width = 100;

                titreEmp.Inlines.Add(lInfoMat);
                #endregion

                #region N° Sec.Social
                Label lSecu = new Label();
                lSecu.Content = "N° SS :";
                lSecu.HorizontalContentAlignment = HorizontalAlignment.Right;
                lSecu.BorderBrush = Brushes.Green;
                // This caption has no border because it sits mid-line; the left edge of the frame
                // comes from the Matricule caption.
                lSecu.BorderThickness = new Thickness(0);
                lSecu.Padding = new Thickness(0, 5, 0, 3);
                lSecu.Foreground = Brushes.LightGreen;
                lSecu.Width = 51;

                titreEmp.Inlines.Add(lSecu);

                Label lInfoSecu = new Label();
                lInfoSecu.Content = tbSecu.Text;
                lInfoSecu.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoSecu.BorderBrush = Brushes.LightGray;
                lInfoSecu.Padding = new Thickness(5, 3, 5, 2);
                lInfoSecu.Width = 100;

                titreEmp.Inlines.Add(lInfoSecu);

                Label lBordBMat = new Label();
                lBordBMat.Content = "Y";
                // The closing piece reuses the caption padding, so its height matches the text
                // labels beside it and its right border continues the frame.
                lBordBMat.Padding = lMat.Padding;
                lBordBMat.Foreground = Brushes.Transparent;
                lBordBMat.BorderBrush = Brushes.Green;
                lBordBMat.Width = 15;
                lBordBMat.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lBordBMat);
                #endregion

                #region Fonction 
                Label lFonc = new Label();
                lFonc.Content = "Fonction :";
                lFonc.HorizontalContentAlignment = HorizontalAlignment.Right;
                lFonc.BorderBrush = Brushes.Green;
                lFonc.BorderThickness = new Thickness(1, 0, 0, 0);
                lFonc.Padding = new Thickness(0, 5, 0, 3);
                lFonc.Foreground = Brushes.LightGreen;
                lFonc.Width = 80;

                titreEmp.Inlines.Add(lFonc);

                Label lInfoFonc = new Label();
                lInfoFonc.Content = tbFonction.Text;
                lInfoFonc.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoFonc.BorderBrush = Brushes.LightGray;
                lInfoFonc.Padding = new Thickness(5, 3, 5, 2);
                // The function value is 251 wide, taking the place of the two value fields used on
                // the other lines: 80 + 251 + 15 = 346.
                lInfoFonc.Width = 251;

                titreEmp.Inlines.Add(lInfoFonc);

                Label lBordBFnc = new Label();
                lBordBFnc.Content = "Y";
                lBordBFnc.Padding = lFonc.Padding;
                lBordBFnc.Foreground = Brushes.Transparent;
                lBordBFnc.BorderBrush = Brushes.Green;
                lBordBFnc.Width = 15;
                lBordBFnc.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lBordBFnc);
                #endregion

                #region Grade
                Label lGrade = new Label();
                // This line shows the year typed in the window. Its second pair shows tbGradeEmp
                // under the Local caption, in the same 346-wide layout.
                lGrade.Content = "Année :";
                lGrade.HorizontalContentAlignment = HorizontalAlignment.Right;
                lGrade.BorderBrush = Brushes.Green;
                lGrade.BorderThickness = new Thickness(1, 0, 0, 0);
                lGrade.Padding = new Thickness(0, 5, 0, 3);
                lGrade.Foreground = Brushes.LightGreen;
                lGrade.Width = 80;

                titreEmp.Inlines.Add(lGrade);

                Label lInfoGrad = new Label();
                lInfoGrad.Content = tbAnnee.Text;
                lInfoGrad.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoGrad.BorderBrush = Brushes.LightGray;
                lInfoGrad.Padding = new Thickness(5, 3, 5, 2);
                lInfoGrad.Width = 100;

                titreEmp.Inlines.Add(lInfoGrad);

                Label lLieu = new Label();
                lLieu.Content = "Local :";
                lLieu.HorizontalContentAlignment = HorizontalAlignment.Right;
                lLieu.BorderBrush = Brushes.Green;
                lLieu.BorderThickness = new Thickness(0);
                lLieu.Padding = new Thickness(0, 5, 0, 3);
                lLieu.Foreground = Brushes.LightGreen;
                lLieu.Width = 51;

                titreEmp.Inlines.Add(lLieu);

                Label lInfoGradT = new Label();
                lInfoGradT.Content = tbGradeEmp.Text;
                lInfoGradT.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoGradT.BorderBrush = Brushes.LightGray;
                lInfoGradT.Padding = new Thickness(5, 3, 5, 2);
                lInfoGradT.Width = 100;

                titreEmp.Inlines.Add(lInfoGradT);

                Label lBordBGr = new Label();
                lBordBGr.Content = "Y";
                lBordBGr.Padding = lFonc.Padding;
                lBordBGr.Foreground = Brushes.Transparent;
                lBordBGr.BorderBrush = Brushes.Green;
                lBordBGr.Width = 15;
                lBordBGr.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lBordBGr);
                #endregion

                #region Provision
                Label lProv = new Label();
                lProv.Content = "Provision :";
                lProv.HorizontalContentAlignment = HorizontalAlignment.Right;
                lProv.BorderBrush = Brushes.Green;
                lProv.BorderThickness = new Thickness(1, 0, 0, 0);
                lProv.Padding = new Thickness(0, 5, 0, 3);
                lProv.Foreground = Brushes.LightGreen;
                lProv.Width = 80;

                titreEmp.Inlines.Add(lProv);

                Label lInfoProv = new Label();
                // The provision is printed exactly as typed in the window, without the parse and
                // format used for amounts.
                lInfoProv.Content = tbProvisionInd.Text;
                lInfoProv.BorderThickness = new Thickness(0, 0, 0, 1);
                lInfoProv.BorderBrush = Brushes.LightGray;
                lInfoProv.Padding = new Thickness(5, 3, 5, 2);
                lInfoProv.Width = 100;

                titreEmp.Inlines.Add(lInfoProv);

                Label librairieProv = new Label();
                librairieProv.Content = "Crédit :";
                librairieProv.HorizontalContentAlignment = HorizontalAlignment.Right;
                librairieProv.BorderBrush = Brushes.Green;
                librairieProv.BorderThickness = new Thickness(0);
                librairieProv.Padding = new Thickness(0, 5, 0, 3);
                librairieProv.Foreground = Brushes.LightGreen;
                librairieProv.Width = 51;

                titreEmp.Inlines.Add(librairieProv);

                Label librairieProvT = new Label();
                // The credit goes through the same format helper as the amounts and uses
                // resteAPayer as computed above, which in request mode already includes the
                // pending total.
                FormValeur = format(resteAPayer.ToString());
                librairieProvT.Content = resteAPayer.ToString(FormValeur);
                librairieProvT.BorderThickness = new Thickness(0, 0, 0, 1);
                librairieProvT.BorderBrush = Brushes.LightGray;
                librairieProvT.Padding = new Thickness(5, 3, 5, 2);
                librairieProvT.Width = 100;

                titreEmp.Inlines.Add(librairieProvT);

                Label librairieProvTL = new Label();
                librairieProvTL.Content = "Y";
                librairieProvTL.Padding = lFonc.Padding;
                librairieProvTL.Foreground = Brushes.Transparent;
                librairieProvTL.BorderBrush = Brushes.Green;
                librairieProvTL.Width = 15;
                librairieProvTL.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(librairieProvTL);
                #endregion

                #region bord bas (trans + prov)
                // Ligne de fin
                Label lBordBMatr = new Label();
                // The bottom of the frame is two 10-unit side pieces around a 316-wide spacer,
                // followed by a 346-wide green rule that closes the box.
                lBordBMatr.Content = "B";
                lBordBMatr.Height = 10;
                lBordBMatr.Width = 15;
                lBordBMatr.BorderBrush = Brushes.Green;
                lBordBMatr.BorderThickness = new Thickness(1, 0, 0, 0);

                titreEmp.Inlines.Add(lBordBMatr);

                Label lBordBasMat = new Label();              
                lBordBasMat.BorderBrush = Brushes.LightGray;
                lBordBasMat.Height = 10;
                lBordBasMat.Width = 316;
                lBordBasMat.Padding = new Thickness(0, 0, 0, 0);

                titreEmp.Inlines.Add(lBordBasMat);


                Label lBordBasSec = new Label();
                lBordBasSec.Content = "Y";
                lBordBasSec.Height = 10;
                lBordBasSec.BorderBrush = Brushes.Green;
                lBordBasSec.Width = 15;
                lBordBasSec.BorderThickness = new Thickness(0, 0, 1, 0);

                titreEmp.Inlines.Add(lBordBasSec);

                Label lBordbas = new Label();
                // Ligne de fin
                lBordbas.BorderBrush = Brushes.Green;
                lBordbas.BorderThickness = new Thickness(1);
                lBordbas.Height = 1;
                lBordbas.Width = 346;
                lBordbas.Padding = new Thickness(0, 0, 0, 0);

                titreEmp.Inlines.Add(lBordbas);
                #endregion

                // Conclusion
                tc2.Blocks.Add(editeDate);
                tc2.Blocks.Add(titreEmp);
                #endregion

                // Entete des infos HAUT
                trgroup.Rows[0].Cells.Add(tc1);
                // Both header cells go in row 0, and their spans of 21 and 19 total the 40
                // columns.
                trgroup.Rows[0].Cells.Add(tc2);

                #endregion

                #region Entete du sulvi des extraits

                // Entete des extraits
                TableCell tcMouvement = new TableCell();
                // The title cell spans all 40 columns and centres its bordered paragraph.
                tcMouvement.ColumnSpan = 40;
                tcMouvement.TextAlignment = TextAlignment.Center;
                #region Libellé HAUT (mouvement sur compte)

                Paragraph tcLib = new Paragraph();
                tcLib.BorderBrush = Brushes.Green;
                tcLib.BorderThickness = new Thickness(1);
                tcLib.Margin = new Thickness(0, 10, 0, 5);

                Label lLibMvt = new Label();
                lLibMvt.Content = "DEMANDE DE REMBOURSEMENT";
                lLibMvt.FontSize = 15;
                // The title defaults to the request wording. For the full statement it is replaced
                // and given a light green band.
                if (_isRapport == false)
                {
                    lLibMvt.Content = "ETAT DES REMBOURSEMENTS";
                    tcLib.Background = Brushes.LightGreen;
                }
                lLibMvt.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;

                tcLib.Inlines.Add(lLibMvt);

                tcMouvement.Blocks.Add(tcLib);
                #endregion

                // Entete des extraits
                trgroup.Rows[1].Cells.Add(tcMouvement);


                #region DIV des extraits
                // Debut du cadre des extraits
                TableCell cdr_1 = new TableCell();
                // All reimbursement lines of a page are paragraphs inside this one full-width
                // bordered cell, not separate table rows. Their widths come from the heading
                // labels below.
                cdr_1.ColumnSpan = 40;
                cdr_1.BorderBrush = Brushes.Green;
                cdr_1.BorderThickness = new Thickness(1);
                cdr_1.Padding = new Thickness(0.5);

                #region Mouvement Entete
                Paragraph listNomCol = new Paragraph();
                listNomCol.Background = Brushes.LightGreen;
                listNomCol.BorderBrush = Brushes.Green;
                listNomCol.BorderThickness = new Thickness(0, 0, 0, 1);

                // The heading labels set the width, border and alignment that every data line
                // copies. Changing a width here moves both the heading and the data under it.
                Label lbl_dateMvt = new Label();
                lbl_dateMvt.Content = "Date ";
                lbl_dateMvt.BorderBrush = Brushes.Green;
                lbl_dateMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_dateMvt.Width = 80;

                listNomCol.Inlines.Add(lbl_dateMvt);

                Label lbl_designationMvt = new Label();
                lbl_designationMvt.Content = "Prestation ";
                lbl_designationMvt.BorderBrush = Brushes.Green;
                lbl_designationMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_designationMvt.Width = 110;

                listNomCol.Inlines.Add(lbl_designationMvt);

                Label lbl_refMvt = new Label();
                lbl_refMvt.Content = "Référence ";
                lbl_refMvt.BorderBrush = Brushes.Green;
                lbl_refMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_refMvt.Width = 80;

                listNomCol.Inlines.Add(lbl_refMvt);

                Label lbl_tauxMvt = new Label();
                lbl_tauxMvt.Content = "Taux(%)";
                lbl_tauxMvt.BorderBrush = Brushes.Green;
                lbl_tauxMvt.HorizontalContentAlignment = HorizontalAlignment.Right;
                lbl_tauxMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_tauxMvt.Width = 60;

                listNomCol.Inlines.Add(lbl_tauxMvt);

                Label lbl_beneficiaireMvt = new Label();
                lbl_beneficiaireMvt.Content = "Bénéficiaire";
                lbl_beneficiaireMvt.BorderBrush = Brushes.Green;
                lbl_beneficiaireMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_beneficiaireMvt.Width = 120;

                listNomCol.Inlines.Add(lbl_beneficiaireMvt);

                Label lbl_lienBMvt = new Label();
                lbl_lienBMvt.Content = "Lien";
                lbl_lienBMvt.BorderBrush = Brushes.Green;
                lbl_lienBMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_lienBMvt.Width = 65;

                listNomCol.Inlines.Add(lbl_lienBMvt);

                Label lbl_montantMvt = new Label();
                lbl_montantMvt.Content = "Dépensé";
                lbl_montantMvt.BorderBrush = Brushes.Green;
                lbl_montantMvt.HorizontalContentAlignment = HorizontalAlignment.Right;
                lbl_montantMvt.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_montantMvt.Width = 75;

                Label lbl_montantMvtS = new Label();
                lbl_montantMvtS.Content = "A rembourser";
                lbl_montantMvtS.BorderBrush = Brushes.Green;
                lbl_montantMvtS.HorizontalContentAlignment = HorizontalAlignment.Right;
                lbl_montantMvtS.BorderThickness = new Thickness(0, 0, 1, 0);
                lbl_montantMvtS.Width = 80;

                Label lbl_montantMvtEtat = new Label();
                lbl_montantMvtEtat.Content = "Statut";
                lbl_montantMvtEtat.BorderBrush = Brushes.Green;
                lbl_montantMvtEtat.HorizontalContentAlignment = HorizontalAlignment.Center;
                lbl_montantMvtEtat.BorderThickness = new Thickness(0, 0, 0, 0);
                lbl_montantMvtEtat.Width = 65;

                // In request mode the status heading collapses to zero width and its 65 units go
                // to the two amount columns (75 becomes 105 and 80 becomes 115). The line stays
                // 735 wide in both modes, and the last visible column loses its right border.
                if (_isRapport == true)
                {
                    lbl_montantMvtEtat.Width = 0;

                    lbl_montantMvt.Content = "Montant Dépensé";
                    lbl_montantMvt.Width = 105;

                    lbl_montantMvtS.Content = "Mont. à rembourser";
                    lbl_montantMvtS.Width = 115;
                    lbl_montantMvtS.BorderThickness = new Thickness(0);
                }
                listNomCol.Inlines.Add(lbl_montantMvt);
                listNomCol.Inlines.Add(lbl_montantMvtS);
                // The status heading is added in both modes; at zero width it takes no room in the
                // request.
                listNomCol.Inlines.Add(lbl_montantMvtEtat);

                cdr_1.Blocks.Add(listNomCol);// *****↓Liste des mouvements
                #endregion

                #region Mouvements

                #region affichage
                // Donné sur oppérations
                for (int _j = 0; _j < jumpNb; _j++) // Nombre de ligne à sauter pour les autres pages
                {
                    // The countdown drops before the end test, so on the last page it goes one
                    // step below zero when the null slot is reached, which ends the page loop.
                    // Example: 45 rows leave 15 after page 1; on page 2 the 16th step lowers it to
                    // -1 and reads index 45.
                    totalDataCount--;

                    // -------********Contenu tableau des extraits RAPPROCHEMENT
                    // Vu qu'il ya pas de listview pour la pagination, on fais la meme ligne pour chaque remboursement de la page

                    if (dateRb[resteDeT] == null)
                    {
                        // Leaving here gives a shorter last page. When the row count is a multiple
                        // of 30, the last page fills completely and this exit is not taken.
                        break;
                    }



                    // ******SINON CA AFFICHE


                    //On copie la ligne que l'on passe en parametre.
                    //On change la couleur de fond de la ligne
                    Paragraph em3 = new Paragraph();

                    // On l'identifie par rapport a l'indice passé en parametre
                    em3.Name = "_ligneBemb" + resteDeT;

                    // on affecte les valeurs du dernier extrait rempli
                    // spécifiquement pour chaque ligne
                    em3.Background = _j % 2 == 0 ? Brushes.Transparent : Brushes.MintCream;

                    // Création de la liste dateMvt
                    Label lbl_dateMvtL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_dateMvtL.Name = "_dateL" + resteDeT;
                    // on lui affecte la valeur de la date de l'extrait
                    lbl_dateMvtL.Content = dateRb[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_dateMvtL.Width = lbl_dateMvt.Width;
                    // Each data label copies the border and alignment of its heading, so data
                    // lines line up under the headings. Shading alternates with _j, so the mint
                    // stripe pattern restarts at the top of each page.
                    lbl_dateMvtL.BorderBrush = lbl_dateMvt.BorderBrush;
                    lbl_dateMvtL.BorderThickness = lbl_dateMvt.BorderThickness;
                    lbl_dateMvtL.HorizontalContentAlignment = lbl_dateMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_dateMvtL);

                    // Création de la liste designationMvt
                    Label lbl_designationL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_designationL.Name = "_prestaL" + resteDeT;
                    // on lui affecte la valeur du desgnation de l'extrait
                    lbl_designationL.Content = nRembours[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_designationL.Width = lbl_designationMvt.Width;
                    // The Prestation column shows the NatureRembours text unchanged, with the
                    // heading's width and right-hand border.
                    lbl_designationL.BorderBrush = lbl_designationMvt.BorderBrush;
                    lbl_designationL.BorderThickness = lbl_designationMvt.BorderThickness;
                    lbl_designationL.HorizontalContentAlignment = lbl_designationMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_designationL);

                    // Création de la liste refMvt
                    Label lbl_refMvtL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_refMvtL.Name = "_refrL" + resteDeT;
                    // on lui affecte la valeur du designation de l'extrait
                    lbl_refMvtL.Content = refR[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_refMvtL.Width = lbl_refMvt.Width;
                    // The reference text is printed as stored in LaReference.
                    lbl_refMvtL.BorderBrush = lbl_refMvt.BorderBrush;
                    lbl_refMvtL.BorderThickness = lbl_refMvt.BorderThickness;
                    lbl_refMvtL.HorizontalContentAlignment = lbl_refMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_refMvtL);

                    // Création de la liste lbl_tauxMvtL
                    Label lbl_tauxMvtL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_tauxMvtL.Name = "_tauxL" + resteDeT;
                    // on lui affecte la valeur du designation de l'extrait
                    lbl_tauxMvtL.Content = tauxS[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_tauxMvtL.Width = lbl_tauxMvt.Width;
                    // The rate is shown as the raw LeTaux text, not reformatted, and right-aligned
                    // like its heading.
                    lbl_tauxMvtL.BorderBrush = lbl_tauxMvt.BorderBrush;
                    lbl_tauxMvtL.BorderThickness = lbl_tauxMvt.BorderThickness;
                    lbl_tauxMvtL.HorizontalContentAlignment = lbl_tauxMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_tauxMvtL);

                    // Création de la liste beneficiaireMvt
                    Label lbl_benefL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_benefL.Name = "_benefL" + resteDeT;
                    // on lui affecte la valeur du designation de l'extrait
                    lbl_benefL.Content = beneficiaireS[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_benefL.Width = lbl_beneficiaireMvt.Width;
                    // The beneficiary name comes from the Beneficiaire column and keeps the
                    // heading's 120-unit width.
                    lbl_benefL.BorderBrush = lbl_beneficiaireMvt.BorderBrush;
                    lbl_benefL.BorderThickness = lbl_beneficiaireMvt.BorderThickness;
                    lbl_benefL.HorizontalContentAlignment = lbl_beneficiaireMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_benefL);

                    // Création de la liste lienMvt
                    Label lbl_lienL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_lienL.Name = "_lienL" + resteDeT;
                    // on lui affecte la valeur du designation de l'extrait
                    lbl_lienL.Content = lienEmbSec[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_lienL.Width = lbl_lienBMvt.Width;
                    // The link to the employee comes from LienEmploye.
                    lbl_lienL.BorderBrush = lbl_lienBMvt.BorderBrush;
                    lbl_lienL.BorderThickness = lbl_lienBMvt.BorderThickness;
                    lbl_lienL.HorizontalContentAlignment = lbl_lienBMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_lienL);

                    // Création de la liste montantMvt
                    Label lbl_montL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_montL.Name = "_depensL" + resteDeT;
                    // on lui affecte la valeur du montant de l'extrait
                    lbl_montL.Content = montFactr[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_montL.Width = lbl_montantMvt.Width;
                    // The amount cells hold text already formatted during the data pass, so no
                    // parsing happens while pages are laid out.
                    lbl_montL.BorderBrush = lbl_montantMvt.BorderBrush;
                    lbl_montL.BorderThickness = lbl_montantMvt.BorderThickness;
                    lbl_montL.HorizontalContentAlignment = lbl_montantMvt.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_montL);

                    // Création de la liste montantMvtClas
                    Label lbl_montLC = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_montLC.Name = "_rembrL" + resteDeT;
                    // on lui affecte la valeur du montant de l'extrait
                    lbl_montLC.Content = montRemb[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_montLC.Width = lbl_montantMvtS.Width;
                    // In request mode this cell takes the widened 115-unit width and has no right
                    // border, because it is the last visible column.
                    lbl_montLC.BorderBrush = lbl_montantMvtS.BorderBrush;
                    lbl_montLC.BorderThickness = lbl_montantMvtS.BorderThickness;
                    lbl_montLC.HorizontalContentAlignment = lbl_montantMvtS.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_montLC);

                    // Création de la liste montantMvt
                    Label lbl_etatL = new Label();

                    // On l'identifie par rapport a l'indice passé en parametre
                    lbl_etatL.Name = "_etatL" + resteDeT;
                    // on lui affecte la valeur du montant de l'extrait
                    lbl_etatL.Content = etatRemboursement[resteDeT];

                    // on l'identifie par rapport à lsa liste des extraits
                    lbl_etatL.Width = lbl_montantMvtEtat.Width;
                    // In request mode the status text is null and the width is zero, so this cell
                    // adds nothing visible to the line.
                    lbl_etatL.BorderBrush = lbl_montantMvtEtat.BorderBrush;
                    lbl_etatL.BorderThickness = lbl_montantMvtEtat.BorderThickness;
                    lbl_etatL.HorizontalContentAlignment = lbl_montantMvtEtat.HorizontalContentAlignment;
                    em3.Inlines.Add(lbl_etatL);

                    // On ajoute le nouveau mouvement à la liste des mouvements                   
                    cdr_1.Blocks.Add(em3);

                    // resteDeT advances only after a line is added, so it points at the first
                    // unprinted row when the next page starts.
                    resteDeT++;
                }
                #endregion
                #region Guide - palier
                // TOTAL
                trgroup.Rows[2].Cells.Add(cdr_1);
                #endregion
                #endregion

                #region Détail des totaux

                // Row 3 holds the page counter and, on the last page, the totals. Its border
                // leaves out the top so it continues the frame of the list cell above.
                TableCell tc_4 = new TableCell();
                tc_4.ColumnSpan = 40;
                tc_4.BorderBrush = Brushes.Green;
                tc_4.BorderThickness = new Thickness(1, 0, 1, 1);
                tc_4.Padding = new Thickness(0.5);

                Paragraph det = new Paragraph();
                det.Background = Brushes.LightGreen;

                Label lTotalG = new Label();
                // pageTotal counts pages as they are built, starting at 1, against the precomputed
                // total. Example: Page 1/2, then Page 2/2.
                lTotalG.Content = "Page " + pageTotal + "/" + pagination;
                lTotalG.BorderBrush = lbl_dateMvt.BorderBrush;
                lTotalG.BorderThickness = lbl_dateMvt.BorderThickness;
                lTotalG.Width = lbl_dateMvt.Width;

                det.Inlines.Add(lTotalG);

                // The summed width is the same in both modes: 80 + 110 + 80 + 60 + 120 + 65 + 75 +
                // 80 + 65 = 735 for the statement, and 80 + 110 + 80 + 60 + 120 + 65 + 105 + 115 +
                // 0 = 735 for the request.
                double LArgeurTB = lbl_dateMvt.Width + lbl_designationMvt.Width + lbl_refMvt.Width + lbl_tauxMvt.Width + lbl_beneficiaireMvt.Width + lbl_lienBMvt.Width + lbl_montantMvt.Width + lbl_montantMvtS.Width + lbl_montantMvtEtat.Width;

                // footTot stays empty except on the last page of a request, yet it is added to the
                // footer cell of every page.
                Paragraph footTot = new Paragraph();

                // Every page but the last points to page pagination for the totals. This label
                // fills the rest of the line: 735 - 80 = 655 units.
                if (pageTotal != pagination)
                {
                    Label libTotRep = new Label();
                    libTotRep.Content = "Les totaux reportés à la page " + pagination + " ";
                    libTotRep.BorderBrush = lbl_dateMvt.BorderBrush;
                    libTotRep.BorderThickness = lbl_dateMvt.BorderThickness;
                    libTotRep.HorizontalContentAlignment = HorizontalAlignment.Right;
                    libTotRep.Width = LArgeurTB - lbl_dateMvt.Width;

                    det.Inlines.Add(libTotRep);
                }
                else
                {

                    Label lTotalLib = new Label();
                    lTotalLib.Content = "Totaux des montants : ";
                    lTotalLib.BorderBrush = lbl_dateMvt.BorderBrush;
                    lTotalLib.BorderThickness = lbl_dateMvt.BorderThickness;
                    lTotalLib.HorizontalContentAlignment = HorizontalAlignment.Right;
                    // The caption spans the five descriptive columns after the page counter, 110 +
                    // 80 + 60 + 120 + 65 = 435, so the two totals fall under the amount columns.
                    lTotalLib.Width = lbl_designationMvt.Width + lbl_refMvt.Width + lbl_tauxMvt.Width + lbl_beneficiaireMvt.Width + lbl_lienBMvt.Width;

                    det.Inlines.Add(lTotalLib);

                    Label lMontTotS = new Label();
                    // The grand totals cover every selected row, not just those of the last page,
                    // because they were summed during the data pass.
                    FormValeur = format(totalMontFactr.ToString());
                    lMontTotS.Content = totalMontFactr.ToString(FormValeur);
                    lMontTotS.BorderBrush = lbl_montantMvt.BorderBrush;
                    lMontTotS.BorderThickness = lbl_montantMvt.BorderThickness;
                    lMontTotS.HorizontalContentAlignment = lbl_montantMvt.HorizontalContentAlignment;
                    lMontTotS.Width = lbl_montantMvt.Width;

                    det.Inlines.Add(lMontTotS);

                    Label lMontTot = new Label();
                    FormValeur = format(totalMontRemb.ToString());
                    lMontTot.Content = totalMontRemb.ToString(FormValeur);
                    lMontTot.BorderBrush = lbl_montantMvtS.BorderBrush;
                    lMontTot.BorderThickness = lbl_montantMvtS.BorderThickness;
                    lMontTot.HorizontalContentAlignment = lbl_montantMvtS.HorizontalContentAlignment;
                    lMontTot.Width = lbl_montantMvtS.Width;
                    // Only the reimbursable total is printed semi-bold, which sets it apart from
                    // the spent total beside it.
                    lMontTot.FontWeight = FontWeights.SemiBold;

                    det.Inlines.Add(lMontTot);

                    Label lMontTotEtat = new Label();
                    lMontTotEtat.Content = "";
                    lMontTotEtat.BorderBrush = lbl_montantMvtEtat.BorderBrush;
                    lMontTotEtat.BorderThickness = lbl_montantMvtEtat.BorderThickness;
                    // The empty status cell keeps the totals line at the same width as the data
                    // lines: zero in request mode, 65 otherwise.
                    lMontTotEtat.Width = lbl_montantMvtEtat.Width;

                    det.Inlines.Add(lMontTotEtat);

                    // Only the request carries a signature block, and only on its last page. It
                    // has three stacks, each a third of 735, which is 245 units.
                    if(_isRapport == true)
                    {
                        StackPanel spPrep = new StackPanel();
                        spPrep.Width = LArgeurTB / 3;

                        //***********************************************
                        Label lPrepPar = new Label();
                        // The preparation line reuses the date printed in the header and the user
                        // name held in varsGlobe.
                        lPrepPar.Content = "Préparé le " + labelDate.Content + " par :";                        
                        lPrepPar.Padding = new Thickness(5, 0, 5, 0);

                        Label lInstPar = new Label();
                        lInstPar.Content = varsGlobe.l_nomUser + " " + varsGlobe.l_preUser;
                        lInstPar.Foreground = Brushes.Gray;

                        spPrep.Children.Add(lPrepPar);
                        spPrep.Children.Add(lInstPar);

                        footTot.Inlines.Add(spPrep);

                        StackPanel sp1 = new StackPanel();
                        sp1.Width = spPrep.Width;

                        //***********************************************
                        Label lVerifPar = new Label();
                        // The checking and approval stacks leave their dates blank after the
                        // caption, to be filled in by hand on paper.
                        lVerifPar.Content = "Vérifié par :";
                        lVerifPar.Padding = new Thickness(5, 0, 5, 0);

                        Label lVerifDate = new Label();
                        lVerifDate.Content = "Date : ";
                        lVerifDate.Foreground = Brushes.Gray;

                        sp1.Children.Add(lVerifPar);
                        sp1.Children.Add(lVerifDate);

                        footTot.Inlines.Add(sp1);

                        StackPanel sp2 = new StackPanel();
                        sp2.Width = spPrep.Width;

                        //***********************************************
                        Label lApurPar = new Label();
                        lApurPar.Content = "Approuvé par :";
                        lApurPar.Padding = new Thickness(5, 0, 5, 0);

                        Label lApurDate = new Label();
                        lApurDate.Content = "Date : ";
                        lApurDate.Foreground = Brushes.Gray;

                        sp2.Children.Add(lApurPar);
                        sp2.Children.Add(lApurDate);

                        footTot.Inlines.Add(sp2);
                    }
                }

                // The totals paragraph closes row 3; it is the only block in that cell.
                tc_4.Blocks.Add(det);

                #region footer PAGE A/B

                TableCell tc_5 = new TableCell();
                tc_5.ColumnSpan = 40;
                tc_5.Padding = new Thickness(.5);

                Paragraph p = new Paragraph();

                #region Footer                

                Label l_footer = new Label();
                l_footer.Width = LArgeurTB;
                // The footer spacer takes the line width minus the 65-unit image, so the image
                // ends at the right edge of the 735-unit line.
                l_footer.Width = l_footer.Width - 65;

                System.Windows.Controls.Image imgFoot = new System.Windows.Controls.Image();
                imgFoot.Height = 19;
                imgFoot.Width = 65;
                // The footer image reuses the print logo shown on the window, at a fixed 19 by 65
                // size on every page.
                imgFoot.Source = imgLogoImpression.Source;

                p.Inlines.Add(l_footer);
                p.Inlines.Add(imgFoot);

                tc_5.Blocks.Add(p);
                #endregion
                #region Page 1/2
                // When present, the signature block follows the footer logo line in the same cell,
                // so it prints below it.
                tc_5.Blocks.Add(footTot);
                #endregion
                #endregion
                // Rows 3 and 4 are filled last, after the list rows of the page are complete.
                trgroup.Rows[3].Cells.Add(tc_4);
                trgroup.Rows[4].Cells.Add(tc_5);

                #endregion

                #endregion

                // Page suivante
                pageTotal++;
            }

            }
            catch (Exception _x) {
                // Any failure in reading controls, parsing values or laying out pages lands here.
                // The exception message is shown first, followed by the printer hint, and the
                // partial document is still returned below.
                MessageBox.Show(_x.Message + "Erreur d'impression, vérifier que votre imprimante et bien en marche" , "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The caller always gets a FlowDocument, whether pagination finished or the catch
            // block ran.
            return fd;
        }

        #endregion
    }
}
