/*
 * Lists backup files from a folder in a list box and restores the chosen one over the data file in
 * the folder's parent. The constructor that takes a folder fills the list through Back_to_now, one
 * row per file whose name starts with "S+", showing its name, a date and an hour read from the
 * name. Confirming copies the chosen file to a temporary "bdfbz" in the backup folder, then moves
 * it over "bdfbz" in the parent.
 */
namespace Restauration {
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window {
        /// <summary>
        /// Backup folder; it stays empty when the parameterless constructor is used, so no list is
        /// built.
        /// </summary>
        private string _theRep = "";
        /// <summary>
        /// Scratch row reused while loading and again to read the selection on confirm.
        /// </summary>
        private WrapPanel _backInfo;
        private Label _titre;
        private string leBackup = "";
        /// <summary>
        /// Initializes a new instance of the <see cref="Window1"/> class.
        /// </summary>
        public Window1(string _rep) {         
            this.InitializeComponent(); 
            this._theRep = _rep; 
            Back_to_now();          
        }

        public Window1() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Files are walked from the last index returned to the first. Any exception, such as a
        /// name too short to cut, shows a message and stops the loop, keeping the rows already
        /// added.
        /// </summary>
        private void Back_to_now() {
            try {
                string[] nbFichier = Directory.GetFiles(_theRep);
                FileInfo _file;
                Label _date, _heure;
                string _date_foo = "";
                for(int i = nbFichier.Length - 1; i >= 0; i--) {
                _file = new FileInfo(nbFichier[i]);
                this.leBackup = _file.Name;   
                if (leBackup.StartsWith("S+")) {
                    this._backInfo = new WrapPanel();
                    this._titre = new Label();
                    this._titre.Width = this.lbNom.Width;
                    this._titre.Content = leBackup;
                    _date = new Label();
                    _date.Width = this.lbDate.Width;
                    // Takes the eight characters after the first 'P', read as year, month, day;
                    // "12345678" is shown as "78/56/1234". If there is no 'P', IndexOf gives -1,
                    // so the cut starts at the name's first character.
                    _date_foo = leBackup.Substring((leBackup.IndexOf('P') + 1), 8);
                    _date.Content = _date_foo.Substring(6, 2) + "/" + _date_foo.Substring(4, 2) + "/" + _date_foo.Substring(0, 4);
                    _heure = new Label();
                    _heure.Width = this.lbHeure.Width;
                    // The hour is the two characters after the first '-', so "…-14…" shows
                    // "14H:00".
                    _heure.Content = leBackup.Substring((leBackup.IndexOf('-') + 1), 2) + "H:00";
                    this._backInfo.Children.Add(_titre);
                    this._backInfo.Children.Add(_date);
                    this._backInfo.Children.Add(_heure);
                    this.lbxBackup.Items.Add(_backInfo);
                }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Salaire+ : Restauration", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Handles the Click event of the btValider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btValider_Click(object sender, RoutedEventArgs e) {
            try {
            if (this.lbxBackup.SelectedIndex != -1) {
            string _msg = "Voulez vous valider la restauration de vos données à la date choisie?";
            MessageBoxResult _rep_msg = MessageBox.Show(_msg, "Salaire+ : Restauration Backup", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (_rep_msg == MessageBoxResult.Yes) {
                // Removes every "\Backup" from the path to get the parent folder where the live
                // "bdfbz" is.
                string dir = this._theRep.Replace("\\Backup", "");
                this._backInfo = this.lbxBackup.SelectedItem as WrapPanel;
                // The first label of a row holds the file name, as built in Back_to_now.
                this._titre = this._backInfo.Children[0] as Label;
                this.leBackup = this._titre.Content.ToString();
                /*On fait le restaurer*/
                string destFileName = this._theRep + @"\bdfbz";
                string backupFileName = Path.Combine(dir, "bdfbz");
                File.Copy(this._theRep + @"\" + leBackup, (this._theRep + @"\bdfbz"), true);
                // Moves the temporary copy over the live file without keeping a backup of it;
                // File.Replace throws if the live file does not exist.
                File.Replace(destFileName, backupFileName, null, true);
                File.Delete(this._theRep + @"\bdfbz");
                MessageBox.Show("Validation effectuée avec succès!!!\nVous devez recharger le logiciel pour voir les modifications.", "Salaire+ : Restauration Backup", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                   }
            } else {
                MessageBox.Show("Here Choisissez un backup d'abrod parmi les disponibles!", "Salaire+ : Restauration Backup", MessageBoxButton.OK, MessageBoxImage.Exclamation);
             }   
            }catch (Exception ex) {
              // Access-denied messages are matched by the French word "refusé" and replaced with a
              // longer explanation.
              string _a = (ex.Message.Contains("refusé")) ? "Accès refusé : la base de données est en cours d'utilisation par un autre processus! Ou incompatibilité entre les schémas de base de données pour la restauration" : ex.Message; 
              MessageBox.Show(_a, "Salaire+ : Restauration Backup", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Resto_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                // Enter behaves like the validate button.
                this.btValider_Click(sender, e);
            }
        }

        private void Resto_Unloaded(object sender, RoutedEventArgs e) {
             // Ends the dispatcher loop of this thread when the window unloads.
             this.Dispatcher.InvokeShutdown();
        }

    }
}
