/*
 * Builds the parameter window ConfigParam. It first loads the XAML, then fills the T_Param table
 * of the dataset held in the window resources, then attaches the handlers for navigation, single
 * fields, numeric input on the SMTP port, and drag and drop. InitializeComponent has to come
 * first, because every control field and the "salaireDataSet" resource used afterwards come from
 * the XAML. Several groups of text boxes share one TextChanged or drag handler. A shared handler
 * can tell its boxes apart only through its sender argument, so adding a box to a group needs no
 * new method.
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
    /// Hors de la compilation (README) : le constructeur de ConfigParam.xaml.cs, remplace par celui
    /// de ConfigParam.Chargement.xaml.cs. Il lit un SalaireDataSet type et branche des gestionnaires qui
    /// n'existent nulle part.
    /// </summary>
    public partial class ConfigParam : Window
    {
        #region Main Methode

        /// <summary>
        /// The constructor does all the window setup. It has no try block, so any exception from
        /// the XAML, the resource lookup or the database fill stops construction and no window is
        /// created.
        /// </summary>
        public ConfigParam()
        {
            // This creates the named control fields such as tbTypeData and btSuivant, and the
            // window resources. The code below dereferences those fields without checks, so it
            // must run after this call.
            InitializeComponent();
            
            // A width of 0 keeps the box in the visual tree, so FindName and any bindings on it
            // still work, but nothing of it shows.
            this.tbTypeData.Width = 0;
           // The indexer takes the dataset instance declared in the window resources, which is the
           // one XAML bindings can reach, and does not build a new one. For a missing key the
           // indexer returns null and the cast of null succeeds, so the failure would only appear
           // at sl.T_Param below.
           SalaireDataSet sl = (SalaireDataSet)this.Resources["salaireDataSet"];
           // The adapter is local and is used only for this one fill. It is not kept for later
           // saves.
           SalaireDataSetTableAdapters.T_ParamTableAdapter tparam = new SalaireDataSetTableAdapters.T_ParamTableAdapter();
            // Fill loads the rows of T_Param into the resource dataset, so anything bound to
            // sl.T_Param sees them. A database error here escapes the constructor.
            tparam.Fill(sl.T_Param);

            //Navigation
            this.btSuivant.Click += btSuivant_OnClick;
            // Previous record, the counterpart of btSuivant just above.
            this.btPrecedent.Click += btPrecedent_OnClick;
            // The new-entry button gets its own handler, apart from the next/previous pair.
            this.btNewOn.Click += btNewOn_OnClick;

            // From here on, each single field gets its own TextChanged handler. No other control
            // shares these handlers.
            this.tbCheminLogo.TextChanged += tbCheminLogo_TextChanged;
            this.tbExercice.TextChanged += tbExercice_TextChanged;
            this.tbNomPrime.TextChanged += tbNomPrime_TextChanged;
            this.tbCompteSB.TextChanged += tbCompteSB_TextChanged;
            this.tbSignPreparePar.TextChanged += tbSignPreparePar_TextChanged;
            this.tbSignRevuPar.TextChanged += tbSignRevuPar_TextChanged;
            this.tbSignAprouvPar1.TextChanged += tbSignAprouvPar1_TextChanged;
            this.tbSignAprouvPar2.TextChanged += tbSignAprouvPar2_TextChanged;
            // The surcharge rate box has its own handler, separate from the rates in the D-G-M
            // rows wired in the loop below.
            this.tbTauxMajoration.TextChanged += tbTauxMajoration_TextChanged;
            // This is a ComboBox, so the event is SelectionChanged and not TextChanged.
            this.cbTypeList.SelectionChanged += cbTypeList_SelectionChanged;
            this.tbChargeProf.TextChanged += tbChargeProf_TextChanged;
            this.tbAbatExpat.TextChanged += tbAbatExpat_TextChanged;
            // PreviewTextInput runs before the typed text enters the box, so the shared
            // CommonEvent validator can refuse a character by marking the event handled. Text
            // pasted or set from code does not pass through this event.
            this.tbPortSMTP.PreviewTextInput += CommonEvent.NumberValidationTextBox_KeyDown;
            //Methode pour le controle du D-G-M dans la page de configuration
            //D-G-M
            for (int x = 0; x < 10; x++)
            {
                ((TextBox)this.FindName("tbDT" + (x + 1))).TextChanged += ConfigParam_TextChanged;
                ((TextBox)this.FindName("tbFT" + (x + 1))).TextChanged += ConfigParam_TextChanged;
                ((TextBox)this.FindName("tbTT" + (x + 1))).TextChanged += ConfigParam_TextChanged;
                ((TextBox)this.FindName("tbDT" + (x + 1))).TextChanged += ConfigParam_TextChanged;
                ((TextBox)this.FindName("tbFT" + (x + 1))).TextChanged += ConfigParam_TextChanged;
                ((TextBox)this.FindName("tbTT" + (x + 1))).TextChanged += ConfigParam_TextChanged;

                ((TextBox)this.FindName("tbDT" + (x + 1))).DragEnter += ConfigParam_DragEnter;
                ((TextBox)this.FindName("tbFT" + (x + 1))).DragEnter += ConfigParam_DragEnter;
                ((TextBox)this.FindName("tbTT" + (x + 1))).DragEnter += ConfigParam_DragEnter;
                ((TextBox)this.FindName("tbDT" + (x + 1))).DragEnter += ConfigParam_DragEnter;
                ((TextBox)this.FindName("tbFT" + (x + 1))).DragEnter += ConfigParam_DragEnter;
                ((TextBox)this.FindName("tbTT" + (x + 1))).DragEnter += ConfigParam_DragEnter;

                ((TextBox)this.FindName("tbDT" + (x + 1))).DragOver += ConfigParam_DragOver;
                ((TextBox)this.FindName("tbFT" + (x + 1))).DragOver += ConfigParam_DragOver;
                ((TextBox)this.FindName("tbTT" + (x + 1))).DragOver += ConfigParam_DragOver;
                ((TextBox)this.FindName("tbDT" + (x + 1))).DragOver += ConfigParam_DragOver;
                ((TextBox)this.FindName("tbFT" + (x + 1))).DragOver += ConfigParam_DragOver;
                ((TextBox)this.FindName("tbTT" + (x + 1))).DragOver += ConfigParam_DragOver;

                ((TextBox)this.FindName("tbDT" + (x + 1))).Drop += ConfigParam_Drop;
                ((TextBox)this.FindName("tbFT" + (x + 1))).Drop += ConfigParam_Drop;
                ((TextBox)this.FindName("tbTT" + (x + 1))).Drop += ConfigParam_Drop;
                ((TextBox)this.FindName("tbDT" + (x + 1))).Drop += ConfigParam_Drop;
                ((TextBox)this.FindName("tbFT" + (x + 1))).Drop += ConfigParam_Drop;
                ((TextBox)this.FindName("tbTT" + (x + 1))).Drop += ConfigParam_Drop;
             }         // Methode pour le controle du comptabilite dans la page de configuration
            //Abattement
            for (int cgh = 0; cgh < 12; cgh++)
            {
                ((TextBox)this.FindName("tbComptePrime")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteIndem")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteHeure")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteAutreAvan")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteAvance")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteSB")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteSecu")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbCompteImpot")).TextChanged += tbComptePrime_TextChanged;
                ((TextBox)this.FindName("tbAbatCharge" + cgh)).TextChanged += tbComptePrime_TextChanged;

                ((TextBox)this.FindName("tbComptePrime")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteIndem")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteHeure")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteAutreAvan")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteAvance")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteSB")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteSecu")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbCompteImpot")).DragEnter += tbComptePrime_DragEnter;
                ((TextBox)this.FindName("tbAbatCharge" + cgh)).DragEnter += tbComptePrime_DragEnter;

                ((TextBox)this.FindName("tbComptePrime")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteIndem")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteHeure")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteAutreAvan")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteAvance")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteSB")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteSecu")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbCompteImpot")).DragOver += tbComptePrime_DragOver;
                ((TextBox)this.FindName("tbAbatCharge" + cgh)).DragOver += tbComptePrime_DragOver;

                ((TextBox)this.FindName("tbComptePrime")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteIndem")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteHeure")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteAutreAvan")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteAvance")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteSB")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteSecu")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbCompteImpot")).Drop += tbComptePrime_Drop;
                ((TextBox)this.FindName("tbAbatCharge" + cgh)).Drop += tbComptePrime_Drop;
            }
            // The account add button is wired after the loops, once every account box already has
            // its handlers.
            this.btAjoutCompte.Click += btAjoutCompte_OnClick;
            // The three other-benefit label boxes share one handler, so a change in any of them
            // runs the same code.
            this.tbAffAutreAvan1.TextChanged += tbAffAutreAvan1_TextChanged; ;
            this.tbAffAutreAvan2.TextChanged += tbAffAutreAvan1_TextChanged; ;
            this.tbAffAutreAvan3.TextChanged += tbAffAutreAvan1_TextChanged; ;
            // The advance label box is alone, with its own handler.
            this.tbAffAvance.TextChanged += tbAffAvance_TextChanged;
            // The four overtime label boxes, 1 to 4, share the handler named after box 1.
            this.tbAffHeureSup1.TextChanged += tbAffHeureSup1_TextChanged;
            this.tbAffHeureSup2.TextChanged += tbAffHeureSup1_TextChanged;
            this.tbAffHeureSup3.TextChanged += tbAffHeureSup1_TextChanged;
            this.tbAffHeureSup4.TextChanged += tbAffHeureSup1_TextChanged;
            // The three tax-withholding label boxes, P1 to P3, share one handler.
            this.tbAffITSRetenuEmpP1.TextChanged += tbAffITSRetenuEmpP1_TextChanged;
            this.tbAffITSRetenuEmpP2.TextChanged += tbAffITSRetenuEmpP1_TextChanged;
            this.tbAffITSRetenuEmpP3.TextChanged += tbAffITSRetenuEmpP1_TextChanged;
            // Eight boxes share this handler: the employee (Emp) and employer (Pat) contribution
            // labels for P1 to P4.
            this.tbAffCRetenuEmpP1.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuPatP1.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuEmpP2.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuPatP2.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuEmpP3.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuPatP3.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuEmpP4.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            this.tbAffCRetenuPatP4.TextChanged += tbAffCRetenuEmpP1_TextChanged;
            // Only boxes 3 and 4 are wired to this handler. The other allowance label boxes get no
            // handler in this constructor.
            this.tbAffIndem3.TextChanged += tbAffIndem3_TextChanged;
            this.tbAffIndem4.TextChanged += tbAffIndem3_TextChanged;
        }

        #endregion
    }
}
