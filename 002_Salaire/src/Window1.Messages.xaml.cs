/*
 * Sends a message written in the rich text box to the employees selected in the grid, either as
 * HTML e-mail through SMTP or as SMS through an HTTP gateway, and lists the recipients it failed
 * to reach. Both senders replace the "*#" placeholder with each employee's name and stop with a
 * licence notice while _larechage is 900 or less. E-mail goes out asynchronously, so a send counts
 * as successful once it is queued; delivery errors come back later through SendCompletedCallback
 * into the same failure list and panel. The SMS path draws on the _forfait balance and writes what
 * is left back to the database. The remaining handlers fill combo boxes on first focus, insert a
 * default payroll message and keep the attachment controls consistent.
 */
using System;
using System.Net.Mail;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using System.Windows.Documents;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        #region /* Mon caisse a outil */
        #region /* Envoi mail */
        #endregion
        #endregion

        /// <summary>
        /// Builds one HTML body for all selected rows and sends it to each employee's EmailEmp
        /// address through BoozSendEmail. Failures are counted only when queuing fails or the
        /// address is invalid, and each one is added both to lstECHEC and to a summary. Any
        /// exception raised outside BoozSendEmail is swallowed silently by the empty catch.
        /// </summary>
        private void btEnvoyerMail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region /* Saisir la matière du message */
                TextRange textRange1 = new TextRange(rbMessage.Document.ContentStart, rbMessage.Document.ContentEnd);

                // Only the subject is checked here; an empty message body still sends the
                // signature block.
                if (!string.IsNullOrEmpty(tbOBJET2.Text))
                {
                    #region /* Message envoi Début */
                    // The failure list is reset on each send, so it shows only the outcome of this
                    // run plus any later asynchronous delivery errors.
                    lstECHEC.Items.Clear();

                    // The body is HTML, so line breaks typed in the box only appear where "<br/>"
                    // was inserted, which is why the Return key handler pastes that tag. The "*#"
                    // placeholder stays in this shared text and is replaced per recipient in
                    // BoozSendEmail.
                    string _nMessage = textRange1.Text + "<br/>" + tbFrom2.Text + "<br/><br/><img height='40' src='http://quatetor.com/images/salaireplus1.9.png' alt='GRH-Salaire+' /><br/><span style='text-align: right; font-style: italic; color:#00cc33;'>Par le logiciel GRH-Salaire+ de <a href='http://quatetor.com' title='Quatetor || The next way'>QUATETOR</a></span>";
                    string _nDepartement = tbFrom2.Text.Replace("-", "_").Replace(" ", "_");
                    _nDepartement = string.IsNullOrEmpty(_nDepartement) ? "QUATETOR" : _nDepartement;
                    string _nObjetMail = tbOBJET2.Text;
                    // The outer test already rules out an empty subject, so only a subject
                    // starting with "---" falls back to "INFO" here.
                    _nObjetMail = (string.IsNullOrEmpty(_nObjetMail) || _nObjetMail.StartsWith("---")) ? "INFO" : _nObjetMail;

                    string _mes_NAdressTo = "";
                    string _mes_NomTo = "";
                    string _adressTo = "";
                    bool _isCodeBulletin = (bool)ckbisFileAttach.IsChecked;
                    string _isCodeBulletin2 = "Bulletin_" + cbFileAttach.Text + "-";
                    string _files_NAdressTo = "";
                     bool _themetest = true;
                    bool _isMailOK = false;
                     string _isFail = "";

                    // Stored in the field that BoozSendEmail adds as CC.
                    _adressCC = tbFromCC.Text;
                    string _QuelError = "";
                   
                    foreach (DataRowView r in dgListe.SelectedItems)
                    {
                        // The licence test runs per row, so with N rows selected and _larechage at
                        // 900 or less the notice appears N times and nothing is sent.
                        if (_larechage > 900)
                        {

                            _mes_NomTo = r["NomEmp"] + " " + r["PrenomEmp"];
                            _mes_NAdressTo = r["NumMatricule"] + " | " + _mes_NomTo;
                            _files_NAdressTo = _isCodeBulletin2 + r["NumIdent"].ToString() + ".pdf";
                            // Spaces are removed so that an address typed with stray blanks can
                            // still pass validation.
                            _adressTo = r["EmailEmp"].ToString().Replace(" ", "");

                            if (_valMail.IsValidEmail(_adressTo))
                            {
                                // The reason is set before the call because a false return from
                                // BoozSendEmail means the message could not be built or queued.
                                _QuelError = " ||>> Problème de connexion";
                                #region /* Envoi Ici envoiyou */
                                _themetest = BoozSendEmail(_adressTo, _nDepartement, _mes_NomTo, _nObjetMail, _nMessage, _isCodeBulletin, _files_NAdressTo);
                                #endregion
                            }
                            else
                            {
                                _themetest = false;
                                _QuelError = " ||>> Email erronéé";
                            }
                            if (!_themetest)
                            {
                                lstECHEC.Items.Add(_mes_NomTo + _QuelError);
                                _isFail = (_isFail + _mes_NAdressTo + "\n");
                            }
                            else
                            {
                                _isMailOK = true;
                            }
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Il vous faut une licence et un contrat de maintenance pour continuer à utiliser ce module!!!", "ConnectM : Envoi Mail", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                    // A single successful row is enough to show the success box, even when other
                    // rows failed and are reported just after.
                    if (_isMailOK)
                    {
                        System.Windows.MessageBox.Show("Email envoyé au serveur mail avec succès!!!", "ConnectM : Envoi Mail", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    if (!string.IsNullOrEmpty(_isFail))
                    {
                        System.Windows.MessageBox.Show("Le message n'a pas pu être envoyé pour les employés suivant :\n" + _isFail, "ConnectM : Envoi Mail", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        spEchecEvoiMail.Visibility = System.Windows.Visibility.Visible;
                    }
                    #endregion
                }
                else
                {
                    System.Windows.MessageBox.Show("Vous devez saisir un objet et un message d'abord !!", "ConnectM : Envoi Mail", System.Windows.MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                #endregion
            }
            catch
            {

            }
        }

        /// <summary>
        /// Methode qui va permettre d'envoyer un email!
        /// </summary>
        private bool BoozSendEmail(string _MailTo, string _NomFrom, string _NomTo, string _ObjetMail, string _MessageMail, bool isFiles, string _codeFiles)
        {
            // Returns true as soon as SendAsync has accepted the message; this only means it was
            // queued, not delivered.
            bool returnyourstate = false;
            try
            {

                #region /* Envoi */

                // A new message and a new SMTP client are created on every call, so each recipient
                // gets a separate mail and nothing carries over between rows.
                this.LeMail = new MailMessage();
                this.LeMail.From = new MailAddress(_adressSender);
                this.LeMail.To.Add(_MailTo);
                // Reply-To is set only when the configured reply address passes validation;
                // otherwise replies go to the From address.
                if (_valMail.IsValidEmail(_adressRepaly))
                {
                    this.LeMail.ReplyTo = new MailAddress(_adressRepaly);
                }

                // Validity is checked on the text box, while the value added is _adressCC, which
                // the caller copied from that same box before the loop.
                if (_valMail.IsValidEmail(tbFromCC.Text))
                {
                    this.LeMail.CC.Add(_adressCC);
                }

                this.LeMail.IsBodyHtml = true;
                #region /* Ajouté pour la priorité */
                this.LeMail.Priority = MailPriority.Normal;

                // The match is case sensitive on the items loaded by cbPriorite_GotFocus: "Basse"
                // gives Low, "Haute" gives High, and "Normale" or an empty box leaves Normal.
                if (cbPriorite.Text.Contains("H") || cbPriorite.Text.Contains("B"))
                {
                    this.LeMail.Priority = cbPriorite.Text.Contains("B") ? MailPriority.Low : MailPriority.High;
                }

                #endregion


                this.LeMail.Subject = _ObjetMail;
                // Set before the attachment is opened so that the catch block can name the
                // employee whose PDF is missing.
                _staffEnours = _NomTo;
                this.LeMail.Body = _MessageMail.Replace("*#", _NomTo);
                #region /* Ajouté les fichiers à attacher */
                if (isFiles)
                {
                    // A missing file makes the Attachment constructor throw; the exception text
                    // then contains ".pdf" and the catch shows the "generate the bulletin"
                    // message.
                    string pathFile = Path.Combine(tbDossier.Text, _codeFiles);
                    Attachment leNount = new Attachment(pathFile);
                    LeMail.Attachments.Add(leNount);
                }
                #endregion

                this.LeSmtp = new SmtpClient();
                this.LeSmtp.Host = _hostSmtp;
                this.LeSmtp.UseDefaultCredentials = false;
                // SSL is enabled when the port text contains "465" or the submission port "587",
                // so credentials and mail are not sent in clear there.
                this.LeSmtp.EnableSsl = _hostport.Contains("465") || _hostport.Contains("587");
                this.LeSmtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                this.LeSmtp.Credentials = new System.Net.NetworkCredential(_nomAdressSender, _pasAdressSender);

                // A port value that is not a whole number throws here, which is caught below and
                // reported as a failure for this recipient.
                this.LeSmtp.Port = int.Parse(_hostport);

                // Each call subscribes on its own new client, so the callback runs once per queued
                // message.
                this.LeSmtp.SendCompleted += new
                SendCompletedEventHandler(SendCompletedCallback);

                // The recipient's name is passed as the user state and comes back as the token in
                // SendCompletedCallback.
                this.LeSmtp.SendAsync(this.LeMail, _NomTo);

                #endregion

                returnyourstate = true;


            }
            catch (Exception exc)
            {
                returnyourstate = false;
                // The message picks the period from cbFileAttach and the name stored in
                // _staffEnours.
                string message = exc.Message.Contains(".pdf") ? "Veuillez générer le bulletin pdf de la période " + cbFileAttach.Text + " pour " + _staffEnours : exc.Message;
                System.Windows.MessageBox.Show(message + "\nVérifiez votre connexion internet aussi !!!", "ConnectM : Envoi Mail", System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return returnyourstate;
        }
        /// <summary>
        /// Reports delivery failures that happen after BoozSendEmail has already returned true,
        /// adding them to lstECHEC and showing the failure panel even though the success box may
        /// already have appeared.
        /// </summary>
        public void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {

            // Get the unique identifier for this asynchronous operation.
            String token = e.UserState.ToString();

            if (e.Error != null)
            {
                // The token carries the recipient name passed to SendAsync for this message.
                lstECHEC.Items.Add(token + " ||>> " + e.Error);
                spEchecEvoiMail.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            // The name is cleared only on success.
            _staffEnours = "";
        }

        /// <summary>
        /// Hides the failure panel opened by the mail sender, the SMS sender or the asynchronous
        /// callback; the list itself is kept until the next send.
        /// </summary>
        private void btQuitECHEC_Click(object sender, RoutedEventArgs e)
        {
            spEchecEvoiMail.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Each Return press replaces the clipboard contents with "&lt;br/&gt;" and pastes it at
        /// the caret, so the HTML body keeps the line break.
        /// </summary>
        private void rbMessage_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                System.Windows.Clipboard.SetText("<br/>");
                rbMessage.Paste();
            }
        }

        /// <summary>
        /// The period box can be typed into only while attaching is on.
        /// </summary>
        private void ckbisFileAttach_Checked(object sender, RoutedEventArgs e)
        {
            cbFileAttach.IsEditable = true;
        }

        private void ckbisFileAttach_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the text matters because the attachment name built in btEnvoyerMail_Click
            // takes the period from this box.
            cbFileAttach.Text = "";
            cbFileAttach.IsEditable = false;
        }

        private void cbFileAttach_LostFocus(object sender, RoutedEventArgs e)
        {
            // The check box follows the box's content: leaving it empty turns attaching off, and
            // typing a period turns it on.
            ckbisFileAttach.IsChecked = string.IsNullOrEmpty(cbFileAttach.Text) ? false : true;
        }
        private void cbFileAttach_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                #region /* Liste des périodes de bulletins disponibles */

                // The periods are loaded only once, on the first focus while the box is empty;
                // later changes to mesTrait are not picked up.
                if (cbFileAttach.Items.Count <= 0)
                {
                    // Orders the rows by CodePeriode and groups on it, giving one entry per
                    // distinct period in ascending order, whose value comes from the first row of
                    // each group.
                    var _Field183 = (from _nps in mesTrait.AsEnumerable()
                                     orderby _nps.Field<object>("CodePeriode")
                                     group _nps by _nps.Field<object>("CodePeriode")
                                         into _iee
                                         select new
                                             {
                                                 CodeBulletin = _iee.ElementAt(0)["CodePeriode"]
                                             });
                    foreach (var _su in _Field183.AsEnumerable())
                    {
                        cbFileAttach.Items.Add(_su.CodeBulletin);
                    }
                }
                #endregion
            }
            catch (Exception ez)
            {
                System.Windows.MessageBox.Show(ez.Message);
            }
        }
       
        /// <summary>
        /// Replaces the box content with a payroll template by pasting each line through the
        /// clipboard, which leaves the last line on the clipboard. The "*#" in the greeting is
        /// later replaced by each recipient's name, and the period is taken from cbFileAttach at
        /// this moment.
        /// </summary>
        private void btDefauttMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TextRange textRange1 = new TextRange(rbMessage.Document.ContentStart, rbMessage.Document.ContentEnd);

                textRange1.Text = "";


                // A subject already typed is kept; only an empty one gets the default.
                tbOBJET2.Text = string.IsNullOrEmpty(tbOBJET2.Text) ? "Bulletin de paie" : tbOBJET2.Text;

                System.Windows.Clipboard.SetText("Bonjour *#");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>Trouvez ci-joint votre bulletin de paie pour la période : " + cbFileAttach.Text + ".");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>Confirmez, s'il vous plait, la réception du bulletin.");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>Cordialement,");
                rbMessage.Paste();
                System.Windows.Clipboard.SetText("\n<br/>" + _Lutilisateur._nomUser + " " + _Lutilisateur._prenomUser);
                rbMessage.Paste();
            }
            catch (Exception r)
            {
                System.Windows.MessageBox.Show(r.Message);
            }
        }

        /// <summary>
        /// Sends by SMS when btEnvoyer2 is enabled and by e-mail otherwise.
        /// </summary>
        private void btEnvoyeCour_Click(object sender, RoutedEventArgs e)
        {
            if (btEnvoyer2.IsEnabled)
            {
                btEnvoyer2_Click(sender, e);
            }
            else
                btEnvoyerMail_Click(sender, e);
        }

        /// <summary>
        /// Sends the message by SMS to the selected employees, at their ContactEmp number prefixed
        /// with the country's dialling code. Each message costs _nbrSMS SMS (160 characters each)
        /// from the forfait; the remaining forfait is written back to tb_ybnLicence.
        /// </summary>
        private void btEnvoyer2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the mail path, no subject is needed; only a non-empty text after
                // trimming.
                TextRange textRange1 = new TextRange(rbMessage.Document.ContentStart, rbMessage.Document.ContentEnd);
                // The "<br/>" typed for the mail are dropped; the sender's name signs the SMS.
                string _nMessage = textRange1.Text.Replace("<br/>", "").Trim();
                if (!string.IsNullOrEmpty(_nMessage))
                {
                    lstECHEC.Items.Clear();
                    _nMessage = _nMessage + "\n" + tbFrom2.Text;
                    string _mes_NomTo = "", _numero = "", _texte = "", _QuelError = "", _isFail = "";
                    bool _isSmsOK = false;

                    foreach (DataRowView r in dgListe.SelectedItems)
                    {
                        // As for the mail, the module sends only while _larechage exceeds 900.
                        if (_larechage <= 900)
                        {
                            System.Windows.MessageBox.Show("Il vous faut une licence et un contrat de maintenance pour continuer à utiliser ce module!!!", "ConnectM : Envoi SMS", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            // Skips the row but keeps looping, so the notice appears once for each
                            // selected row.
                            continue;
                        }
                        _mes_NomTo = r["NomEmp"] + " " + r["PrenomEmp"];
                        _numero = r["ContactEmp"].ToString().Replace(" ", "").Replace(".", "").Replace("-", "");
                        // "*#" is the recipient-name placeholder, as in the mail.
                        _texte = _nMessage.Replace("*#", _mes_NomTo);
                        // Counts 160-character parts, rounded up: 161 characters give (161 + 159)
                        // / 160 = 2, and 320 give 2, while an empty text would give 0 and is
                        // raised to 1.
                        _nbrSMS = Math.Max(1, (_texte.Length + 159) / 160);
                        // The checks run in order: invalid number, then not enough forfait for
                        // this message's parts, then the gateway call. The forfait is charged only
                        // after a successful send, and continue skips the failure bookkeeping.
                        if (_numero == "" || !_numero.All(char.IsDigit)) { _QuelError = " ||>> Numéro erroné"; }
                        else if (_forfait < _nbrSMS) { _QuelError = " ||>> Forfait SMS épuisé"; }
                        else if (BoozSendSMS(_indicatif + _numero, _texte)) { _forfait -= _nbrSMS; _isSmsOK = true; continue; }
                        else { _QuelError = " ||>> Problème de connexion"; }
                        lstECHEC.Items.Add(_mes_NomTo + _QuelError);
                        _isFail = (_isFail + r["NumMatricule"] + " | " + _mes_NomTo + "\n");
                    }
                    // The label shows the balance after the loop, including rows that were
                    // charged.
                    this.lbForfait.Content = "Forfait : " + this._forfait;

                    // The new balance is saved to the global settings and the ForfaitSMS column
                    // only when at least one SMS went out.
                    if (_isSmsOK)
                    {
                        varsGlobe.ForfaitSMS = _forfait.ToString();
                        Conn.ConnectionString = StrConn;
                        Conn.Open();
                        OleDbCommand myCmd = new OleDbCommand("update tb_ybnLicence set ForfaitSMS = ?", Conn);
                        myCmd.Parameters.AddWithValue("?", _forfait.ToString());
                        myCmd.ExecuteNonQuery();
                        Conn.Close();
                        System.Windows.MessageBox.Show("SMS envoyé avec succès!!!", "ConnectM : Envoi SMS", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    if (!string.IsNullOrEmpty(_isFail))
                    {
                        System.Windows.MessageBox.Show("Le message n'a pas pu être envoyé pour les employés suivant :\n" + _isFail, "ConnectM : Envoi SMS", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        spEchecEvoiMail.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Vous devez saisir un message d'abord !!", "ConnectM : Envoi SMS", System.Windows.MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Closes the connection that may have been opened before the update failed.
                Conn.Close();
                System.Windows.MessageBox.Show(ex.Message, "ConnectM : Envoi SMS", System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Sends one SMS through the gateway set in connexion_data.xml (smsgateway): a GET request
        /// with the number and the text as the query parameters "to" and "text".
        /// </summary>
        private bool BoozSendSMS(string _numero, string _texte)
        {
            try
            {
                // The parameters are joined with "&" when the configured gateway already has a
                // query string and with "?" otherwise, so extra parameters in the gateway setting
                // are kept.
                string _adresse = ConnexionDATA._smsGateway + (ConnexionDATA._smsGateway.Contains("?") ? "&" : "?");
                // Both values are percent-encoded, so a "+" dialling prefix or the line breaks in
                // the text reach the gateway intact.
                _webAd.DownloadString(_adresse + "to=" + Uri.EscapeDataString(_numero) + "&text=" + Uri.EscapeDataString(_texte));
                return true;
            }
            catch (Exception)
            {
                // Any exception, whether network or HTTP, is reported to the caller as false,
                // which it shows as a connection problem.
                return false;
            }
        }

        /// <summary>
        /// An emptied attachment folder is reset to the default in _dossierFileAttach, so the PDF
        /// lookup never runs against an empty path.
        /// </summary>
        private void tbDossier_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(tbDossier.Text))
            {
                tbDossier.Text = _dossierFileAttach;
            }
        }
        #region /*Partie des Badges Professionels!!!*/
        private void btCarte_Click(object sender, RoutedEventArgs e)
        {
            // A card window is opened only when at least one employee is selected.
            int _selectGens = dgListe.SelectedItems.Count;
            if (_selectGens > 0)
            {
                // The window receives the live selection collection and the function text shown in
                // cbFonction.
                Cartes _workCard = new Cartes(dgListe.SelectedItems, this.cbFonction.Text);
                _workCard.Show();
            }
            else
            {
                System.Windows.MessageBox.Show("Vous devez faire une sélection des gens pour qui vous voulez éditer des cartes!!!", "GRH-Salaire+ : Carte", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void tbload_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // If the sender is not a Button, _myButt is null and the exception is swallowed by
                // the empty catch.
                Button _myButt = sender as Button;
                if (_myButt.Name.Contains("hoto"))
                {
                    // When the sender's name contains "hoto", the photo is reset to a default
                    // image chosen from tbSex: "F" selects one file and any other value the other.
                    tbPhotoEmp.Text = tbSex.Text == "F" ? @"Resources\DameToReplace.png" : @"Resources\HomeToReplace.png";
                    this.imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhotoEmp.Text, UriKind.RelativeOrAbsolute));
                }
            }
            catch
            {
            }
        }
        #endregion

        private void cbPriorite_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The three priorities are added once, on the first focus, and BoozSendEmail reads
                // them by their letters "H" and "B".
                if (this.cbPriorite.Items.Count <= 0)
                {
                    this.cbPriorite.Items.Add("Haute");
                    this.cbPriorite.Items.Add("Normale");
                    this.cbPriorite.Items.Add("Basse");
                }
            }
            catch
            {
            }
        }

    }
}
