/*
 * Draws a year's leave planning as a bar chart of twelve month columns and lets the user move
 * employees' leave dates. Each column is a ListView (sp01…sp12) holding one button per employee
 * whose DateCongeEmp falls in that month; a count label (lbM01…lbM12) above it is padded so every
 * column lines up with the numbered scale built in initGraph. Clicking a button opens the
 * single-update panel, and ticking the group box lets buttons be dragged from columns into
 * wpGrpUpdateCong1 so they can all be given one date. Saving writes DateCongeEmp through OleDb,
 * reloads tb_Emp into mesEmp and calls ChrgerPlanif again to rebuild the whole chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Planification.xaml
    /// </summary>
    public partial class Planification : Window
    {
        /// <summary>
        /// Opened only inside btEnregistrer_Click, for the updates and the reload that follows; the
        /// catch there closes it again.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        /// <summary>
        /// The adapter and the data set are reused on every save to refetch tb_Emp after the
        /// update.
        /// </summary>
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsEmp = new DataSet();
        /// <summary>
        /// Employee rows the chart is built from; ChrgerPlanif reads DateSortieEmp, DateCongeEmp,
        /// NumIdent, NumMatricule, NomEmp and PrenomEmp, and a save replaces this table with a
        /// fresh load.
        /// </summary>
        DataTable mesEmp = new DataTable();
        string StrConn = ConnexionDATA._stringCon;
        /// <summary>
        /// Reference date: its year goes into the title, and it is the cutoff for excluding
        /// employees who have left and leave dates after that year.
        /// </summary>
        DateTime _dateRef;
        string _chLogo;
        /// <summary>
        /// Mouse position captured on left button down in a month column, in window coordinates, to
        /// measure drag distance.
        /// </summary>
        Point _point;
        /// <summary>
        /// Only true while the group-update panel is open; sp_PreviewMouseMove starts no drag
        /// otherwise.
        /// </summary>
        bool _canDrag;

        /// <summary>
        /// lesEmp must already hold the employee columns ChrgerPlanif reads; the chart is built
        /// straight away from it, with no database access.
        /// </summary>
        public Planification(DataTable lesEmp, DateTime ldateRef, string chLogo)
        {
            InitializeComponent();
            mesEmp = lesEmp;
            _dateRef = ldateRef;
            _chLogo = chLogo;

            // Header and logo are set first, then the chart is filled.
            LierParam();
            ChrgerPlanif();
        }
        /// <summary>
        /// Fills the header with today's date and the reference year, then loads the logo from the
        /// stored path.
        /// </summary>
        void LierParam()
        {
            lbDateJour.Content = DateTime.Today.ToShortDateString();
            lbTitre.Content = "GRH | PLANIFICATION DES CONGES POUR L’ANNEE : " + _dateRef.Year;
            try
            {
                // Any exception while turning the stored path into an image lands in the catch,
                // which puts a bundled placeholder in its place and asks the user to set the new
                // location in the settings.
                imgLogoS.Source = new BitmapImage(new Uri(_chLogo, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                imgLogoS.Source = new BitmapImage(new Uri(@"Resources\logoToReplace.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.", "Salaire+ : Paramètres"
                  , MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Rebuilds the vertical scale in spNum with one 20-unit label per row, numbered from the
        /// top down. _nombr is the tallest column size; one extra label is added, so with 27 the
        /// scale reads 28- at the top down to 01- at the bottom.
        /// </summary>
        void initGraph(int _nombr)
        {
            try
            {
                // The extra row matches the 20 units each month label keeps for its own count text
                // above the tallest column.
                _nombr++;
                spNum.Children.Clear();
                Label lb;
                int cpt = 0;
                for (int i = 0; i < _nombr; i++)
                {
                    lb = new Label();
                    lb.Height = 20;
                    lb.Width = 39;
                    lb.Padding = new Thickness(0);
                    lb.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lb.Foreground = Brushes.Green;
                    // i counts from the top, so cpt counts down: for _nombr 28, i = 0 gives 28 and
                    // i = 27 gives 1.
                    cpt = _nombr - i;
                    // Numbers below 10 get a leading zero so every label has the same width, e.g.
                    // 7 becomes "07-".
                    lb.Content = cpt > 9 ? cpt + "-" : "0" + cpt + "-";
                    // Inserting at i on a freshly cleared panel is the same as appending, which
                    // keeps the top-down order.
                    spNum.Children.Insert(i, lb);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shortcut for the normal 65-wide chart button.
        /// </summary>
        void formatBouton(Button leBout, string _cod, string _mat, string _nom, Object _dateConges)
        {
            formatBouton(leBout, 65, _cod, _mat, _nom, _dateConges);
        }
        /// <summary>
        /// Styles a button that stands for one employee in a month column and wires it to
        /// btGotCk_Click. The button carries all the state the update panel needs: matricule as
        /// content, name and day as tooltip, the raw leave date in Tag and the identifier inside
        /// Name.
        /// </summary>
        void formatBouton(Button leBout, double _width,string _cod, string _mat, string _nom, Object _dateConges)
        {
            string dayC = "";
            try
            {
                // The date is parsed from its string form in the current culture; if that fails
                // the tooltip just has no day suffix, e.g. "[Le 14 du mois]" for the 14th.
                dayC = " [Le " + DateTime.Parse(_dateConges.ToString()).Day + " du mois]";
            }
            catch (Exception)
            {
            }
            //Default
            leBout.Width = _width;
            leBout.Height = 20;
            leBout.Padding = new Thickness(0);
            leBout.Margin = new Thickness(1, 0, 1, 0);
            leBout.HorizontalContentAlignment = HorizontalAlignment.Center;
            leBout.VerticalContentAlignment = VerticalAlignment.Center;

            leBout.Content = _mat;
            leBout.ToolTip = _nom + dayC;
            // Tag keeps the date text, which btGotCk_Click copies into both date pickers.
            leBout.Tag = _dateConges.ToString();
            // The "bt" prefix is what extraitCode strips later to get NumIdent back for the UPDATE
            // statement.
            leBout.Name = "bt" + _cod;
            leBout.Cursor = Cursors.Hand;

            //viosual
            leBout.Background = Brushes.SkyBlue;
            leBout.BorderBrush = Brushes.LightGreen;
            leBout.BorderThickness = new Thickness(1, 0, 1, 0);
            leBout.Foreground = Brushes.White;

            // Each call makes a new button, and it gets this handler once.
            leBout.Click += btGotCk_Click;
        }
        /// <summary>
        /// Reverses the naming used in formatBouton by dropping the first two characters, so
        /// "bt125" gives "125". A string shorter than two characters makes Remove throw, and the
        /// input is then returned as is.
        /// </summary>
        string extraitCode(string _source)
        {
            string _retour = _source;
            try
            {
                _retour = _source.Remove(0, 2);
            }
            catch (Exception)
            {
            }
            return _retour;
        }

        /// <summary>
        /// Opens the single-update panel for the clicked employee: tooltip and matricule as the
        /// title, the current date in both pickers, and the identifier in lbcode for
        /// btEnregistrer_Click to use.
        /// </summary>
        void btGotCk_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The orange border marks buttons already picked; it stays until the chart is rebuilt.
            btn.BorderBrush = Brushes.Orange;
            lbTitre2.Content = btn.ToolTip + " [" + btn.Content + "]";
            dpDateEncours.Text = btn.Tag.ToString();
            // The new date starts equal to the current one, so saving without changing it rewrites
            // the same date.
            dpNouvelleDate.Text = dpDateEncours.Text;
            lbcode.Content = extraitCode(btn.Name.ToString());
            _blocUpdateCong.Visibility = Visibility.Visible;
        }
        
        /// <summary>
        /// Called when a button is dragged out of a month column. The month comes from the ListView
        /// name, e.g. "sp05" gives Substring(2,2) = "05", i.e. May; that column's label grows by
        /// one 20-unit row and its count drops by one, so the remaining buttons stay aligned with
        /// the scale.
        /// </summary>
        void updateNBr(string _numMois)
        {
            try
            {
                // Relies on the month ListViews being named sp01 to sp12; any other name either
                // fails to parse or falls into default, and both leave the labels untouched.
                int numMois = int.Parse(_numMois.Substring(2, 2));
                int cpt;
                switch (numMois)
                {
                    case 1:
                        lbM01.Height += 20;
                        // The count is read back from the label text set in ChrgerPlanif; that
                        // label only has a number when the column had at least one button.
                        cpt = int.Parse(lbM01.Content.ToString());
                        cpt--;
                        lbM01.Content = cpt.ToString();
                        break;
                    case 2:
                        lbM02.Height += 20;
                        cpt = int.Parse(lbM02.Content.ToString());
                        cpt--;
                        lbM02.Content = cpt.ToString();
                        break;
                    case 3:
                        lbM03.Height += 20;
                        cpt = int.Parse(lbM03.Content.ToString());
                        cpt--;
                        lbM03.Content = cpt.ToString();
                        break;
                    case 4:
                        lbM04.Height += 20;
                        cpt = int.Parse(lbM04.Content.ToString());
                        cpt--;
                        lbM04.Content = cpt.ToString();
                        break;
                    case 5:
                        lbM05.Height += 20;
                        cpt = int.Parse(lbM05.Content.ToString());
                        cpt--;
                        lbM05.Content = cpt.ToString();
                        break;
                    case 6:
                        lbM06.Height += 20;
                        cpt = int.Parse(lbM06.Content.ToString());
                        cpt--;
                        lbM06.Content = cpt.ToString();
                        break;
                    case 7:
                        lbM07.Height += 20;
                        cpt = int.Parse(lbM07.Content.ToString());
                        cpt--;
                        lbM07.Content = cpt.ToString();
                        break;
                    case 8:
                        lbM08.Height += 20;
                        cpt = int.Parse(lbM08.Content.ToString());
                        cpt--;
                        lbM08.Content = cpt.ToString();
                        break;
                    case 9:
                        lbM09.Height += 20;
                        cpt = int.Parse(lbM09.Content.ToString());
                        cpt--;
                        lbM09.Content = cpt.ToString();
                        break;
                    case 10:
                        lbM10.Height += 20;
                        cpt = int.Parse(lbM10.Content.ToString());
                        cpt--;
                        lbM10.Content = cpt.ToString();
                        break;
                    case 11:
                        lbM11.Height += 20;
                        cpt = int.Parse(lbM11.Content.ToString());
                        cpt--;
                        lbM11.Content = cpt.ToString();
                        break;
                    case 12:
                        lbM12.Height += 20;
                        cpt = int.Parse(lbM12.Content.ToString());
                        cpt--;
                        lbM12.Content = cpt.ToString();
                        break;
                    // Names outside 01–12 change nothing.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
           
        }
        /// <summary>
        /// Resets every month label to its one-row base height. ChrgerPlanif adds padding with +=,
        /// so without this reset each reload would stack extra height on top of the last one.
        /// </summary>
        void intiLabelHeight()
        {
            double _height = 20;
            lbM01.Height = _height;
            lbM02.Height = _height;
            lbM03.Height = _height;
            lbM04.Height = _height;
            lbM05.Height = _height;
            lbM06.Height = _height;
            lbM07.Height = _height;
            lbM08.Height = _height;
            lbM09.Height = _height;
            lbM10.Height = _height;
            lbM11.Height = _height;
            lbM12.Height = _height;
        }

        /// <summary>
        /// Rebuilds the whole chart from mesEmp in two passes: first counts the rows per month to
        /// find the tallest column, then for each month clears the column, writes its count, pads
        /// its label and adds one button per row. Any exception is shown in a message box and
        /// leaves the chart as far as it got.
        /// </summary>
        void ChrgerPlanif()
        {
            try
            {
                int max = 0;
                int[] nmbr = new int[12];
                int cpt = 0;
                // Counting every month first is needed because the padding of each column depends
                // on the maximum over all twelve.
                for (int i = 0; i < 12; i++)
                {
                    // A row counts when the employee has no exit date or left after _dateRef, has
                    // a leave date, and that date's year is not after the reference year. Only the
                    // month is compared, so a date of 14/07 in an earlier year still lands in
                    // July. Field<object> gives null for DBNull, and the && order keeps
                    // Field<DateTime> from reading a null column.
                    cpt = (from _cng in mesEmp.AsEnumerable()
                           where (_cng.Field<object>("DateSortieEmp") == null || _cng.Field<DateTime>("DateSortieEmp") > _dateRef)
                            && _cng.Field<object>("DateCongeEmp") != null
                            && _cng.Field<DateTime>("DateCongeEmp").Year <= _dateRef.Year
                            && _cng.Field<DateTime>("DateCongeEmp").Month == i + 1
                           select _cng).Count();
                    nmbr[i] = cpt;
                }
                max = nmbr.Max();
                // The scale never drops below 27 rows, so a sparse year still shows a full-height
                // chart.
                max = max < 27 ? 27 : max;
                initGraph(max);
                // Must come after the scale is built and before the += padding below.
                intiLabelHeight();
                // The current month's header label is shown in orange, all others in green.
                int mois = DateTime.Today.Month;
                lb01.Foreground = mois == 1 ? Brushes.Orange : Brushes.Green;
                lb02.Foreground = mois == 2 ? Brushes.Orange : Brushes.Green;
                lb03.Foreground = mois == 3 ? Brushes.Orange : Brushes.Green;
                lb04.Foreground = mois == 4 ? Brushes.Orange : Brushes.Green;
                lb05.Foreground = mois == 5 ? Brushes.Orange : Brushes.Green;
                lb06.Foreground = mois == 6 ? Brushes.Orange : Brushes.Green;
                lb07.Foreground = mois == 7 ? Brushes.Orange : Brushes.Green;
                lb08.Foreground = mois == 8 ? Brushes.Orange : Brushes.Green;
                lb09.Foreground = mois == 9 ? Brushes.Orange : Brushes.Green;
                lb10.Foreground = mois == 10 ? Brushes.Orange : Brushes.Green;
                lb11.Foreground = mois == 11 ? Brushes.Orange : Brushes.Green;
                lb12.Foreground = mois == 12 ? Brushes.Orange : Brushes.Green;
                
                // Second pass runs the same filter as the first, so each column gets exactly
                // nmbr[i] buttons.
                for (int i = 0; i < 12; i++)
                {
                    var mescongTerms = from _cng in mesEmp.AsEnumerable()
                                       where (_cng.Field<object>("DateSortieEmp") == null || _cng.Field<DateTime>("DateSortieEmp") > _dateRef)
                            && _cng.Field<object>("DateCongeEmp") != null
                            && _cng.Field<DateTime>("DateCongeEmp").Year <= _dateRef.Year
                            && _cng.Field<DateTime>("DateCongeEmp").Month == i + 1
                                       select _cng;
                    // i is zero-based: case 0 fills sp01/lbM01 (January) up to case 11 for
                    // sp12/lbM12 (December).
                    switch (i)
                    {
                        case 0:
                            sp01.Items.Clear();
                            // An empty month shows no number rather than 0; updateNBr can't parse
                            // that, but a month with no buttons never has a button dragged out of
                            // it.
                            lbM01.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            // Label height becomes 20 + (max − count) × 20, e.g. max 27 and 5
                            // leaves gives 20 + 22 × 20 = 460, so label plus five 20-high buttons
                            // fill the same height as the scale.
                            lbM01.Height += (max - nmbr[i]) * 20;
                            // Each button gets NumIdent for its name, NumMatricule as text,
                            // surname and first name for the tooltip, and the raw leave date.
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp01.Items.Add(btna);
                            }
                            break;
                        case 1:
                            sp02.Items.Clear();
                            lbM02.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM02.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp02.Items.Add(btna);
                            }
                            break;
                        case 2:
                            sp03.Items.Clear();
                            lbM03.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM03.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp03.Items.Add(btna);
                            }
                            break;
                        case 3:
                            sp04.Items.Clear();
                            lbM04.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM04.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp04.Items.Add(btna);
                            }
                            break;
                        case 4:
                            sp05.Items.Clear();
                            lbM05.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM05.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp05.Items.Add(btna);
                            }
                            break;
                        case 5:
                            sp06.Items.Clear();
                            lbM06.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM06.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp06.Items.Add(btna);
                            }
                            break;
                        case 6:
                            sp07.Items.Clear();
                            lbM07.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM07.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp07.Items.Add(btna);
                            }
                            break;
                        case 7:
                            sp08.Items.Clear();
                            lbM08.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM08.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp08.Items.Add(btna);
                            }
                            break;
                        case 8:
                            sp09.Items.Clear();
                            lbM09.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM09.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp09.Items.Add(btna);
                            }
                            break;
                        case 9:
                            sp10.Items.Clear();
                            lbM10.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM10.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp10.Items.Add(btna);
                            }
                            break;
                        case 10:
                            sp11.Items.Clear();
                            lbM11.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM11.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp11.Items.Add(btna);
                            }
                            break;
                        case 11:
                            sp12.Items.Clear();
                            lbM12.Content = nmbr[i] > 0 ? nmbr[i].ToString() : "";
                            lbM12.Height += (max - nmbr[i]) * 20;
                            foreach (DataRow _cng in mescongTerms.AsEnumerable())
                            {
                                Button btna = new Button();
                                formatBouton(btna, _cng["NumIdent"].ToString(),
                                    _cng["NumMatricule"].ToString(), _cng["NomEmp"] + " " + _cng["PrenomEmp"],
                                    _cng["DateCongeEmp"]);
                                sp12.Items.Add(btna);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Fonction Bloc 2 (Update)
        /// <summary>
        /// Hides the single-update panel without saving.
        /// </summary>
        private void btQuitF2_Click(object sender, RoutedEventArgs e)
        {
            _blocUpdateCong.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Writes the date picked in dpNouvelleDate, either for the one employee in lbcode or, when
        /// the group box is ticked, for every button in the group list; then reloads tb_Emp and
        /// rebuilds the chart so buttons move to their new month.
        /// </summary>
        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A nullable DateTime with no value gives an empty string here, so the check below
                // skips the save when no date is picked.
                string newDate = dpNouvelleDate.SelectedDate.ToString();
                if (!string.IsNullOrEmpty(newDate))
                {
                    string newCode = Convert.ToString(lbcode.Content);
                    DateTime dateConges = dpNouvelleDate.SelectedDate.Value;
                    // OleDb binds ? placeholders by position, not by name, so the date must be
                    // added before NumIdent in each command.
                    string rqt = "update tb_Emp set DateCongeEmp = ? where NumIdent = ?";

                    Conn.ConnectionString = StrConn;
                    Conn.Open();

                    // In group mode the identifier shown in lbcode is ignored; each button's own
                    // name supplies the code.
                    if (ckbGrpUpdate.IsChecked.Value)
                    {
                        foreach (Object _itm in wpGrpUpdateCong1.Items)
                        {
                            Button btn = _itm as Button;
                            // Buttons in the group list were dragged from month columns, so their
                            // names still hold "bt" plus NumIdent.
                            newCode = extraitCode(btn.Name.ToString());
                            OleDbCommand c = new OleDbCommand(rqt, Conn);
                            c.Parameters.Add("@DateCongeEmp", OleDbType.Date).Value = dateConges;
                            c.Parameters.Add("@NumIdent", OleDbType.VarWChar).Value = newCode;
                            c.ExecuteNonQuery();

                        }
                    }
                    else
                    {
                        // Single update for the identifier that btGotCk_Click put into lbcode.
                        OleDbCommand c = new OleDbCommand(rqt, Conn);
                        c.Parameters.Add("@DateCongeEmp", OleDbType.Date).Value = dateConges;
                        c.Parameters.Add("@NumIdent", OleDbType.VarWChar).Value = newCode;
                        c.ExecuteNonQuery().ToString();
                    }
                    // Rows from the previous load are cleared before Fill, so the table holds only
                    // the fresh result.
                    dsEmp.Clear();
                    // The reload uses the same table with the filter held in varsGlobe._CovEmp,
                    // which decides which employees the rebuilt chart can show.
                    MyAdapter.SelectCommand = new OleDbCommand("select * from tb_Emp where " + varsGlobe._CovEmp, Conn);
                    MyAdapter.Fill(dsEmp, "tb_Emp");
                    // From here on the chart is built from database rows, not from the table
                    // passed to the constructor.
                    mesEmp = dsEmp.Tables["tb_Emp"];
                    Conn.Close();
                    // The connection is closed before the rebuild, since ChrgerPlanif works only
                    // on mesEmp in memory.
                    ChrgerPlanif();
                    MessageBox.Show("Date de congés mise à jour avec succès...", "Salaire+ : Mise à jour base"
                        , MessageBoxButton.OK, MessageBoxImage.Asterisk);

                }
            }
            catch (Exception ex)
            {
                // Closing an OleDbConnection that is already closed does nothing, so this is
                // harmless when Open itself failed.
                Conn.Close();
                MessageBox.Show(ex.Message, "Salaire+ : Mise à jour base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region Fonction Bloc 3 (Grp Update)
        /// <summary>
        /// Entering group mode shows the group panel, turns on dragging and hides the single-update
        /// panel, so only one of the two edit panels is visible.
        /// </summary>
        private void ckbGrpUpdate_Checked(object sender, RoutedEventArgs e)
        {
            _blocGrpUpdateCong.Visibility = Visibility.Visible;
            _canDrag = true;
            _blocUpdateCong.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Closing the group panel also turns dragging off; buttons already in the group list stay
        /// there.
        /// </summary>
        private void btQuitF3_Click(object sender, RoutedEventArgs e)
        {
            _blocGrpUpdateCong.Visibility = Visibility.Hidden;
            _canDrag = false;
        }

        /// <summary>
        /// Accepts a button dragged from a month column and adds that same Button to the group
        /// list.
        /// </summary>
        private void wpGrpUpdateCong1_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Button)))
            {
                // The data object carries the live Button from sp_PreviewMouseMove, not a copy, so
                // its name and tag still identify the employee.
                Button btn = e.Data.GetData(typeof(Button)) as Button;
                ListView itmC = sender as ListView;
                itmC.Items.Add(btn);
            }
        }

        /// <summary>
        /// Refuses data that is not a Button, and a drag whose source is the target itself.
        /// </summary>
        private void wpGrpUpdateCong1_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(Button)) || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Stores where the press happened so the move handler can tell a click from a drag.
        /// </summary>
        private void sp_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _point = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a drag from a month column once the mouse has moved past the system minimum drag
        /// distance with the left button held and group mode on. The button under the mouse is
        /// taken out of its column and its month count adjusted before the drag begins.
        /// </summary>
        private void sp_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (_canDrag)
                {
                    Point currentPosition = e.GetPosition(null);
                    Vector diff = _point - currentPosition;
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        // The system thresholds keep a simple click, which may move by a pixel or
                        // two, from starting a drag.
                        if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                           Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                        {
                            ListView itmC = sender as ListView;
                            // OriginalSource is usually an inner element of the button, so the
                            // visual tree is walked up to its ListViewItem container.
                            ListViewItem li = FindAnchestor<ListViewItem>(((DependencyObject)e.OriginalSource));
                            if (li != null)
                            {
                                // The container is mapped back to the Button that was added to the
                                // ListView's Items in ChrgerPlanif.
                                Button btn = (Button)itmC.ItemContainerGenerator.ItemFromContainer(li);
                                try
                                {
                                    // The count and padding are adjusted before removal; with the
                                    // column name "sp03", March's label grows by 20 and its count
                                    // drops by one.
                                    updateNBr(itmC.Name.ToString());
                                    // A WPF element can have only one parent, so the button leaves
                                    // its month column here before the group list's Drop handler
                                    // adds it.
                                    itmC.Items.Remove(btn);
                                }
                                catch (Exception)
                                {
                                }
                                DataObject dataObject = new DataObject(typeof(Button), btn);
                                DragDrop.DoDragDrop(li, dataObject, DragDropEffects.Move);
                            }
                            else
                            {
                                // Pressing on empty space in the list finds no item and starts no
                                // drag.
                                return;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Walks up the visual tree from current and returns the first element of type T, including
        /// current itself; returns null when the root is reached without a match.
        /// </summary>
        private static T FindAnchestor<T>(DependencyObject current)
       where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        /// <summary>
        /// Toggles the group panel between a narrow collapsed strip and its full width, using the
        /// "-" or "+" on the button as the current state.
        /// </summary>
        private void btMaxiF3_Click(object sender, RoutedEventArgs e)
        {
            // "-" means expanded, so this branch collapses the panel, hides the delete and clear
            // buttons with zero width and shows "+".
            if (btMaxiF3.Content.ToString().Contains("-"))
            {
                _blocGrpUpdateCong.Width = 80;
                wpGrpUpdateCong0.Width = 70;
                btMaxiF3.Content = "+";
                lbTitre3.Width = 10;
                lbtrait3.Width = 0;
                wpGrpUpdateCong1.Width = 67;
                btSuppr.Width = 0;
                btClear.Width = 0;
            }
            else
            {
                _blocGrpUpdateCong.Width = 458;
                wpGrpUpdateCong0.Width = 455;
                btMaxiF3.Content = "-";
                lbTitre3.Width = 260;
                lbtrait3.Width = 455;
                wpGrpUpdateCong1.Width = 450;
                btSuppr.Width = 60;
                btClear.Width = 70;
            }
        }

        /// <summary>
        /// Any mouse release over the group panel sets the expanded widths again and shows "-".
        /// </summary>
        private void _blocGrpUpdateCong_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                _blocGrpUpdateCong.Width = 458;
                btMaxiF3.Content = "-";
                lbTitre3.Width = 260;
                lbtrait3.Width = 455;
                wpGrpUpdateCong1.Width = 450;
                btSuppr.Width = 60;
                btClear.Width = 70;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); ;
            }
        }

        /// <summary>
        /// Removes the selected buttons from the group list only; they go back to a month column
        /// only when ChrgerPlanif rebuilds the chart after a save.
        /// </summary>
        private void btSuppr_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Always removes the first selected item, because each removal shrinks
                // SelectedItems, and enumerating it while removing would fail.
                while (wpGrpUpdateCong1.SelectedItems.Count > 0)
                    wpGrpUpdateCong1.Items.Remove(wpGrpUpdateCong1.SelectedItems[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); ;
            }
        }

        /// <summary>
        /// Empties the group list; the month counts lowered while dragging are not raised again
        /// until the next rebuild.
        /// </summary>
        private void btClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                wpGrpUpdateCong1.Items.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); ;
            }
        }
        #endregion
    }
}
