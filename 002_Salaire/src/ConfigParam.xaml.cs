/*
 * Code-behind for a WPF settings window. It has three image pickers: one stores a logo as base64
 * text, and two store only a file path. It has many paired checkbox handlers that switch dependent
 * checkboxes and name boxes on or off, and record navigation over the default collection view of
 * the "t_ParamViewSource" resource. None of the handlers calls another; they share state only
 * through the named controls, the myNav field and the two boolean flags. The navigation handlers
 * fetch the view again on every click, so none of them depends on another having run first.
 * Checked handlers only enable controls, while their Unchecked partners disable them; in the
 * new-item region the Unchecked partners also blank the name and clear the flags.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour ConfigParam.xaml
    /// </summary>
    public partial class ConfigParam : Window
    {
        #region Declaration des variables

        private byte[] originalBytes;
        private byte[] encodedBytes;
        MD5 md5;
        /// <summary>
        /// Holds the default view of the "t_ParamViewSource" resource. butPlus_Click,
        /// btPrecedent_OnClick and btSuivant_OnClick each assign it before use, so its value after
        /// a click is whatever view that lookup returned.
        /// </summary>
        ICollectionView myNav;

        /////Gérer les controles Pour les primes, les indem, les retenues, les cotisations, les impots et les comptes 
        //Etape 01
        bool navig = false;
        //Etape 02
        bool _newOn = false;
        //Etape L1
        ListeDeroulante _newLD;
        #endregion

        
        #region Acces aux tables
        /// <summary>
        /// Exposes dgListeTypeRembours to other code. The setter only reassigns the field and does
        /// not put a different grid into the window's layout.
        /// </summary>
        public System.Windows.Controls.DataGrid AccS { get { return dgListeTypeRembours; } set { dgListeTypeRembours = value; } }
        /// <summary>
        /// Same access pattern as AccS, for dgListePrestataires.
        /// </summary>
        public System.Windows.Controls.DataGrid AccP { get { return dgListePrestataires; } set { dgListePrestataires = value; } }
        #endregion


        /// <summary>
        /// Picks a folder, not a file, for the logo path. The selected path is written only when
        /// the dialog is confirmed.
        /// </summary>
        private void Logo_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialoggw = new System.Windows.Forms.FolderBrowserDialog();
            if (dialoggw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                this.tbCheminLogo.Text = dialoggw.SelectedPath;
        }

        /// <summary>
        /// Loads an image, shows it in imgLoaderLogo and keeps its full bytes as base64 in
        /// tbLogoPays, so the logo content travels as text rather than as a path to a file.
        /// </summary>
        private void ButSelectPath_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialoggw = new System.Windows.Forms.OpenFileDialog();
            dialoggw.Filter = "Image Files (*.jpg)|*.jpg | Image Files(*.bmp) | *.bmp | Image Files(*.gif)|*.gif";
            // FilterIndex is 1-based, so 1 selects the first filter entry, the jpg one.
            dialoggw.FilterIndex = 1;
            dialoggw.RestoreDirectory = true;


            if (dialoggw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Image.FromFile keeps the file locked while the image is alive. Copying the image
                // into memory lets it be disposed a few lines later while the preview stays
                // usable.
                System.Drawing.Image img = System.Drawing.Image.FromFile(dialoggw.FileName);
                var memStream = new MemoryStream();
                // Saving with RawFormat keeps the file's own encoding, so the base64 text holds
                // the original jpg, bmp or gif bytes rather than a converted format.
                img.Save(memStream, img.RawFormat);
                // Save leaves the stream positioned at its end. Rewinding to 0 is needed so
                // BitmapImage reads from the first byte; otherwise it would find no data to
                // decode.
                memStream.Position = 0;

                var bmpImage = new BitmapImage();
                bmpImage.BeginInit();
                // With the Default cache option the image may read the stream later, so memStream
                // is left open here rather than disposed.
                bmpImage.CacheOption = BitmapCacheOption.Default;
                bmpImage.StreamSource = memStream;
                bmpImage.EndInit();

                img.Dispose();

                this.imgLoaderLogo.Source = bmpImage;
                // ToArray returns every byte written, whatever the current Position, so the base64
                // covers the whole image even after BitmapImage has read from the stream; a 3-byte
                // buffer, for example, gives 4 base64 characters.
                this.tbLogoPays.Text = Convert.ToBase64String(memStream.ToArray());
            }

        }
        /// <summary>
        /// Unlike ButSelectPath_Click, keeps only the file path (in tblogoDGI), not the image
        /// bytes, so the stored value is valid only while that file stays in place.
        /// </summary>
        private void ButSelectSign_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialoggw = new System.Windows.Forms.OpenFileDialog();
            // Even with Multiselect on, FileName returns only the first selected file, so any
            // extra selections are ignored.
            dialoggw.Multiselect = true;
            dialoggw.Filter = "Image Files (*.jpg)|*.jpg | Image Files(*.bmp) | *.bmp | Image Files(*.gif)|*.gif";
            dialoggw.FilterIndex = 1;
            dialoggw.RestoreDirectory = true;

            if (dialoggw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                imgLoaderSign.Source = (new System.Windows.Media.Imaging.BitmapImage(new Uri(dialoggw.FileName)));
                this.tblogoDGI.Text = dialoggw.FileName;
            }
            
        }

        /// <summary>
        /// Stores the chosen path in tbLogoCNSS, but the preview goes to imgLoaderSign, the same
        /// image control ButSelectSign_Click uses, so whichever of the two picks was made last is
        /// the one shown.
        /// </summary>
        private void ButSelectCNSS_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialoggw = new System.Windows.Forms.OpenFileDialog();
            dialoggw.Filter = "Image Files (*.jpg)|*.jpg | Image Files(*.bmp) | *.bmp | Image Files(*.gif)|*.gif";
            dialoggw.FilterIndex = 1;
            dialoggw.RestoreDirectory = true;

            if (dialoggw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                imgLoaderSign.Source = (new System.Windows.Media.Imaging.BitmapImage(new Uri(dialoggw.FileName)));
                this.tbLogoCNSS.Text = dialoggw.FileName;
            }
        }

        ////Fonction Pour Toute les primes
        #region Primes + Indemms + Avantage + Retenues + Avance

        private void ckbisIndemL_Checked(object sender, RoutedEventArgs e)
        {
            // Checking L unlocks its Ctz and Imp checkboxes so they can be set; they stay disabled
            // until then.
            this.ckbisCtzIdemL.IsEnabled = true;
            this.ckbisImpIdemL.IsEnabled = true;
            
        }

        private void ckbisCtzIdemL_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disables both dependents but keeps their IsChecked values, so checking L again
            // brings them back with the states they had before.
            this.ckbisCtzIdemL.IsEnabled = false;
            this.ckbisImpIdemL.IsEnabled = false;
        }

        

        private void ckbisIndemT_Checked(object sender, RoutedEventArgs e)
        {
            // Same enable pattern as for L, applied to the T pair; the R, I, E, A and U handlers
            // below follow it too.
            this.ckbisCtzIdemT.IsEnabled = true;
            this.ckbisImpIdemT.IsEnabled = true;
            
        }

        private void ckbisCtzIdemT_Unchecked(object sender, RoutedEventArgs e)
        {
            // As with L, only IsEnabled changes here; the checked states of the T pair survive.
            this.ckbisCtzIdemT.IsEnabled = false;
            this.ckbisImpIdemT.IsEnabled = false;
        }

        

        private void ckbisIndemR_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemR.IsEnabled = true;
            this.ckbisImpIdemR.IsEnabled = true;
        }

        private void ckbisCtzIdemR_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemR.IsEnabled = false;
            this.ckbisImpIdemR.IsEnabled = false;
        }

        

        private void ckbisIndemI_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemI.IsEnabled = true;
            this.ckbisImpIdemI.IsEnabled = true;
            
        }

        private void ckbisCtzIdemI_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemI.IsEnabled = false;
            this.ckbisImpIdemI.IsEnabled = false;
        }

        

        private void ckbisIndemE_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemE.IsEnabled = true;
            this.ckbisImpIdemE.IsEnabled = true;
           
        }

        private void ckbisCtzIdemE_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemE.IsEnabled = false;
            this.ckbisImpIdemE.IsEnabled = false;
        }

        

        private void ckbisIndemA_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemA.IsEnabled = true;
            this.ckbisImpIdemA.IsEnabled = true;
            
        }

        private void ckbisCtzIdemA_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemA.IsEnabled = false;
            this.ckbisImpIdemA.IsEnabled = false;

        }

        

        private void ckbisIndemU_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemU.IsEnabled = true;
            this.ckbisImpIdemU.IsEnabled = true;

        }

        private void ckbisCtzIdemU_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzIdemU.IsEnabled = false;
            this.ckbisImpIdemU.IsEnabled = false;
        }

        

        /// <summary>
        /// Same enable and disable pairing, applied to the HeureSup Ctz and Imp checkboxes.
        /// </summary>
        private void ckbisHeureSup_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzHeureSup.IsEnabled = true;
            this.ckbisImpHeureSup.IsEnabled = true;

        }

        private void ckbisCtzHeureSup_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzHeureSup.IsEnabled = false;
            this.ckbisImpHeureSup.IsEnabled = false;

        }

        /// <summary>
        /// The Avan1, Avan2 and Avan3 handlers repeat the pattern for their own Ctz and Imp pairs.
        /// </summary>
        private void ckbisAvan1_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzAvan1.IsEnabled = true;
            this.ckbisImpAvan1.IsEnabled = true;

        }

        private void ckbisCtzAvan1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disabling without unchecking leaves Avan1's Ctz and Imp values in place; the
            // clearing version is ckbisCtzAvantage4_Unchecked further down.
            this.ckbisCtzAvan1.IsEnabled = false;
            this.ckbisImpAvan1.IsEnabled = false;

        }

        private void ckbisAvan2_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzAvan2.IsEnabled = true;
            this.ckbisImpAvan2.IsEnabled = true;

        }

        private void ckbisCtzAvan2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzAvan2.IsEnabled = false;
            this.ckbisImpAvan2.IsEnabled = false;

        }


        private void ckbisAvan3_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzAvan3.IsEnabled = true;
            this.ckbisImpAvan3.IsEnabled = true;

        }

        private void ckbisCtzAvan3_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisCtzAvan3.IsEnabled = false;
            this.ckbisImpAvan3.IsEnabled = false;

        }

        /// <summary>
        /// Each Cotiz checkbox drives a single dependent, its IndiceCtz checkbox, rather than a Ctz
        /// and Imp pair.
        /// </summary>
        private void ckbisCotiz1_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz1.IsEnabled = true;

        }

        private void ckbisCotiz1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only the enabled state changes; ckbisIndiceCtz1 keeps its checked value while
            // disabled.
            this.ckbisIndiceCtz1.IsEnabled = false;

        }

        private void ckbisCotiz2_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz2.IsEnabled = true;

        }

        private void ckbisCotiz2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz2.IsEnabled = false;

        }

        private void ckbisCotiz3_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz3.IsEnabled = true;

        }

        private void ckbisCotiz3_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz3.IsEnabled = false;

        }

        private void ckbisCotiz4_Checked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz4.IsEnabled = true;

        }

        private void ckbisCotiz4_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ckbisIndiceCtz4.IsEnabled = false;

        }
        #endregion

       
        //Control des saisie de Forfait
        private void butPlus_Click(object sender, RoutedEventArgs e)
        {
            // Puts the form into new-entry mode: the save button gets its label, the panel is
            // shown and the sort combo returns to its first entry.
            this.btValiderCompte.Content = "Enregistrer";
            this.wpFrais.Visibility = Visibility.Visible;
            this.cbDataSort.SelectedIndex = 0;
            // The null check guards the case where no view comes back for the resource; the
            // movement and the clearing of fields depend on a view.
            this.myNav = CollectionViewSource.GetDefaultView((this.Resources["t_ParamViewSource"]));
            if (myNav != null)
            {
                // Moving to the last record and then one step further places the view after the
                // last item, so no record is current. With 5 items the position goes to 4 and then
                // to 5, and the current item is null.
                myNav.MoveCurrentToLast();
                myNav.MoveCurrentToNext();
            }
            // The fields are blanked after the move so that input starts empty instead of showing
            // the previous record.
            this.tbCodeAnnee.Text = "";
            this.tbBudgetAnnee.Text = "";
            this.tbProvisionIndAnneeP.Text = "";
            this.tbProvisionIndAnneeM.Text = "";
            this.ckbisBenefReel.IsChecked = false;
        }
        
        private void btPrecedent_OnClick(object sender, RoutedEventArgs e)
        {
            if (navig == false)
            {
                navig = true;
            }
            else
            {
                // Flips the shared navig flag; the next button does the same, so both count toward
                // its parity.
                navig = false;

            }
            // The view is fetched again here instead of trusting myNav, so this works even if no
            // earlier handler has run.
            this.myNav = CollectionViewSource.GetDefaultView((this.Resources["t_ParamViewSource"]));
            if (myNav != null)
                myNav.MoveCurrentToPrevious();
            this.wpFrais.Visibility = Visibility.Visible;
        }

        private void btSuivant_OnClick(object sender, RoutedEventArgs e)
        {
            if (navig == false)
            {
                navig = true;
            }
            else
            {
                navig = false;

            }
            this.myNav = CollectionViewSource.GetDefaultView((this.Resources["t_ParamViewSource"]));
            if (myNav != null)
                myNav.MoveCurrentToNext();
            // The panel is shown whether or not a move happened, matching the previous button.
            this.wpFrais.Visibility = Visibility.Visible;
        }

        #region NOUVELLE EMPLACEMENT

        private void btNEtat_Click(object sender, RoutedEventArgs e)
        {
            // Unlike btNewOn_OnClick, this always sets the flag and never clears the list
            // selection.
            _newOn = true;
        }

        private void btNewOn_OnClick(object sender, RoutedEventArgs e)
        {
            if (_newOn == false)
            {
                _newOn = true;


            }
            else
            {
                _newOn = false;
                // Leaving new mode removes the type list's selection so no item stays picked from
                // the previous mode.
                this.cbTypeList.SelectedItem = null;

            }

        }

        #endregion
        #region NOUVELLE RUBRIQUE
        private void ckbisPrimeAnc1_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the prime enables only its name box; nothing in this region enables
            // ckbisCtzPrime or ckbisImpPrime.
            this.tbNomPrime.IsEnabled = true;

        }

        private void ckbisPrimeAnc1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking fully resets the entry: the name box and both dependents are disabled,
            // the name is blanked and both flags are cleared, so checking it again starts from a
            // blank entry.
            this.tbNomPrime.IsEnabled = false;
            this.ckbisCtzPrime.IsEnabled = false;
            this.ckbisImpPrime.IsEnabled = false;
            this.tbNomPrime.Text = null;
            this.ckbisImpPrime.IsChecked = false;
            this.ckbisCtzPrime.IsChecked = false;
        }

        

        private void ckbisIndemL_Checked1(object sender, RoutedEventArgs e)
        {
            // Enables only the name box for L; its Ctz and Imp checkboxes are enabled by
            // ckbisIndemL_Checked, not by this handler.
            this.tbNomIndemL.IsEnabled = true;

        }

        private void ckbisCtzIdemL_Unchecked1(object sender, RoutedEventArgs e)
        {
            // The full reset mirrors the prime handler: the order disables first, then clears the
            // text and flags, and all of it acts on L's controls.
            this.tbNomIndemL.IsEnabled = false;
            this.ckbisCtzIdemL.IsEnabled = false;
            this.ckbisImpIdemL.IsEnabled = false;
            this.tbNomIndemL.Text = null;
            this.ckbisImpIdemL.IsChecked = false;
            this.ckbisCtzIdemL.IsChecked = false;
        }

        

        private void ckbisIndemT_Checked1(object sender, RoutedEventArgs e)
        {
            // Same name-only enabling for T; the R, I, E, A, U, 3 and 4 handlers below follow the
            // same split.
            this.tbNomIndemT.IsEnabled = true;


        }

        private void ckbisCtzIdemT_Unchecked1(object sender, RoutedEventArgs e)
        {
            // Resets T's name box and its Ctz and Imp checkboxes, clearing both their enabled and
            // checked states.
            this.tbNomIndemT.IsEnabled = false;
            this.ckbisCtzIdemT.IsEnabled = false;
            this.ckbisImpIdemT.IsEnabled = false;
            this.tbNomIndemT.Text = null;
            this.ckbisImpIdemT.IsChecked = false;
            this.ckbisCtzIdemT.IsChecked = false;
        }

        

        private void ckbisIndemR_Checked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemR.IsEnabled = true;
        }

        private void ckbisCtzIdemR_Unchecked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemR.IsEnabled = false;
            this.ckbisCtzIdemR.IsEnabled = false;
            this.ckbisImpIdemR.IsEnabled = false;
            this.tbNomIndemR.Text = null;
            this.ckbisImpIdemR.IsChecked = false;
            this.ckbisCtzIdemR.IsChecked = false;
        }

        

        private void ckbisIndemI_Checked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemI.IsEnabled = true;
        }

        private void ckbisCtzIdemI_Unchecked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemI.IsEnabled = false;
            this.ckbisCtzIdemI.IsEnabled = false;
            this.ckbisImpIdemI.IsEnabled = false;
            this.tbNomIndemI.Text = null;
            this.ckbisImpIdemI.IsChecked = false;
            this.ckbisCtzIdemI.IsChecked = false;
        }

        

        private void ckbisIndemE_Checked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemE.IsEnabled = true;
        }

        private void ckbisCtzIdemE_Unchecked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemE.IsEnabled = false;
            this.ckbisCtzIdemE.IsEnabled = false;
            this.ckbisImpIdemE.IsEnabled = false;
            this.tbNomIndemE.Text = null;
            this.ckbisImpIdemE.IsChecked = false;
            this.ckbisCtzIdemE.IsChecked = false;
        }

        

        private void ckbisIndemA_Checked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemA.IsEnabled = true;
        }

        private void ckbisCtzIdemA_Unchecked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemA.IsEnabled = false;
            this.ckbisCtzIdemA.IsEnabled = false;
            this.ckbisImpIdemA.IsEnabled = false;
            this.tbNomIndemA.Text = null;
            this.ckbisImpIdemA.IsChecked = false;
            this.ckbisCtzIdemA.IsChecked = false;
        }

        

        private void ckbisIndemU_Checked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemU.IsEnabled = true;
        }

        private void ckbisCtzIdemU_Unchecked1(object sender, RoutedEventArgs e)
        {
            this.tbNomIndemU.IsEnabled = false;
            this.ckbisCtzIdemU.IsEnabled = false;
            this.ckbisImpIdemU.IsEnabled = false;
            this.tbNomIndemU.Text = null;
            this.ckbisImpIdemU.IsChecked = false;
            this.ckbisCtzIdemU.IsChecked = false;
        }


        //*************************** Autre indemnité******* 3
        private void ckbisIndem3_Checked1(object sender, RoutedEventArgs e)
        {
            // Numbered indemnity 3 follows the same name-only enabling pattern as the lettered
            // ones.
            this.tbNomIndem3.IsEnabled = true;
        }

        private void ckbisCtzIdem3_Unchecked1(object sender, RoutedEventArgs e)
        {
            // Resets name and both flags for indemnity 3.
            this.tbNomIndem3.IsEnabled = false;
            this.ckbisCtzIdem3.IsEnabled = false;
            this.ckbisImpIdem3.IsEnabled = false;
            this.tbNomIndem3.Text = null;
            this.ckbisImpIdem3.IsChecked = false;
            this.ckbisCtzIdem3.IsChecked = false;
        }

        //*************************** Autre indemnité******** 4
        private void ckbisIndem4_Checked1(object sender, RoutedEventArgs e)
        {
            // Same as indemnity 3, for the indemnity 4 controls.
            this.tbNomIndem4.IsEnabled = true;
            
        }

        private void ckbisCtzIdem4_Unchecked1(object sender, RoutedEventArgs e)
        {
            // Resets name and both flags for indemnity 4.
            this.tbNomIndem4.IsEnabled = false;
            this.ckbisCtzIdem4.IsEnabled = false;
            this.ckbisImpIdem4.IsEnabled = false;
            this.tbNomIndem4.Text = null;
            this.ckbisImpIdem4.IsChecked = false;
            this.ckbisCtzIdem4.IsChecked = false;
        }

        

        private void ckbisAvantage4_Checked(object sender, RoutedEventArgs e)
        {
            // The numbering is shifted: Avantage4 drives the Avan1 controls and Avantage5 drives
            // Avan2, so 4 maps to 1 and 5 maps to 2.
            this.tbNomAutreAvan1.IsEnabled = true;
        }

        private void ckbisCtzAvantage4_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears the Avan1 name and flags, undoing whatever ckbisAvan1_Checked enabled.
            this.tbNomAutreAvan1.IsEnabled = false;
            this.ckbisCtzAvan1.IsEnabled = false;
            this.ckbisImpAvan1.IsEnabled = false;
            this.tbNomAutreAvan1.Text = null;
            this.ckbisImpAvan1.IsChecked = false;
            this.ckbisCtzAvan1.IsChecked = false;
        }

        

        private void ckbisAvantage5_Checked(object sender, RoutedEventArgs e)
        {
            // Avantage5 maps to the Avan2 name box, following the same offset.
            this.tbNomAutreAvan2.IsEnabled = true;
        }

        private void ckbisCtzAvantage5_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears the Avan2 name and both flags.
            this.tbNomAutreAvan2.IsEnabled = false;
            this.ckbisCtzAvan2.IsEnabled = false;
            this.ckbisImpAvan2.IsEnabled = false;
            this.tbNomAutreAvan2.Text = null;
            this.ckbisImpAvan2.IsChecked = false;
            this.ckbisCtzAvan2.IsChecked = false;
        }


        private void ckbisIndem6_Checked1(object sender, RoutedEventArgs e)
        {
            // Unlike the other new-item handlers, this one enables the Avan3 name box and both of
            // its dependents at once, so no separate handler is needed to unlock the Ctz and Imp
            // checkboxes.
            this.ckbisCtzAvan3.IsEnabled = true;
            this.ckbisImpAvan3.IsEnabled = true;
            this.tbNomAutreAvan3.IsEnabled = true;
            
        }

        private void ckbisCtzIdem6_Unchecked1(object sender, RoutedEventArgs e)
        {
            // Clears the Avan3 name box and both of its flags.
            this.tbNomAutreAvan3.IsEnabled = false;
            this.ckbisCtzAvan3.IsEnabled = false;
            this.ckbisImpAvan3.IsEnabled = false;
            this.tbNomAutreAvan3.Text = null;
            this.ckbisImpAvan3.IsChecked = false;
            this.ckbisCtzAvan3.IsChecked = false;
        }




        private void ckbisAvantage3_Checked(object sender, RoutedEventArgs e)
        {
            // Drives only the tbAffAutreAvan3 text box; no Ctz or Imp checkboxes depend on it.
            this.tbAffAutreAvan3.IsEnabled = true;

        }

        private void ckbisCtzAvantage3_Unchecked(object sender, RoutedEventArgs e)
        {
            this.tbAffAutreAvan3.IsEnabled = false;
            // Unchecking also blanks the text, so a re-check starts empty.
            this.tbAffAutreAvan3.Text = null;
        }




        #endregion
    }
    
  }
