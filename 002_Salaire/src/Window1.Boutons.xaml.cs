/*
 * Handles the buttons and field events of the employee window. It saves child rows through
 * parameterised OleDb commands, copies employee documents into _dossierFichier, browses and
 * filters the employee list, and fills combo boxes on first focus. The database handlers set the
 * shared Conn to StrConn, open it, do their work and close it, in the catch as well. Results are
 * reported through msgfAjout, which btSupprimer_Click reads after ManipEmp. codeModif is set to
 * "I" by btNouveau_Click or to "U" by btModifer_Click, and btEnregistrer_Click uses it to decide
 * what to save. AfficherEmployes rebinds the panels and resets myNav, so the navigation buttons
 * act on whatever list was loaded last.
 */
namespace Salaire_
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Printing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Data;
    using System.Drawing;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using Microsoft.Win32;
    using System.Data.OleDb;
    using System.Diagnostics;

    /// <summary>
    /// Logique d'interaction pour Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Inserts, updates or deletes one child row in tb_Enfant for the employee whose identifier
        /// is in tbCode, depending on whether _manip is "new", "upd" or "del". It then reloads the
        /// children with LoadEnfant and collapses _blocFormation. Any other _manip value leaves
        /// texec empty, so executing the command throws and the catch shows the error box.
        /// </summary>
        private void ManipSuivi(string _manip)
        {
            try
            {
                Conn.ConnectionString = StrConn;

                Conn.Open();

                // The command is created on this transaction, and Commit is reached only after
                // ExecuteNonQuery returns. A failing statement therefore jumps to the catch with
                // nothing committed.
                OleDbTransaction myTrans = Conn.BeginTransaction();

                string texec = "";
                var parametres = new List<object>();

                // NumIdent and CodeEnf together form the key of a child row: the employee's
                // identifier plus the child's own code. The update and delete statements use this
                // pair in their where clause.
                string numidentEnf = tbCode.Text;
                string codeEnf = tbCodeEnf.Text;
                string prenomEnf = tbPrenomEnf.Text;

                // When no birth date is picked, DBNull is bound, so the column receives NULL
                // rather than some default date.
                object dnEnf = dpDateNaissEnf.SelectedDate.HasValue ? (object)dpDateNaissEnf.SelectedDate.Value : DBNull.Value;
                // GetValueOrDefault already yields false for an indeterminate box, so each flag is
                // "1" only when its box is really checked. These six flags are the only values
                // written into the SQL text, and each one can only be "1" or "0".
                string ceEnf = ckbisCelibataireEnf.IsChecked.GetValueOrDefault() && ckbisCelibataireEnf.IsChecked.HasValue ? "1" : "0";
                string etEnf = ckbisEtudiantEnf.IsChecked.GetValueOrDefault() && ckbisEtudiantEnf.IsChecked.HasValue ? "1" : "0";
                string inEnf = ckbisInfirmeEnf.IsChecked.GetValueOrDefault() && ckbisInfirmeEnf.IsChecked.HasValue ? "1" : "0";
                string chEnf = ckbisChargeEnf.IsChecked.GetValueOrDefault() && ckbisChargeEnf.IsChecked.HasValue ? "1" : "0";
                string mtEnf = ckbisMutuelleEnf.IsChecked.GetValueOrDefault() && ckbisMutuelleEnf.IsChecked.HasValue ? "1" : "0";
                string adEnf = ckbisAdopteEnf.IsChecked.GetValueOrDefault() && ckbisAdopteEnf.IsChecked.HasValue ? "1" : "0";


                if (_manip == "new")
                {
                    // A new child gets its code from the current tick count, an 18-digit number
                    // such as 638..., which replaces whatever tbCodeEnf held.
                    codeEnf = DateTime.Now.Ticks.ToString();

                    // OleDb binds ? markers by position. The four markers here take numidentEnf,
                    // codeEnf, prenomEnf and dnEnf in the order given by AddRange below.
                    texec = "insert into tb_Enfant(NumIdent,CodeEnf,PrenomEnf,DateNaissEnf,CelibataireEnf,EtudiantEnf,InfirmeEnf,ChargeEnf,MutuelleEnf,AdopteEnf) " +
                            "values (?,?,?,?," + ceEnf + "," + etEnf + "," + inEnf + "," + chEnf + "," + mtEnf + "," + adEnf + ")";
                    parametres.AddRange(new object[] { numidentEnf, codeEnf, prenomEnf, dnEnf });

                    msgfAjout = @"Enfant creé et ajouté avec succès...";
                }
                if (_manip == "upd")
                {
                    texec = "update tb_Enfant set PrenomEnf=?, DateNaissEnf=?, CelibataireEnf=" + ceEnf + ", EtudiantEnf=" + etEnf +
                            ", InfirmeEnf=" + inEnf + ", ChargeEnf=" + chEnf + ", MutuelleEnf=" + mtEnf + ", AdopteEnf=" + adEnf +
                            " where NumIdent =? and CodeEnf =?";
                    // The order must match the markers in the text: first the two set values
                    // (first name, birth date), then the two where keys (NumIdent, CodeEnf).
                    parametres.AddRange(new object[] { prenomEnf, dnEnf, numidentEnf, codeEnf });
                    msgfAjout = @"Modification effectuée avec succès...";
                }
                if (_manip == "del")
                {
                    texec = "delete from tb_Enfant where NumIdent =? and CodeEnf =?";
                    parametres.AddRange(new object[] { numidentEnf, codeEnf });
                    msgfAjout = @"Suppression effectuée avec succès...";
                }

                var myComm = new OleDbCommand(texec, Conn, myTrans);
                foreach (var valeur in parametres)
                {
                    // The "?" name is not used for matching. Values bind in the order they were
                    // added, so the order of the list is what ties each value to its marker.
                    myComm.Parameters.AddWithValue("?", valeur);
                }

                myComm.ExecuteNonQuery();
                myTrans.Commit();

                Conn.Close();

                // The child list is reloaded only after a successful commit, so it shows what is
                // now stored.
                LoadEnfant();

                _blocFormation.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Conn.Close();
                // This message starts with "Cela". btSupprimer_Click tests that same prefix on
                // msgfAjout to tell that an operation failed.
                msgfAjout = @"Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show(ex.Message + @"Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", @"Salaire+ : Mise à jour base enfant", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Keeps the two sex check boxes in step with tbSex. "M" checks only ckbM, "F" checks only
        /// ckbF, and any other text unchecks both. wpAutresConjoint is shown only for "M"; it uses
        /// Hidden rather than Collapsed, so its layout space is kept.
        /// </summary>
        private void tbSex_TextChanged(object sender, TextChangedEventArgs e)
        {
            ckbM.IsChecked = tbSex.Text == @"M" ? true : false;
            ckbF.IsChecked = tbSex.Text == @"F" ? true : false;

            wpAutresConjoint.Visibility = tbSex.Text == @"M" ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Writing "M" into tbSex fires tbSex_TextChanged, which unchecks ckbF, so the two boxes
        /// behave as a pair. The photo is switched to the male placeholder only when the field is
        /// empty or already holds a default image (text containing "Replace" or "Employe"), so a
        /// photo the user chose is left alone.
        /// </summary>
        private void ckbM_Checked(object sender, RoutedEventArgs e)
        {
            tbSex.Text = @"M";

            if (String.IsNullOrEmpty(tbPhotoEmp.Text) || tbPhotoEmp.Text.Contains("Replace") || tbPhotoEmp.Text.Contains("Employe"))
            {
                tbPhotoEmp.Text = @"Resources\HomeToReplace.png";
            }
        }

        /// <summary>
        /// Mirror of ckbM_Checked: sets "F" and switches to the female placeholder under the same
        /// conditions.
        /// </summary>
        private void ckbF_Checked(object sender, RoutedEventArgs e)
        {
            tbSex.Text = @"F";

            if (String.IsNullOrEmpty(tbPhotoEmp.Text) || tbPhotoEmp.Text.Contains("Replace") || tbPhotoEmp.Text.Contains("Employe"))
            {
                tbPhotoEmp.Text = @"Resources\DameToReplace.png";
            }
        }

        /// <summary>
        /// After the window closes, InvokeShutdown stops this thread's dispatcher, which ends the
        /// UI message loop.
        /// </summary>
        private void btQuitter_Click(object sender, RoutedEventArgs e)
        {
            Close();
            this.Dispatcher.InvokeShutdown();
        }

        /// <summary>
        /// When the field holds anything other than the default photo, the user must confirm before
        /// a new file is picked; with the default photo, the dialog opens at once. The chosen image
        /// is copied into _dossierFichier, and the field receives the path of the copy, not the
        /// path of the source.
        /// </summary>
        private void tbloadPhoto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbPhotoEmp.Text != @"Resources\photoEmploye.png")
                {
                    string msgFich = "Voulez vous changer la photo de l'employé ?";
                    MessageBoxResult result = MessageBox.Show(msgFich, @"Salaire+ : Photo Employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        var opd = new OpenFileDialog { Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp" };
                        if (opd.ShowDialog() == true)
                        {
                            // The folder is created on demand. CreateDirectory also creates any
                            // missing parent folders.
                            if (!Directory.Exists(_dossierFichier))
                            {
                                Directory.CreateDirectory(_dossierFichier);
                            }
                            string sourceFile = opd.FileName;
                            // The copy gets a unique prefix before the file name, so two source
                            // files with the same name from different folders do not overwrite
                            // each other in _dossierFichier.
                            string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                            // Overwrite is allowed, but because of the unique prefix the
                            // destination is a new name in practice.
                            File.Copy(sourceFile, destFile, true);
                            // The path is assigned only after the copy succeeds, so a failed copy
                            // leaves the previous photo path in place.
                            tbPhotoEmp.Text = destFile;
                        }
                    }
                }
                else
                {
                    var opd = new OpenFileDialog { Filter = "Image Files(*.png;*.jpg; *.jpeg; *.gif; *.bmp)|*.png;*.jpg; *.jpeg; *.gif; *.bmp" };
                    if (opd.ShowDialog() == true)
                    {
                        if (!Directory.Exists(_dossierFichier))
                        {
                            Directory.CreateDirectory(_dossierFichier);
                        }
                        string sourceFile = opd.FileName;
                        string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                        File.Copy(sourceFile, destFile, true);
                        tbPhotoEmp.Text = destFile;
                    }
                }
            }
            catch (Exception ex)
            {
                // Copy or dialog errors are shown with the exception text. The field keeps its old
                // value.
                MessageBox.Show("Erreur survenue lors du chargement de la photo\n" + ex.Message, @"Salaire+ : Chargement photo", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Works in three ways. With an empty field, the user picks a file and it is copied in.
        /// With a filled field and Yes, the user picks a replacement. With a filled field and No,
        /// the existing file is opened. msgFich records which step ran: msgFich1 after opening,
        /// msgFich2 when a file was picked. The catch shows msgFich instead of the exception
        /// message.
        /// </summary>
        private void btActe_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbActe.Text != "")
                {
                    string msgChange = "Voulez vous changer l'Acte de mariage de l'employé ?";
                    MessageBoxResult result = MessageBox.Show(msgChange, @"Salaire+ : Acte de mariage Employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                        if (opd.ShowDialog() == true)
                        {
                            msgFich = msgFich2;
                            if (!Directory.Exists(_dossierFichier))
                            {
                                Directory.CreateDirectory(_dossierFichier);
                            }
                            string sourceFile = opd.FileName;
                            string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                            File.Copy(sourceFile, destFile, true);
                            tbActe.Text = destFile;
                        }
                    }
                    else
                    {
                        // UseShellExecute lets Windows open a document path with the program
                        // associated with its extension. Close only releases the Process object;
                        // the program that was started keeps running.
                        var p = new Process();
                        p.StartInfo.FileName = tbActe.Text;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                        p.Close();
                        msgFich = msgFich1;
                    }
                }
                else
                {
                    var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                    if (opd.ShowDialog() == true)
                    {
                        if (!Directory.Exists(_dossierFichier))
                        {
                            Directory.CreateDirectory(_dossierFichier);
                        }
                        string sourceFile = opd.FileName;
                        string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                        File.Copy(sourceFile, destFile, true);
                        tbActe.Text = destFile;
                        msgFich = msgFich2;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur survenue lors du chargement de l'acte de mariage\n" + msgFich, @"Salaire+ : Chargement acte mariage", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same three-way flow as btActe_Click, applied to the CV path held in tbCV.
        /// </summary>
        private void btCV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbCV.Text != "")
                {
                    string msgChange = "Voulez vous changer le CV de l'employé ?";
                    MessageBoxResult result = MessageBox.Show(msgChange, @"Salaire+ : CV Employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                        if (opd.ShowDialog() == true)
                        {
                            msgFich = msgFich2;
                            if (!Directory.Exists(_dossierFichier))
                            {
                                Directory.CreateDirectory(_dossierFichier);
                            }
                            string sourceFile = opd.FileName;
                            string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                            File.Copy(sourceFile, destFile, true);
                            tbCV.Text = destFile;
                        }
                    }
                    else
                    {
                        var p = new Process();
                        p.StartInfo.FileName = tbCV.Text;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                        p.Close();
                        msgFich = msgFich1;
                    }
                }
                else
                {
                    var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                    if (opd.ShowDialog() == true)
                    {
                        if (!Directory.Exists(_dossierFichier))
                        {
                            Directory.CreateDirectory(_dossierFichier);
                        }
                        string sourceFile = opd.FileName;
                        string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                        File.Copy(sourceFile, destFile, true);
                        tbCV.Text = destFile;
                        msgFich = msgFich2;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur survenue lors du chargement du CV\n" + msgFich, @"Salaire+ : Chargement CV", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same three-way flow as btActe_Click, applied to the work contract path held in
        /// tbContrat.
        /// </summary>
        private void btContrat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tbContrat.Text != "")
                {
                    string msgChange = "Voulez vous changer le contrat de l'employé ?";
                    MessageBoxResult result = MessageBox.Show(msgChange, @"Salaire+ : Contrat Employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                        if (opd.ShowDialog() == true)
                        {
                            msgFich = msgFich2;
                            if (!Directory.Exists(_dossierFichier))
                            {
                                Directory.CreateDirectory(_dossierFichier);
                            }
                            string sourceFile = opd.FileName;
                            string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                            File.Copy(sourceFile, destFile, true);
                            tbContrat.Text = destFile;
                        }
                    }
                    else
                    {
                        var p = new Process();
                        p.StartInfo.FileName = tbContrat.Text;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                        p.Close();
                        msgFich = msgFich1;
                    }
                }
                else
                {
                    var opd = new OpenFileDialog { Filter = "Image Files(*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt)|*.doc;*.docx; *.pdf; *.xps; *.jpg; *.png; *.jpeg; *.gif; *.bmp; *.odt" };
                    if (opd.ShowDialog() == true)
                    {
                        if (!Directory.Exists(_dossierFichier))
                        {
                            Directory.CreateDirectory(_dossierFichier);
                        }
                        string sourceFile = opd.FileName;
                        string destFile = Path.Combine(_dossierFichier, Guid.NewGuid().ToString("N") + "_" + opd.SafeFileName);
                        File.Copy(sourceFile, destFile, true);
                        tbContrat.Text = destFile;
                        msgFich = msgFich2;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Erreur survenue lors du chargement du Contrat de travail\n" + msgFich, @"Salaire+ : Chargement Contrat", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reads Data from its current position in a single ReadBytes call sized by the stream
        /// length, which requires a stream with a known Length. The bytes are written to a file
        /// created at the fixed path. With FileMode.CreateNew, the call throws an IOException if
        /// something already exists at that path.
        /// </summary>
        private static void Uploader(string filename, Stream Data)
        {
            BinaryReader br = new BinaryReader(Data);
            String FilePath = @"D:\DOCS";
            FileStream fs = new FileStream(FilePath, FileMode.CreateNew);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(br.ReadBytes((Int32)Data.Length));
            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Going past the last record leaves no current item, so the bound fields become empty. An
        /// empty code or name is taken as that sign, and the view steps back to the last record.
        /// </summary>
        private void btSuivant_Click(object sender, RoutedEventArgs e)
        {
            myNav.MoveCurrentToNext();
            if (tbCode.Text == "" || tbNom.Text == "")
            {
                myNav.MoveCurrentToLast();
            }
        }

        /// <summary>
        /// Same check at the other end: moving before the first record empties the fields, and the
        /// view returns to the first record.
        /// </summary>
        private void btPrecedent_Click(object sender, RoutedEventArgs e)
        {
            myNav.MoveCurrentToPrevious();
            if (tbCode.Text == "" || tbNom.Text == "")
            {
                myNav.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Text containing "ici !!" is the box's prompt and counts as empty. A real value is
        /// upper-cased, set as an "Employé" filter and passed to btFiltrer_Click, so searching and
        /// filtering share one query. Errors are silently ignored.
        /// </summary>
        private void btChercher_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var _valeur = (tbChercher.Text.Contains("ici !!")) ? "" : tbChercher.Text.ToUpper();
                if (!string.IsNullOrEmpty(_valeur))
                {
                    cbVariableFiltre.Text = "Employé";
                    tbValeurFiltre.Text = _valeur;
                    btFiltrer_Click(sender, e);
                }
                else
                {
                    MessageBox.Show(@"Saisissez un nom d'employé, un numéro de matricule ou un indentifiant d'abord !!!", @"Salaire+ : Recherche", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the employees in dgListe and points the employee panels and myNav at its rows.
        /// </summary>
        private void AfficherEmployes(DataView lesEmp)
        {
            // Each panel is bound to the same DataView. The panels show that view's current item,
            // which is why moving myNav changes the employee shown.
            dgListe.ItemsSource = lesEmp;
            wpNumCV.DataContext = dgListe.ItemsSource;
            wpEtacivil.DataContext = dgListe.ItemsSource;
            wpInfoEmp.DataContext = dgListe.ItemsSource;
            wpInfoEmp2.DataContext = dgListe.ItemsSource;
            wpInfoEmp3.DataContext = dgListe.ItemsSource;
            wpInfoEmp4.DataContext = dgListe.ItemsSource;
            wpConjoint.DataContext = dgListe.ItemsSource;
            Soumission.DataContext = dgListe.ItemsSource;
            myNav = System.Windows.Data.CollectionViewSource.GetDefaultView(dgListe.ItemsSource);
            myNav.MoveCurrentToFirst();
            // The stored index is reset to 0 to match the move to the first record.
            dgListeSelectedIndex = 0;
        }

        /// <summary>
        /// Reloads the list with the covered employees matching the filter: for "Employé" the value
        /// is looked for in the matricule, identifier, name and first name; "Tous" or no criterion
        /// gives every covered employee. mesEmp keeps every covered employee for the other jobs.
        /// </summary>
        private void btFiltrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A blank criterion or "Tous" gives an empty _where, so only the coverage
                // condition and the sort remain in the query.
                _where = (cbVariableFiltre.Text != "" && cbVariableFiltre.Text != "Tous") ? tbValeurFiltre.Text : "";
                // varsGlobe._CovEmp and _sortData are inserted as SQL text. The search value only
                // ever reaches the query through the four parameters.
                string sqlEmploye = "select * from tb_Emp where (" + varsGlobe._CovEmp + ")"
                    + (_where != "" ? " and (NumMatricule like ? or NumIdent like ? or NomEmp like ? or PrenomEmp like ?)" : "")
                    + " order by " + _sortData;

                var myComm = new OleDbCommand(sqlEmploye, Conn);
                if (_where != "")
                {
                    // Each positional marker needs its own value, so the same pattern is added
                    // four times. For example, "DUP" becomes "%DUP%" for matricule, identifier,
                    // name and first name.
                    for (int i = 0; i < 4; i++) { myComm.Parameters.AddWithValue("?", "%" + _where + "%"); }
                }
                // The connection string is set after the command is built but before Open, because
                // it can only be changed while the connection is closed.
                Conn.ConnectionString = StrConn;
                Conn.Open();
                DataTable mesFiltre = new DataTable();
                new OleDbDataAdapter(myComm).Fill(mesFiltre);
                Conn.Close();

                AfficherEmployes(mesFiltre.AsDataView());
            }
            catch (Exception ex)
            {
                Conn.Close();
                MessageBox.Show(ex.Message + "\nErreur dans vos données", @"Salaire+ : Filtre", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// _rech marks that the box still shows its prompt. The first focus clears the prompt once,
        /// and later focuses keep what the user typed.
        /// </summary>
        private void tbChercher_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_rech)
            {
                tbChercher.Text = @"";
                _rech = false;
            }
        }

        /// <summary>
        /// Enter runs the same search as the search button.
        /// </summary>
        private void tbChercher_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btChercher_Click(sender, e);
            }
        }

        /// <summary>
        /// Prepares the form for a new employee. It computes the next NumIdent, carries over the
        /// city, country and department of the last record, moves to an empty position, fills in
        /// defaults and sets codeModif to "I". Nothing is written to the database until
        /// btEnregistrer_Click.
        /// </summary>
        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Moving to the last record first is what lets the city, country and department
                // below be copied from the last employee.
                myNav.MoveCurrentToLast();
                // The highest NumIdent is taken by length first, then in ordinal order, so "10"
                // ranks above "9"; IncrementNum works from that maximum.
                var _maxid = mesEmp.AsEnumerable().Select<DataRow, string>(_emp => _emp.Field<string>("NumIdent")).Where(_id => _id != null).OrderBy(_id => _id.Length).ThenBy(_id => _id, StringComparer.Ordinal).LastOrDefault();
                var _newid = IncrementNum(_maxid);
                var _ville = tbVille.Text;
                var _pays = tbPays.Text;
                var _dpt = cbDep.Text;
                // Moving past the last record leaves no current item. The assignments that follow
                // therefore fill an empty form instead of overwriting the last employee's row.
                myNav.MoveCurrentToNext();
                tbCode.Text = _newid;
                tbVille.Text = _ville;
                tbPays.Text = _pays;
                cbDep.Text = _dpt;
                // Checking ckbM fires ckbM_Checked, which sets tbSex to "M"; the male placeholder
                // photo is also set explicitly on the next line.
                ckbM.IsChecked = true;
                tbPhotoEmp.Text = @"Resources\HomeToReplace.png";
                dpDateEntree.SelectedDate = DateTime.Today;
                // Every amount field starts at "0", so a number is always present even if the user
                // never fills it in.
                tbSalaireBase.Text = @"0";
                tbPrime.Text = @"0";
                tbPrimeLog.Text = @"0";
                tbPrimeTransp.Text = @"0";
                tbPrimeResp.Text = @"0";
                tbPrimeExpat.Text = @"0";
                tbAutre1.Text = @"0";
                tbAutre2.Text = @"0";
                tbAutre3.Text = @"0";
                tbMantantAvance.Text = @"0";
                tbReste.Text = @"0";
                tbTauxRem.Text = @"0";
                tbMatricule.Focus();
                // "I" tells btEnregistrer_Click to run the insert path, and the save button is
                // enabled for it.
                codeModif = "I";
                btEnregistrer.IsEnabled = true;
                btFermerAlerte_Click(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            // "U" tells btEnregistrer_Click to run the update path. The alert panel is reduced
            // unless its height is already 25.
            codeModif = "U";
            btEnregistrer.IsEnabled = true;
            if (spAlerte.Height != 25)
            {
                btReduireAlerte_Click(sender, e);
            }
        }

        /// <summary>
        /// After confirmation, ManipEmp('D') runs and the list is reloaded. If msgfAjout then
        /// starts with "Cela", the failure is reported as the employee being linked to the payroll
        /// journal; any other message counts as success.
        /// </summary>
        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            var msgsup = "Voulez vous supprimer cet employé ?";
            MessageBoxResult result = MessageBox.Show(msgsup, @"Salaire+ : Suppression employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                ManipEmp('D');
                ChargerEmploye();
                var msgsuppConf = msgfAjout.StartsWith("Cela") ? @"Impossible de supprimer car cet employé est lié dans le journal de la paie" : @"Employé supprimé avec succès...";
                MessageBox.Show(msgsuppConf, @"Salaire+ : Suppression employé", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// codeModif decides the work, and an empty value does nothing. On "U" with several grid
        /// rows selected, a second question asks whether to copy the current data to all of them
        /// through ManipEmp('M'); answering No only asks for a single selection. AcceptChanges
        /// marks the DataSet's edits as no longer pending. After a save, the button is disabled but
        /// codeModif keeps its value.
        /// </summary>
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (codeModif != "")
                {
                    if (codeModif == "U")
                    {
                        var msgsup = "Voulez vous porter les modifications sur cet employé ?";
                        MessageBoxResult result = MessageBox.Show(msgsup, @"Salaire+ : Modification employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            if (dgListe.SelectedItems.Count > 1)
                            {
                                msgsup = "Voulez vous dupliquer les données de l'employé encours pour les autres sélectionnés ?";
                                result = MessageBox.Show(msgsup, @"Salaire+ : Duplication données", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                if (result == MessageBoxResult.Yes)
                                {
                                    ManipEmp('M');
                                    dsEmp.AcceptChanges();
                                    MessageBox.Show(msgfAjout, @"Salaire+ : Modification employé", MessageBoxButton.OK, MessageBoxImage.Information);
                                    btEnregistrer.IsEnabled = false;
                                }
                                else
                                {
                                    MessageBox.Show(@"Ayez un seul employé sélectionné dans la liste pour continuer", @"Salaire+ : Modification employé", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                            else
                            {
                                ManipEmp('U');
                                dsEmp.AcceptChanges();
                                MessageBox.Show(msgfAjout, @"Salaire+ : Modification employé", MessageBoxButton.OK, MessageBoxImage.Information);
                                btEnregistrer.IsEnabled = false;
                            }
                        }
                    }

                    if (codeModif == "I")
                    {
                        var msgsup = "Voulez vous enregistrer cet employé ?";
                        MessageBoxResult result = MessageBox.Show(msgsup, @"Salaire+ : Nouvel employé", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            // Only these five fields are tested before the insert; when any is
                            // blank, nothing is written.
                            if (tbCode.Text != "" && tbNom.Text != "" && cbEtatCivil.Text != "" && cbFonction.Text != "" && dpDateEntree.Text != "")
                            {
                                ManipEmp('I');
                                // The reload rebuilds the view, so the navigation position and the
                                // grid selection are set again afterwards, both on the last row.
                                ChargerEmploye();
                                myNav.MoveCurrentToLast();
                                dgListeSelectedIndex = dgListe.Items.Count - 1;
                                dgListe.SelectedIndex = dgListeSelectedIndex;
                                MessageBox.Show(msgfAjout, @"Salaire+ : Nouvel employé", MessageBoxButton.OK, MessageBoxImage.Information);
                                btEnregistrer.IsEnabled = false;
                            }
                            else
                            {
                                MessageBox.Show(@"Un employé doit avoir un identifiant, un nom, un état civil, une fonction, une date d'entrée et un salaire au minimum", @"Salaire+ : Nouvel employé", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Salaire+ : Enregistrement employé", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The list is filled only once, on the first focus while it is empty. Masculine wording is
        /// used when ckbM is checked and feminine wording otherwise, so changing the sex later does
        /// not reword the list. The current text is read before the fill and written back after it,
        /// so the value shown is kept.
        /// </summary>
        private void cbEtatCivil_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _etaCiv = cbEtatCivil.Text;
                if (cbEtatCivil.Items.Count <= 0)
                {
                    cbEtatCivil.Items.Clear();
                    string _marie = ckbM.IsChecked.GetValueOrDefault() && ckbM.IsChecked.HasValue ? "Marié" : "Mariée";
                    string _fiance = ckbM.IsChecked.GetValueOrDefault() && ckbM.IsChecked.HasValue ? "Fiancé" : "Fiancée";
                    string _divorce = ckbM.IsChecked.GetValueOrDefault() && ckbM.IsChecked.HasValue ? "Divorcé" : "Divorcée";
                    string _veuf = ckbM.IsChecked.GetValueOrDefault() && ckbM.IsChecked.HasValue ? "Veuf" : "Veuve";
                    string _pacs = ckbM.IsChecked.GetValueOrDefault() && ckbM.IsChecked.HasValue ? "Pacsé" : "Pacsée";

                    cbEtatCivil.Items.Add(_marie);
                    cbEtatCivil.Items.Add(@"Célibataire");
                    cbEtatCivil.Items.Add(_fiance);
                    cbEtatCivil.Items.Add(_divorce);
                    cbEtatCivil.Items.Add(_veuf);
                    cbEtatCivil.Items.Add(_pacs);
                }
                cbEtatCivil.Text = _etaCiv;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills a fixed list of leaving reasons on first focus and keeps the text already shown.
        /// </summary>
        private void cbMotif_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _motf = cbMotif.Text;
                if (cbMotif.Items.Count <= 0)
                {
                    cbMotif.Items.Clear();

                    cbMotif.Items.Add(@"Fin CDD");
                    cbMotif.Items.Add(@"Démission");
                    cbMotif.Items.Add(@"Retraite");
                    cbMotif.Items.Add(@"Licenciement");
                    cbMotif.Items.Add(@"Licenciement économique");
                    cbMotif.Items.Add(@"Disponibilité");
                    cbMotif.Items.Add(@"Décès");
                    cbMotif.Items.Add(@"Affectation");
                }
                cbMotif.Text = _motf;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the two frequency choices on first focus and keeps the text already shown.
        /// </summary>
        private void cbFrequence_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _freq = cbFrequence.Text;
                if (cbFrequence.Items.Count <= 0)
                {
                    cbFrequence.Items.Clear();

                    cbFrequence.Items.Add(@"Mensuelle");
                    cbFrequence.Items.Add(@"A chaque paie");
                }
                cbFrequence.Text = _freq;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Binds the rows of mesCombo whose Specifique is "fct", sorted by CodeBazar, as a
        /// DataView. Items must be empty before ItemsSource is set, hence the Clear. Once the view
        /// is bound, Items.Count reflects its rows, so the query runs again only while it returns
        /// no rows.
        /// </summary>
        private void cbFonction_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _fonction = cbFonction.Text;
                if (cbFonction.Items.Count <= 0)
                {
                    var _listchargefct = from _fct in mesCombo.AsEnumerable()
                                         where _fct.Field<string>("Specifique") == "fct"
                                         orderby _fct.Field<string>("CodeBazar") ascending
                                         select _fct;
                    cbFonction.Items.Clear();
                    cbFonction.ItemsSource = _listchargefct.AsDataView();
                }
                cbFonction.Text = _fonction;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as cbFonction_GotFocus, using the rows marked "dpt" for departments.
        /// </summary>
        private void cbDep_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _departement = cbDep.Text;
                if (cbDep.Items.Count <= 0)
                {
                    var _listchargedpt = from _dpt in mesCombo.AsEnumerable()
                                         where _dpt.Field<string>("Specifique") == "dpt"
                                         orderby _dpt.Field<string>("CodeBazar") ascending
                                         select _dpt;
                    cbDep.Items.Clear();
                    cbDep.ItemsSource = _listchargedpt.AsDataView();
                }
                cbDep.Text = _departement;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as cbFonction_GotFocus, using the rows marked "stt" for statuses.
        /// </summary>
        private void cbStatut_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var _statut = cbStatut.Text;
                if (cbStatut.Items.Count <= 0)
                {
                    var _listchargestate = from _stt in mesCombo.AsEnumerable()
                                           where _stt.Field<string>("Specifique") == "stt"
                                           orderby _stt.Field<string>("CodeBazar") ascending
                                           select _stt;
                    cbStatut.Items.Clear();
                    cbStatut.ItemsSource = _listchargestate.AsDataView();
                }
                cbStatut.Text = _statut;
            }
            catch (Exception)
            {
            }
        }
    }
}
