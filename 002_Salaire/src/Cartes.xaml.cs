/*
 * Shows a preview identity card for the first of a list of employee rows, and prints one card for
 * every row. The constructor stores the rows and calls LieParam, which sizes the panels from the
 * window size held in lesCarte and fills the preview. btValider_Click redoes the sizing after the
 * user resizes the window. Other handlers change the background image of the data area, the photo,
 * the title colours and the stamp's visibility, and each change lives only on the preview
 * controls. btImprimer_Click checks every row's photo. cartetImpression then copies the look of
 * the preview controls into a FlowDocument, one single-column table row per card, so the printout
 * follows whatever the user set on the preview.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using System.Windows.Controls; 
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media.Animation;

using System.IO;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Cartes.xaml
    /// </summary>
    public partial class Cartes : Window
    {
        #region variable
        double minHPhoto;
        /// <summary>
        /// Rows to show and print. Every loop below casts each element to DataRowView and reads the
        /// columns NumMatricule, NomEmp, PrenomEmp, DateNaissEmp, VilleEmp, PhotoEmp and
        /// FonctionEmp, so an element of another type or a row missing one of these columns makes
        /// the loop throw.
        /// </summary>
        System.Collections.IList _dataCarte;
        /// <summary>
        /// Folder under ConnexionDATA._dirPath into which each image picked in this window is
        /// copied before it is displayed. Each picking handler creates the folder if it does not
        /// exist yet.
        /// </summary>
        string _dossierFichier = ConnexionDATA._dirPath + "\\dossierFichier";
        string _classeCarte = "";
        /// <summary>
        /// Photo path of the row most recently loaded into the preview. LieParam, btImprimer_Click
        /// and cartetImpression all overwrite it, and btImprimer_Click reads its last value after
        /// its loop.
        /// </summary>
        string photoCarte = "";
        /// <summary>
        /// Parallel to forgColor: index i holds the title background for combo box item i.
        /// cbBackTitre_GotFocus fills indices 0 to 23 only. Slots from 24 on stay null, and the
        /// selection handler never reads them.
        /// </summary>
        Brush[] backColor = new Brush[50];
        /// <summary>
        /// Title text colour for combo box item i. Indices 0 to 34 are set, and indices 35 to 49
        /// are never assigned.
        /// </summary>
        Brush[] forgColor = new Brush[50];
        #endregion

        /// <summary>
        /// The value of _class is only stored in _classeCarte. The preview is built immediately, so
        /// the rows must be complete when the window is created.
        /// </summary>
        public Cartes(System.Collections.IList _data, string _class)
        {
            // InitializeComponent must run first, because LieParam reads and writes the named XAML
            // controls and they exist only after it.
            this.InitializeComponent();
            _dataCarte = _data;
            this._classeCarte = _class;
            this.LieParam();
        }
        
        /// <summary>
        /// Sizes every panel from the window size held in lesCarte and fills the preview from the
        /// first row. Example with _longeur 810: spEnvCarte is 800, wpData is 0.75 × 800 = 600,
        /// wpPhoto is 200, and brPhoto and its siblings are 180. lbInfo is half of wpLaCarte (400)
        /// and lbVide is half of that (200).
        /// </summary>
        private void LieParam()
        {
            try
            {
                this.Title = "GRH-Salaire+ |  " + lesCarte._entete;
                // The window size comes from the lesCarte fields that btValider_Click writes, so
                // the size last applied there is the one used here.
                this.Width = lesCarte._longeur;
                this.Height = lesCarte._hauteur;

                // The envelope panel is 10 units smaller than the window on each axis. The card
                // area inside it gives up a further 60 units of height.
                spEnvCarte.Width = this.Width - 10;
                spEnvCarte.Height = this.Height - 10;

                wpLaCarte.Width = spEnvCarte.Width;
                wpLaCarte.Height = spEnvCarte.Height - 60;

                wpBouton.Width = spEnvCarte.Width;
                lbtrait0.Width = wpBouton.Width;

                // The data column takes 2.25/3, that is three quarters, of the width, and the
                // photo column takes the remaining quarter.
                wpData.Width = (2.25 * spEnvCarte.Width) / 3;
                wpPhoto.Width = spEnvCarte.Width - wpData.Width;

                // The photo border, matricule label, photo button, photo image and signature
                // caption all share the photo column's width minus 20.
                brPhoto.Width = wpPhoto.Width - 20;
                tbCodeBarre.Width = brPhoto.Width;
                btPhotoEtudiant.Width = brPhoto.Width;
                imgLoaderPhoto.Width = btPhotoEtudiant.Width;
                minHPhoto = brPhoto.Height;
                btPhotoEtudiant.Height = imgLoaderPhoto.Height;
                lbSignature.Width = tbCodeBarre.Width;

                lbInfo.Width = wpLaCarte.Width/2;
                lbVide.Width = lbInfo.Width/2;

                // The title is the upper-cased heading from lesCarte followed by " : " and its
                // year text. cbBackTitre_SelectionChanged later changes only its colours.
                lbTitre.Content = lesCarte._entete.ToUpper() + " : " + lesCarte._annees;
                // Each value label fills what its caption label leaves of the data column, minus
                // 5. A caption wider than the column would produce a negative width, which WPF
                // rejects with an exception that the outer catch then reports.
                lbNomEtudiant.Width = wpData.Width - lbNom.Width - 5;
                lbPrenomEtudiant.Width = wpData.Width - lbPrenom.Width - 5;
                lbDateEtudiant.Width = wpData.Width - lbDate.Width - 5;
                lbClasseEtudiant.Width = wpData.Width - lbClasse.Width - 5;

                try
                {
                    // If building the bitmap from the logo path stored in lesCarte throws, a
                    // bundled placeholder is shown instead and the user is told to set the logo
                    // path again.
                    imgLogoS.Source = new BitmapImage(new Uri(lesCarte._logoCarte, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgLogoS.Source = new BitmapImage(new Uri(@"Resources\logoToReplace.png", UriKind.RelativeOrAbsolute));
                    MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres."
                    , "GRH-Salaire+ : Cartes", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                // Only the first row fills the preview, because the loop ends with break after one
                // pass. An empty list leaves the labels and photoCarte as they were.
                foreach (DataRowView item in _dataCarte)
                {
                    // The label named for a barcode shows the row's matricule as plain text.
                    tbCodeBarre.Content = item["NumMatricule"].ToString();
                    lbNomEtudiant.Content = item["NomEmp"].ToString();
                    lbPrenomEtudiant.Content = item["PrenomEmp"].ToString();
                    // An unparsable birth date shows a message here but, unlike the two print
                    // paths, leaves whatever the date label already held.
                    try
                    {
                        // DateTime.Parse and ToShortDateString both follow the current culture, so
                        // the same stored text can parse or display differently under other
                        // regional settings. The city is appended after " à ".
                        lbDateEtudiant.Content = DateTime.Parse(item["DateNaissEmp"].ToString()).ToShortDateString()
                                                    + " à " + item["VilleEmp"];
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("La date de naissance n'est pas valide pour l'agent "
                                                    + item["NomEmp"] + " " + item["PrenomEmp"] + " [" + item["NumMatricule"] + "]"
                                                    , "GRH-Salaire+ : Cartes", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    // The photo path is read here but loaded only after the loop, outside the
                    // per-row try.
                    photoCarte = item["PhotoEmp"].ToString();
                    lbClasseEtudiant.Content = item["FonctionEmp"].ToString();
                    break;
                }

                try
                {
                    // When the row's photo path cannot be loaded, the bundled default photo is
                    // shown. btImprimer_Click refuses to print when a row's own path fails to load
                    // or names that default file, so such a card cannot be printed as it stands.
                    imgLoaderPhoto.Source = new BitmapImage(new Uri(photoCarte, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgLoaderPhoto.Source = new BitmapImage(new Uri("Resources/photoEmploye.png", UriKind.RelativeOrAbsolute));
                    MessageBox.Show("La photo n'est pas valide pour l'impression d'une carte!!!"
                                                , "GRH-Salaire+ : Carte", MessageBoxButton.OK, MessageBoxImage.Asterisk);                
                }

            }
            catch (Exception ex)
            {
                // Any other failure during setup, for example a missing column, is shown by its
                // message only, and the steps after the failing one do not run.
                MessageBox.Show(ex.Message);
            }
            
        }

        /// <summary>
        /// Stores the current window size into the lesCarte fields that LieParam reads, then reruns
        /// the same layout arithmetic as LieParam without touching the row data. The two copies of
        /// that arithmetic must be kept in step, or the preview will size differently at open time
        /// and after this button.
        /// </summary>
        private void btValider_Click(object sender, RoutedEventArgs e)
        {
            lesCarte._longeur = this.Width;
            lesCarte._hauteur = this.Height;

            spEnvCarte.Width = this.Width - 10;
            spEnvCarte.Height = this.Height - 10;

            wpLaCarte.Width = spEnvCarte.Width;
            wpLaCarte.Height = spEnvCarte.Height - 60;

            wpBouton.Width = spEnvCarte.Width;
            lbtrait0.Width = wpBouton.Width;

            wpData.Width = (2.25 * spEnvCarte.Width) / 3;
            wpPhoto.Width = spEnvCarte.Width - wpData.Width;

            brPhoto.Width = wpPhoto.Width - 20;
            tbCodeBarre.Width = brPhoto.Width;
            btPhotoEtudiant.Width = brPhoto.Width;
            imgLoaderPhoto.Width = btPhotoEtudiant.Width;
            minHPhoto = brPhoto.Height;
            btPhotoEtudiant.Height = imgLoaderPhoto.Height;
            lbSignature.Width = tbCodeBarre.Width;

            lbInfo.Width = wpLaCarte.Width / 2;
            lbVide.Width = lbInfo.Width / 2;
           
            lbNomEtudiant.Width = wpData.Width - lbNom.Width - 5;
            lbPrenomEtudiant.Width = wpData.Width - lbPrenom.Width - 5;
            lbDateEtudiant.Width = wpData.Width - lbDate.Width - 5;
            lbClasseEtudiant.Width = wpData.Width - lbClasse.Width - 5;

            // Rebuilds the data column's background from the image in imgBack, so that a change of
            // ckbBackIm takes effect. Checked keeps the picture's proportions (Uniform), unchecked
            // stretches it to fill the column (Fill), and the picture is drawn at 20% opacity
            // behind the text. IsChecked.Value throws if the box is indeterminate, and the catch
            // reports that.
            try
            {
                ImageBrush backIm_ = new ImageBrush();

                System.Windows.Media.Stretch stretchIm = (ckbBackIm.IsChecked.Value ? Stretch.Uniform : Stretch.Fill);
                backIm_.Stretch = stretchIm;
                backIm_.Opacity = 0.2;
                backIm_.ImageSource = imgBack.Source;

                wpData.Background = backIm_;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation, lets the user pick an image, copies it into _dossierFichier and
        /// shows it faintly behind the data column, using the same brush settings as
        /// btValider_Click. Answering No or cancelling the file dialog changes nothing.
        /// </summary>
        private void btHologramme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string question = "Voulez vous changer l'hologramme ?";
                MessageBoxResult dialogueresuldat = MessageBox.Show(question,
                       "GRH-Salaire+ : Hologramme", MessageBoxButton.YesNo, MessageBoxImage.Question);

                switch (dialogueresuldat)
                {
                    case MessageBoxResult.Yes:     
                        Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                        // One filter entry covers png, jpg, jpeg, gif and bmp files.
                        fileDialog.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                        if (fileDialog.ShowDialog() == true)
                        {
                            string file_ = "";
                            if (!Directory.Exists(_dossierFichier))
                            {
                                DirectoryInfo dir_ = Directory.CreateDirectory(_dossierFichier);
                            }
                            // The copy keeps only the picked file's name, and File.Copy runs with
                            // overwrite true. Picking a file with the same name from another
                            // folder therefore replaces the earlier copy.
                            file_ = Path.Combine(_dossierFichier, fileDialog.SafeFileName);
                            string fichImport_ = fileDialog.FileName;
                            File.Copy(fileDialog.FileName, file_, true);

                            // The image is loaded from the copy in _dossierFichier, not from the
                            // picked location.
                            imgBack.Source = new BitmapImage(new Uri(file_, UriKind.RelativeOrAbsolute));

                            try
                            {
                                ImageBrush backIm_ = new ImageBrush();

                                System.Windows.Media.Stretch stretchIm = (ckbBackIm.IsChecked.Value ? Stretch.Uniform : Stretch.Fill);
                                backIm_.Stretch = stretchIm;
                                backIm_.Opacity = 0.2;
                                backIm_.ImageSource = imgBack.Source;

                                wpData.Background = backIm_;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        break;

                    case MessageBoxResult.No:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialog, the folder creation, the copy or the image load end up
                // here and are reported under the hologram heading.
                MessageBox.Show("Erreur survenue lors du chargement de l'hologramme\n" + ex.Message
                , "GRH-Salaire+ : Chargement hologramme", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Uses the same pick-and-copy steps as btHologramme_Click, but only replaces the preview
        /// photo. The row's PhotoEmp is untouched, and btImprimer_Click and cartetImpression both
        /// reload each row's own path, so the picked image is replaced by that path when printing
        /// starts.
        /// </summary>
        private void btPhotoEtudiant_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string question = "Voulez vous changer la photo ?";
                MessageBoxResult dialogueresuldat = MessageBox.Show(question,
                       "GRH-Salaire+ : Photo", MessageBoxButton.YesNo, MessageBoxImage.Question);

                switch (dialogueresuldat)
                {
                    case MessageBoxResult.Yes:
                        Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                        fileDialog.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                        if (fileDialog.ShowDialog() == true)
                        {
                            string file_ = "";
                            if (!Directory.Exists(_dossierFichier))
                            {
                                DirectoryInfo dir_ = Directory.CreateDirectory(_dossierFichier);
                            }
                            file_ = Path.Combine(_dossierFichier, fileDialog.SafeFileName);
                            string fichImport_ = fileDialog.FileName;
                            File.Copy(fileDialog.FileName, file_, true);

                            imgLoaderPhoto.Source = new BitmapImage(new Uri(file_, UriKind.RelativeOrAbsolute));
                        }
                        break;

                    case MessageBoxResult.No:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur survenue lors du chargement de la photo\n" + ex.Message
                , "GRH-Salaire+ : Chargement photo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ckbInscrit_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows the stamp on the preview. cartetImpression reads ckbInscrit directly
                // rather than this visibility, so the stamp is printed exactly when the box is
                // checked.
                imgCachet.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
            }
        }
        private void ckbInscrit_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hidden keeps the stamp's layout space, so the preview does not shift when the
                // box is cleared. The printed card, by contrast, leaves the element out entirely
                // when the box is unchecked.
                imgCachet.Visibility = Visibility.Hidden;
            } catch (Exception) { }
        }

        /// <summary>
        /// Checks every row before printing. Each row is loaded into the preview, and a row whose
        /// photo path is empty, fails to load, or contains "photoEmploye.png" or "ToReplace" stops
        /// the loop and blocks printing. Example: with three rows where the second has an empty
        /// PhotoEmp, the loop stops on row two and the invalid-photo message is shown. When all
        /// rows pass, the user confirms, picks a printer, and the document from cartetImpression is
        /// sent.
        /// </summary>
        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            // Any exception not handled inside, including one raised by the print dialog or by
            // printing itself, ends the handler without a message.
            try
            {
                bool isValide = true;
                // With an empty list the loop does nothing, photoCarte keeps its earlier value,
                // and the reload after the loop alone decides validity.
                foreach (DataRowView item in _dataCarte)
                {
                    tbCodeBarre.Content = item["NumMatricule"].ToString();
                    lbNomEtudiant.Content = item["NomEmp"].ToString();
                    lbPrenomEtudiant.Content = item["PrenomEmp"].ToString();
                    try
                    {
                        lbDateEtudiant.Content = DateTime.Parse(item["DateNaissEmp"].ToString()).ToShortDateString()
                                                    + " à " + item["VilleEmp"];
                    }
                    catch (Exception)
                    {
                        // Clears the date so that the previous row's date is not left showing. The
                        // row is still accepted.
                        lbDateEtudiant.Content = "";
                        MessageBox.Show("La date de naissance n'est pas valide pour l'agent "
                                                    + item["NomEmp"] + " " + item["PrenomEmp"] + " [" + item["NumMatricule"] + "]"
                                                    , "GRH-Salaire+ : Cartes", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    }
                    
                    lbClasseEtudiant.Content = item["FonctionEmp"].ToString();

                    photoCarte = item["PhotoEmp"].ToString();
                  
                    try
                    {
                        imgLoaderPhoto.Source = new BitmapImage(new Uri(photoCarte, UriKind.RelativeOrAbsolute));
                    }
                    catch (Exception)
                    {
                        isValide = false;
                        break;
                    }

                    // These substring tests are case-sensitive. The first marker matches the
                    // bundled default photo's file name.
                    if (String.IsNullOrEmpty(photoCarte) || photoCarte.Contains("photoEmploye.png") || photoCarte.Contains("ToReplace"))
                    {
                        isValide = false;
                        break;
                    } 
                }

                try
                {
                    // Reloads photoCarte, which now holds the last row examined (the failing row
                    // after a break). The preview therefore ends on that row's photo, or on the
                    // default photo if it cannot be loaded, which also marks the run invalid.
                    imgLoaderPhoto.Source = new BitmapImage(new Uri(photoCarte, UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    imgLoaderPhoto.Source = new BitmapImage(new Uri("Resources/photoEmploye.png", UriKind.RelativeOrAbsolute));
                    isValide = false;
                }
                
                if (isValide)
                {
                    PrintDialog printDlg = new PrintDialog();
                    string question = "Voulez vous imprimer les cartes ?";
                    MessageBoxResult dialogueresuldat = MessageBox.Show(question,
                           "GRH-Salaire+ : Impression des cartes", MessageBoxButton.YesNo, MessageBoxImage.Question);

                    switch (dialogueresuldat)
                    {
                        case MessageBoxResult.Yes:
                            // The document is built only after the printer dialog is accepted, so
                            // cancelling it does not rewrite the preview again.
                            if (printDlg.ShowDialog() == true)
                            {
                                // One table row per list item is requested, which cartetImpression
                                // needs so that each item finds a row.
                                FlowDocument flowDoc = this.cartetImpression(_dataCarte.Count);
                                flowDoc.Name = "Carte";
                                IDocumentPaginatorSource paginatorSource = flowDoc;
                                // The job name is "Carte_" followed by year, month and day joined
                                // with dashes and no zero padding, so a single-digit month or day
                                // appears as a single digit.
                                printDlg.PrintDocument(paginatorSource.DocumentPaginator
                                    , "Carte_" + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day);
                            }
                            break;

                        case MessageBoxResult.No:
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("La photo n'est pas valide pour l'impression d'une carte!!!"
                                                , "GRH-Salaire+ : Carte", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the printable document: a FlowDocument holding one single-column table with
        /// _nbrCarte empty rows, then fills row k with the card for list item k. For each item, its
        /// data is first written into the preview controls, and new controls then copy the sizes,
        /// fonts, colours, margins and content of those preview controls. A WPF element can have
        /// only one parent, so the live preview controls cannot be placed in the document
        /// themselves. On an exception, a message is shown and the document is returned holding
        /// only the cards built so far.
        /// </summary>
        private FlowDocument cartetImpression(int _nbrCarte)
        {
            FlowDocument flowDoc = new FlowDocument();
            try
            {
                flowDoc.Name = "flowDoc";
                // ColumnWidth is in device-independent units of 1/96 inch, so 450 gives page
                // columns of about 4.7 inches.
                flowDoc.ColumnWidth = 450;

                Table table = new Table();
                table.Margin = new Thickness(5, 10, 10, 5);
                table.TextAlignment= TextAlignment.Center;
                flowDoc.Blocks.Add(table);

                // A single table column means the cards stack one per row down the page.
                int nbrCol = 1; 
                for (int c = 0; c < nbrCol; c++)
                {
                    table.Columns.Add(new TableColumn());
                }

                TableRowGroup rowGroup = new TableRowGroup();
                table.RowGroups.Add(rowGroup);

                // Rows are created up front from _nbrCarte, which must be at least the number of
                // list items. Otherwise Rows[countRow] below goes out of range and building stops
                // in the catch.
                for (int i = 0; i < _nbrCarte; i++)
                {
                    rowGroup.Rows.Add(new TableRow());
                }

                int countRow = 0;
                
                foreach (DataRowView item in _dataCarte)
                {
                    // Each item is written into the preview controls first so that the copies
                    // below pick up its values. After the loop, the preview shows the last item.
                    tbCodeBarre.Content = item["NumMatricule"].ToString();
                    lbNomEtudiant.Content = item["NomEmp"].ToString();
                    lbPrenomEtudiant.Content = item["PrenomEmp"].ToString();
                    try
                    {
                        lbDateEtudiant.Content = DateTime.Parse(item["DateNaissEmp"].ToString()).ToShortDateString()
                                                    + " à " + item["VilleEmp"];
                    }
                    catch (Exception)
                    {
                        // A bad date prints an empty date line. No message is shown here because
                        // btImprimer_Click has already reported it.
                        lbDateEtudiant.Content = "";
                    }
                    lbClasseEtudiant.Content = item["FonctionEmp"].ToString();

                    photoCarte = item["PhotoEmp"].ToString();
                    // There is no fallback here: a photo that fails to load jumps to the outer
                    // catch and ends building. The checks in btImprimer_Click are what keep such
                    // rows out.
                    imgLoaderPhoto.Source= new BitmapImage(new Uri(photoCarte, UriKind.RelativeOrAbsolute));
                    
                    TableCell wrapCell = new TableCell();
                    wrapCell.ColumnSpan = 1;

                    // Adding a Border to Paragraph.Inlines wraps it in an InlineUIContainer, which
                    // is how a control is hosted inside flow content. The 25-unit margin spaces
                    // the cards apart.
                    Paragraph container = new Paragraph();
                    container.Margin = new Thickness(25);

                    Border laCarteBord = new Border();
                    // The card frame takes its border, background, padding and corners from the
                    // preview's brLacarte.
                    laCarteBord.BorderThickness = brLacarte.BorderThickness;
                    laCarteBord.BorderBrush= brLacarte.BorderBrush;
                    laCarteBord.Background= brLacarte.Background;
                    laCarteBord.Padding = brLacarte.Padding;
                    laCarteBord.CornerRadius = brLacarte.CornerRadius;
                    container.Inlines.Add(laCarteBord);

                    WrapPanel laCartePan = new WrapPanel();
                    laCartePan.Margin = wpLaCarte.Margin;
                    laCartePan.Height = wpLaCarte.Height;
                    // The card body is 15 units narrower than the preview's card area, and the
                    // photo column below is likewise 15 narrower than wpPhoto.
                    laCartePan.Width = wpLaCarte.Width -15;
                    laCarteBord.Child = laCartePan;

                    // The left-hand stack holds the logo, the title and the data column, in the
                    // preview's order.
                    StackPanel imgDataPan = new StackPanel();
                    imgDataPan.Margin = spLaImgData.Margin;
                    laCartePan.Children.Add(imgDataPan);

                    Image imgLogo = new Image();
                    imgLogo.Height = imgLogoS.Height;
                    imgLogo.HorizontalAlignment = imgLogoS.HorizontalAlignment;
                    imgLogo.Source = imgLogoS.Source;
                    imgDataPan.Children.Add(imgLogo);

                    Label lbEntetelaCarte = new Label();
                    lbEntetelaCarte.Height = lbTitre.Height;
                    lbEntetelaCarte.HorizontalContentAlignment = lbTitre.HorizontalContentAlignment;
                    lbEntetelaCarte.FontSize = lbTitre.FontSize;
                    lbEntetelaCarte.FontFamily = lbTitre.FontFamily;
                    lbEntetelaCarte.BorderThickness = lbTitre.BorderThickness;
                    lbEntetelaCarte.Margin = lbTitre.Margin;
                    lbEntetelaCarte.BorderBrush = lbTitre.BorderBrush;
                    lbEntetelaCarte.Foreground = lbTitre.Foreground;
                    lbEntetelaCarte.FontWeight = lbTitre.FontWeight;
                    lbEntetelaCarte.Background = lbTitre.Background;
                    // The title content and colours are whatever the preview shows, including a
                    // colour scheme or image chosen through cbBackTitre.
                    lbEntetelaCarte.Content = lbTitre.Content;
                    imgDataPan.Children.Add(lbEntetelaCarte);

                    WrapPanel wpDataPrint = new WrapPanel();
                    // Takes the background set by btValider_Click or btHologramme_Click, so the
                    // faint picture appears on every card.
                    wpDataPrint.Background = wpData.Background;
                    wpDataPrint.Height = wpData.Height;
                    wpDataPrint.Width = wpData.Width;
                    imgDataPan.Children.Add(wpDataPrint);

                    // Caption and value labels are copied in pairs (name, first name, date,
                    // function) in the order the preview's data column uses. The value widths are
                    // those computed by LieParam or btValider_Click.
                    Label lbNomPrint = new Label();
                    lbNomPrint.Height = lbNom.Height;
                    lbNomPrint.Width = lbNom.Width;
                    lbNomPrint.HorizontalContentAlignment = lbNom.HorizontalContentAlignment;
                    lbNomPrint.FontSize = lbNom.FontSize;
                    lbNomPrint.FontFamily = lbNom.FontFamily;
                    lbNomPrint.BorderThickness = lbNom.BorderThickness;
                    lbNomPrint.Margin = lbNom.Margin;
                    lbNomPrint.Padding = lbNom.Padding;
                    lbNomPrint.BorderBrush = lbNom.BorderBrush;
                    lbNomPrint.Foreground = lbNom.Foreground;
                    lbNomPrint.FontWeight = lbNom.FontWeight;
                    lbNomPrint.Content = lbNom.Content;
                    wpDataPrint.Children.Add(lbNomPrint);

                    Label lbNomEtudiantPrint = new Label();
                    lbNomEtudiantPrint.Height = lbNomEtudiant.Height;
                    lbNomEtudiantPrint.Width = lbNomEtudiant.Width;
                    lbNomEtudiantPrint.HorizontalContentAlignment = lbNomEtudiant.HorizontalContentAlignment;
                    lbNomEtudiantPrint.FontSize = lbNomEtudiant.FontSize;
                    lbNomEtudiantPrint.FontFamily = lbNomEtudiant.FontFamily;
                    lbNomEtudiantPrint.BorderThickness = lbNomEtudiant.BorderThickness;
                    lbNomEtudiantPrint.Margin = lbNomEtudiant.Margin;
                    lbNomEtudiantPrint.Padding = lbNomEtudiant.Padding;
                    lbNomEtudiantPrint.BorderBrush = lbNomEtudiant.BorderBrush;
                    lbNomEtudiantPrint.Foreground = lbNomEtudiant.Foreground;
                    lbNomEtudiantPrint.FontWeight = lbNomEtudiant.FontWeight;
                    lbNomEtudiantPrint.Content = lbNomEtudiant.Content;
                    wpDataPrint.Children.Add(lbNomEtudiantPrint);

                    Label lbPrenomPrint = new Label();
                    lbPrenomPrint.Height = lbPrenom.Height;
                    lbPrenomPrint.Width = lbPrenom.Width;
                    lbPrenomPrint.HorizontalContentAlignment = lbPrenom.HorizontalContentAlignment;
                    lbPrenomPrint.FontSize = lbPrenom.FontSize;
                    lbPrenomPrint.FontFamily = lbPrenom.FontFamily;
                    lbPrenomPrint.BorderThickness = lbPrenom.BorderThickness;
                    lbPrenomPrint.Margin = lbPrenom.Margin;
                    lbPrenomPrint.Padding = lbPrenom.Padding;
                    lbPrenomPrint.BorderBrush = lbPrenom.BorderBrush;
                    lbPrenomPrint.Foreground = lbPrenom.Foreground;
                    lbPrenomPrint.FontWeight = lbPrenom.FontWeight;
                    lbPrenomPrint.Content = lbPrenom.Content;
                    wpDataPrint.Children.Add(lbPrenomPrint);

                    Label lbPrenomEtudiantPrint = new Label();
                    lbPrenomEtudiantPrint.Height = lbPrenomEtudiant.Height;
                    lbPrenomEtudiantPrint.Width = lbPrenomEtudiant.Width;
                    lbPrenomEtudiantPrint.HorizontalContentAlignment = lbPrenomEtudiant.HorizontalContentAlignment;
                    lbPrenomEtudiantPrint.FontSize = lbPrenomEtudiant.FontSize;
                    lbPrenomEtudiantPrint.FontFamily = lbPrenomEtudiant.FontFamily;
                    lbPrenomEtudiantPrint.BorderThickness = lbPrenomEtudiant.BorderThickness;
                    lbPrenomEtudiantPrint.Margin = lbPrenomEtudiant.Margin;
                    lbPrenomEtudiantPrint.Padding = lbPrenomEtudiant.Padding;
                    lbPrenomEtudiantPrint.BorderBrush = lbPrenomEtudiant.BorderBrush;
                    lbPrenomEtudiantPrint.Foreground = lbPrenomEtudiant.Foreground;
                    lbPrenomEtudiantPrint.FontWeight = lbPrenomEtudiant.FontWeight;
                    lbPrenomEtudiantPrint.Content = lbPrenomEtudiant.Content;
                    wpDataPrint.Children.Add(lbPrenomEtudiantPrint);

                    Label lbDatePrint = new Label();
                    lbDatePrint.Height = lbDate.Height;
                    lbDatePrint.Width = lbDate.Width;
                    lbDatePrint.HorizontalContentAlignment = lbDate.HorizontalContentAlignment;
                    lbDatePrint.FontSize = lbDate.FontSize;
                    lbDatePrint.FontFamily = lbDate.FontFamily;
                    lbDatePrint.BorderThickness = lbDate.BorderThickness;
                    lbDatePrint.Margin = lbDate.Margin;
                    lbDatePrint.Padding = lbDate.Padding;
                    lbDatePrint.BorderBrush = lbDate.BorderBrush;
                    lbDatePrint.Foreground = lbDate.Foreground;
                    lbDatePrint.FontWeight = lbDate.FontWeight;
                    lbDatePrint.Content = lbDate.Content;
                    wpDataPrint.Children.Add(lbDatePrint);

                    Label lbDateEtudiantPrint = new Label();
                    lbDateEtudiantPrint.Height = lbDateEtudiant.Height;
                    lbDateEtudiantPrint.Width = lbDateEtudiant.Width;
                    lbDateEtudiantPrint.HorizontalContentAlignment = lbDateEtudiant.HorizontalContentAlignment;
                    lbDateEtudiantPrint.FontSize = lbDateEtudiant.FontSize;
                    lbDateEtudiantPrint.FontFamily = lbDateEtudiant.FontFamily;
                    lbDateEtudiantPrint.BorderThickness = lbDateEtudiant.BorderThickness;
                    lbDateEtudiantPrint.Margin = lbDateEtudiant.Margin;
                    lbDateEtudiantPrint.Padding = lbDateEtudiant.Padding;
                    lbDateEtudiantPrint.BorderBrush = lbDateEtudiant.BorderBrush;
                    lbDateEtudiantPrint.Foreground = lbDateEtudiant.Foreground;
                    lbDateEtudiantPrint.FontWeight = lbDateEtudiant.FontWeight;
                    lbDateEtudiantPrint.Content = lbDateEtudiant.Content;
                    wpDataPrint.Children.Add(lbDateEtudiantPrint);

                    Label lbClassePrint = new Label();
                    lbClassePrint.Height = lbClasse.Height;
                    lbClassePrint.Width = lbClasse.Width;
                    lbClassePrint.HorizontalContentAlignment = lbClasse.HorizontalContentAlignment;
                    lbClassePrint.FontSize = lbClasse.FontSize;
                    lbClassePrint.FontFamily = lbClasse.FontFamily;
                    lbClassePrint.BorderThickness = lbClasse.BorderThickness;
                    lbClassePrint.Margin = lbClasse.Margin;
                    lbClassePrint.Padding = lbClasse.Padding;
                    lbClassePrint.BorderBrush = lbClasse.BorderBrush;
                    lbClassePrint.Foreground = lbClasse.Foreground;
                    lbClassePrint.FontWeight = lbClasse.FontWeight;
                    lbClassePrint.Content = lbClasse.Content;
                    wpDataPrint.Children.Add(lbClassePrint);

                    Label lbClasseEtudiantPrint = new Label();
                    lbClasseEtudiantPrint.Height = lbClasseEtudiant.Height;
                    lbClasseEtudiantPrint.Width = lbClasseEtudiant.Width;
                    lbClasseEtudiantPrint.HorizontalContentAlignment = lbClasseEtudiant.HorizontalContentAlignment;
                    lbClasseEtudiantPrint.FontSize = lbClasseEtudiant.FontSize;
                    lbClasseEtudiantPrint.FontFamily = lbClasseEtudiant.FontFamily;
                    lbClasseEtudiantPrint.BorderThickness = lbClasseEtudiant.BorderThickness;
                    lbClasseEtudiantPrint.Margin = lbClasseEtudiant.Margin;
                    lbClasseEtudiantPrint.Padding = lbClasseEtudiant.Padding;
                    lbClasseEtudiantPrint.BorderBrush = lbClasseEtudiant.BorderBrush;
                    lbClasseEtudiantPrint.Foreground = lbClasseEtudiant.Foreground;
                    lbClasseEtudiantPrint.FontWeight = lbClasseEtudiant.FontWeight;
                    lbClasseEtudiantPrint.Content = lbClasseEtudiant.Content;
                    wpDataPrint.Children.Add(lbClasseEtudiantPrint);

                    // The right-hand column holds the matricule label, the framed photo, the
                    // signature caption and the signature label.
                    WrapPanel imgCartePan = new WrapPanel();
                    imgCartePan.Width = wpPhoto.Width-15;
                    imgCartePan.Height = wpPhoto.Height;
                    laCartePan.Children.Add(imgCartePan);

                    Label tbbAr = new Label();
                    tbbAr.Height = tbCodeBarre.Height;
                    tbbAr.Width = tbCodeBarre.Width;
                    tbbAr.HorizontalContentAlignment = tbCodeBarre.HorizontalContentAlignment;
                    tbbAr.VerticalContentAlignment = tbCodeBarre.VerticalContentAlignment;
                    tbbAr.FontSize = tbCodeBarre.FontSize;
                    tbbAr.FontFamily = tbCodeBarre.FontFamily;
                    tbbAr.BorderThickness = tbCodeBarre.BorderThickness;
                    tbbAr.Margin = tbCodeBarre.Margin;
                    tbbAr.Padding = tbCodeBarre.Padding;
                    tbbAr.BorderBrush = tbCodeBarre.BorderBrush;
                    tbbAr.Foreground = tbCodeBarre.Foreground;
                    tbbAr.FontWeight = tbCodeBarre.FontWeight;
                    tbbAr.Content = tbCodeBarre.Content;
                    tbbAr.Background = tbCodeBarre.Background;
                    imgCartePan.Children.Add(tbbAr);

                    Border imgPhotoBord = new Border();
                    imgPhotoBord.BorderThickness = brPhoto.BorderThickness;
                    imgPhotoBord.BorderBrush = brPhoto.BorderBrush;
                    imgPhotoBord.Background = brPhoto.Background;
                    // Only MinHeight is copied to the photo frame, so its height otherwise follows
                    // the photo it holds.
                    imgPhotoBord.MinHeight = brPhoto.MinHeight;
                    imgCartePan.Children.Add(imgPhotoBord);

                    StackPanel imgPhotoEtuPan = new StackPanel();
                    imgPhotoEtuPan.Margin = spbrPhoto.Margin;
                    imgPhotoBord.Child = imgPhotoEtuPan;

                    Image imgEtu = new Image();
                    imgEtu.Width = imgLoaderPhoto.Width;
                    imgEtu.HorizontalAlignment = imgLoaderPhoto.HorizontalAlignment;
                    imgEtu.Stretch= imgLoaderPhoto.Stretch;
                    imgEtu.Margin = imgLoaderPhoto.Margin;
                    // Takes the Source that was just loaded from this item's PhotoEmp at the top
                    // of the loop.
                    imgEtu.Source = imgLoaderPhoto.Source;
                    imgPhotoEtuPan.Children.Add(imgEtu);

                    Label lbSignturePrint = new Label();
                    lbSignturePrint.Height = lbSignature.Height;
                    lbSignturePrint.HorizontalContentAlignment = lbSignature.HorizontalContentAlignment;
                    lbSignturePrint.FontSize = lbSignature.FontSize;
                    lbSignturePrint.FontFamily = lbSignature.FontFamily;
                    lbSignturePrint.BorderThickness = lbSignature.BorderThickness;
                    lbSignturePrint.Margin = lbSignature.Margin;
                    lbSignturePrint.Padding = lbSignature.Padding;
                    lbSignturePrint.BorderBrush = lbSignature.BorderBrush;
                    lbSignturePrint.Foreground = lbSignature.Foreground;
                    lbSignturePrint.FontWeight = lbSignature.FontWeight;
                    lbSignturePrint.Content = lbSignature.Content;
                    imgCartePan.Children.Add(lbSignturePrint);

                    Label LbLaSignaturePrint = new Label();
                    LbLaSignaturePrint.Height = lbLaSignature.Height;
                    LbLaSignaturePrint.Width = lbLaSignature.Width;
                    LbLaSignaturePrint.HorizontalContentAlignment = lbLaSignature.HorizontalContentAlignment;
                    LbLaSignaturePrint.FontSize = lbLaSignature.FontSize;
                    LbLaSignaturePrint.FontFamily = lbLaSignature.FontFamily;
                    LbLaSignaturePrint.BorderThickness = lbLaSignature.BorderThickness;
                    LbLaSignaturePrint.Margin = lbLaSignature.Margin;
                    LbLaSignaturePrint.Padding = lbLaSignature.Padding;
                    LbLaSignaturePrint.BorderBrush = lbLaSignature.BorderBrush;
                    LbLaSignaturePrint.Foreground = lbLaSignature.Foreground;
                    LbLaSignaturePrint.FontWeight = lbLaSignature.FontWeight;
                    LbLaSignaturePrint.Content = lbLaSignature.Content;
                    imgCartePan.Children.Add(LbLaSignaturePrint);


                    // A spacer and an info label follow the two columns, sized from the preview's
                    // lbVide and lbInfo (a quarter and half of the card width after layout).
                    Label lbVidePrint = new Label();
                    lbVidePrint.Width = lbVide.Width;
                    lbVidePrint.Height = lbVide.Height;
                    lbVidePrint.Margin = lbVide.Margin;
                    lbVidePrint.Background = lbVide.Background;
                    laCartePan.Children.Add(lbVidePrint);

                    Label lbInfoPrint = new Label();
                    lbInfoPrint.Width = lbInfo.Width;
                    lbInfoPrint.Height = lbInfo.Height;
                    lbInfoPrint.Margin = lbInfo.Margin;
                    lbInfoPrint.BorderBrush = lbInfo.BorderBrush;
                    lbInfoPrint.BorderThickness = lbInfo.BorderThickness;
                    lbInfoPrint.Foreground = lbInfo.Foreground;
                    lbInfoPrint.FontFamily = lbInfo.FontFamily;
                    lbInfoPrint.FontSize = lbInfo.FontSize;
                    lbInfoPrint.HorizontalContentAlignment = lbInfo.HorizontalContentAlignment;
                    lbInfoPrint.Content = lbInfo.Content;
                    laCartePan.Children.Add(lbInfoPrint);

                    // The stamp is appended last to the card body, and only when ckbInscrit is
                    // checked. IsChecked.Value throws if the box is indeterminate, and the outer
                    // catch reports that.
                    if (ckbInscrit.IsChecked.Value)
                    {
                        Image imgCachetPrint = new Image();
                        imgCachetPrint.Height = imgCachet.Height;
                        imgCachetPrint.Margin = imgCachet.Margin;
                        imgCachetPrint.HorizontalAlignment = imgCachet.HorizontalAlignment;
                        imgCachetPrint.Source = imgCachet.Source;
                        imgCachetPrint.Opacity = imgCachet.Opacity;
                        laCartePan.Children.Add(imgCachetPrint);
                    }

                    wrapCell.Blocks.Add(container); 
                    // countRow advances once per item, so item k lands in row k.
                    rowGroup.Rows[countRow].Cells.Add(wrapCell);

                    countRow++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return flowDoc;
        }

        /// <summary>
        /// Fills the title colour list on first focus only. The Items.Count check stops later focus
        /// events from adding duplicates. Item position equals array index: 0–6 are coloured text
        /// on white, 7–13 white text on those colours, 14–18 coloured text on gray, 19–23 gray text
        /// on coloured backgrounds, and 24–34 text colours meant for a picture background.
        /// cbBackTitre_SelectionChanged relies on this order through its threshold of 24.
        /// </summary>
        private void cbBackTitre_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbBackTitre.Items.Count <= 0)
                {
                    cbBackTitre.Items.Add("Blanc gris");
                    backColor[0] = Brushes.White; forgColor[0] = Brushes.Gray;

                    cbBackTitre.Items.Add("Blanc noir");
                    backColor[1] = Brushes.White; forgColor[1] = Brushes.Black;

                    cbBackTitre.Items.Add("Blanc bleu");
                    backColor[2] = Brushes.White; forgColor[2] = Brushes.Blue;

                    cbBackTitre.Items.Add("Blanc rouge");
                    backColor[3] = Brushes.White; forgColor[3] = Brushes.Red;

                    cbBackTitre.Items.Add("Blanc vert");
                    backColor[4] = Brushes.White; forgColor[4] = Brushes.Green;

                    cbBackTitre.Items.Add("Blanc Orange");
                    backColor[5] = Brushes.White; forgColor[5] = Brushes.Orange;

                    cbBackTitre.Items.Add("Blanc Skyblue");
                    backColor[6] = Brushes.White; forgColor[6] = Brushes.SkyBlue;

                    cbBackTitre.Items.Add("Blanc gris bis");
                    // From here through index 13 the roles are swapped: the named colour becomes
                    // the background and the text is white.
                    forgColor[7] = Brushes.White; backColor[7] = Brushes.Gray;

                    cbBackTitre.Items.Add("Blanc noir bis");
                    forgColor[8] = Brushes.White; backColor[8] = Brushes.Black;

                    cbBackTitre.Items.Add("Blanc bleu bis");
                    forgColor[9] = Brushes.White; backColor[9] = Brushes.Blue;

                    cbBackTitre.Items.Add("Blanc rouge bis");
                    forgColor[10] = Brushes.White; backColor[10] = Brushes.Red;

                    cbBackTitre.Items.Add("Blanc vert bis");
                    forgColor[11] = Brushes.White; backColor[11] = Brushes.Green;

                    cbBackTitre.Items.Add("Blanc Orange bis");
                    forgColor[12] = Brushes.White; backColor[12] = Brushes.Orange;

                    cbBackTitre.Items.Add("Blanc Skyblue bis");
                    forgColor[13] = Brushes.White; backColor[13] = Brushes.SkyBlue;

                    cbBackTitre.Items.Add("Gris noir");
                    backColor[14] = Brushes.Gray; forgColor[14] = Brushes.Black;

                    cbBackTitre.Items.Add("Gris bleu");
                    backColor[15] = Brushes.Gray; forgColor[15] = Brushes.Blue;

                    cbBackTitre.Items.Add("Gris rouge");
                    backColor[16] = Brushes.Gray; forgColor[16] = Brushes.Red;

                    cbBackTitre.Items.Add("Gris vert");
                    backColor[17] = Brushes.Gray; forgColor[17] = Brushes.Green;

                    cbBackTitre.Items.Add("Gris Orange");
                    backColor[18] = Brushes.Gray; forgColor[18] = Brushes.Orange;

                    // Indices 19 to 23 swap the gray scheme the same way: gray text on the named
                    // colour.
                    cbBackTitre.Items.Add("Gris noir bis");
                    forgColor[19] = Brushes.Gray; backColor[19] = Brushes.Black;

                    cbBackTitre.Items.Add("Gris bleu bis");
                    forgColor[20] = Brushes.Gray; backColor[20] = Brushes.Blue;

                    cbBackTitre.Items.Add("Gris rouge bis");
                    forgColor[21] = Brushes.Gray; backColor[21] = Brushes.Red;

                    cbBackTitre.Items.Add("Gris vert bis");
                    forgColor[22] = Brushes.Gray; backColor[22] = Brushes.Green;

                    cbBackTitre.Items.Add("Gris orange bis");
                    forgColor[23] = Brushes.Gray; backColor[23] = Brushes.Orange;

                    // Entries from 24 onward set only a text colour. backColor stays null for
                    // them, and the background comes from an image chosen when the entry is
                    // selected.
                    cbBackTitre.Items.Add("Image noir");
                    forgColor[24] = Brushes.Black;

                    cbBackTitre.Items.Add("Image gris");
                    forgColor[25] = Brushes.Gray;

                    cbBackTitre.Items.Add("Image blanc");
                    forgColor[26] = Brushes.White;

                    cbBackTitre.Items.Add("Image bleu");
                    forgColor[27] = Brushes.Blue;

                    cbBackTitre.Items.Add("Image Rouge");
                    forgColor[28] = Brushes.Red;

                    cbBackTitre.Items.Add("Image Vert");
                    forgColor[29] = Brushes.Green;

                    cbBackTitre.Items.Add("Image Orange");
                    forgColor[30] = Brushes.Orange;

                    cbBackTitre.Items.Add("Image Skyblue");
                    forgColor[31] = Brushes.SkyBlue;

                    cbBackTitre.Items.Add("Image Jaune");
                    forgColor[32] = Brushes.Yellow;

                    cbBackTitre.Items.Add("Image Rose");
                    forgColor[33] = Brushes.Pink;

                    cbBackTitre.Items.Add("Image violet");
                    forgColor[34] = Brushes.Violet;
                }
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Titre", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Applies the chosen entry to the title label. Example: index 3 gives red text on white.
        /// Index 30 sets orange text and opens a file picker whose image, copied into
        /// _dossierFichier, becomes the title background.
        /// </summary>
        private void cbBackTitre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int indx = cbBackTitre.SelectedIndex;
                // Indices below 24 carry both colours. The remaining entries supply only a text
                // colour and take their background from an image.
                if (indx < 24)
                {
                    lbTitre.Foreground = forgColor[indx];
                    lbTitre.Background = backColor[indx];
                }
                else
                {
                    lbTitre.Foreground = forgColor[indx];
                    
                    Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                    fileDialog.Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp";
                    if (fileDialog.ShowDialog() == true)
                    {
                        string file_ = "";
                        if (!Directory.Exists(_dossierFichier))
                        {
                            DirectoryInfo dir_ = Directory.CreateDirectory(_dossierFichier);
                        }
                        file_ = Path.Combine(_dossierFichier, fileDialog.SafeFileName);
                        string fichImport_ = fileDialog.FileName;
                        File.Copy(fileDialog.FileName, file_, true);

                        imgBackBis.Source = new BitmapImage(new Uri(file_, UriKind.RelativeOrAbsolute));
                    }

                        // Runs even when the picker was cancelled, so the title background becomes
                        // whatever imgBackBis currently shows, which may be nothing.
                        ImageBrush backIm_ = new ImageBrush();
                        backIm_.ImageSource = imgBackBis.Source;
                        lbTitre.Background = backIm_;
                    }
            }
            catch (Exception ex)
            {
                // Errors whose message contains "est en cours" are dropped without a message, and
                // all others are shown.
                if (!ex.Message.Contains("est en cours"))
                {
                    MessageBox.Show(ex.Message, "GRH-Salaire+ : Titre", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
