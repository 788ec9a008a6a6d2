/*
 * Copies the amounts typed in the window's "other amounts" panels into string arrays, and finds
 * the automatic-advantage row for one employee code. ReccupereData fills parallel value/Tag arrays
 * for indemnities and deductions and records where certain variable indemnities sit. RecupAvtgAuto
 * filters mesAvtg and sets _IsavtgForEmp and _avtgForEmp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
	{
	public partial class TraitSalaire : Window
		{
		#region Fonctions
			private void ReccupereData()
				{
				// Each panel child must be a WrapPanel holding a TextBox at the expected index,
				// with a Tag set; otherwise the exception is shown and the arrays stay partly
				// filled.
				try
					{
					#region variable
						int countFix = spAutIdFix.Children.Count;
						int countVar = spAutIdVar.Children.Count;
						int countRet = spAutRet.Children.Count;

						// Fixed and variable indemnities share one array, variable rows after
						// fixed ones: with 2 fixed and 3 variable rows, variable row 0 lands at
						// index 2.
						_autresIndem = new string[ countFix + countVar ];
						_varIndem = new string[ countFix + countVar ];

						_autresRetenu = new string[ countRet ];
						_varRetenu = new string[ countRet ];

						WrapPanel _wPanel;
						TextBox _txt;
					#endregion variable
					
					#region Indemnité
						int _iPos = 0;
							
						// fixe
						for ( int i = 0; i < countFix; i++ )
							{
							_wPanel = spAutIdFix.Children[i] as WrapPanel;
							_txt = _wPanel.Children[5] as TextBox;

							// The decimal comma becomes a dot, so "12,5" is stored as "12.5".
							_autresIndem[ _iPos ] = _txt.Text.Replace( "," , "." );
							_varIndem[ _iPos ] = _txt.Tag.ToString();
							
							_iPos++;

							}// fin for autres Indem fix
						
						// variable
						for ( int i = 0; i < countVar; i++ )
							{
							_wPanel = spAutIdVar.Children[i] as WrapPanel;
							_txt = _wPanel.Children[5] as TextBox;

							_autresIndem[ _iPos ] = _txt.Text.Replace( "," , "." );
							_varIndem[ _iPos ] = _txt.Tag.ToString();

							// récupère montant cng
							_txt = _wPanel.Children[3] as TextBox;
							// The label TextBox is child 3. When several labels match, the last
							// match's position is kept. When none match, the position field keeps
							// its earlier value.
							if ( _txt.Text.ToUpper().Contains( "CONG" ) )
								{
								posiCNG = _iPos;
								}

							// récupère montant 13M
							if ( _txt.Text.ToUpper().Contains( "TREIZ" ) )
								{
								posi13M = _iPos;
								}

							// récupère montant gratif
							if ( _txt.Text.ToUpper().Contains( "GRATIFI" ) )
								{
								posiGRT = _iPos;
								}

							_iPos++;

							}// fin for autres Indem var
					#endregion Indemnité

					#region Retenu
						for ( int i = 0; i < countRet; i++ )
							{
							_wPanel = spAutRet.Children[i] as WrapPanel;
							_txt = _wPanel.Children[4] as TextBox;

							_autresRetenu[ i ] = _txt.Text.Replace( "," , "." );
							_varRetenu[ i ] = _txt.Tag.ToString();

							}// fin for autres retenu
					#endregion Retenu
					}// fin try

				catch (Exception _e)
					{
					MessageBox.Show( _e.Message, "Salaire+ : Autres", MessageBoxButton.OK, MessageBoxImage.Error );
					}
				return;
				
				} // fin reccupere Data

			private void RecupAvtgAuto( string _codeEmp )
				{
				try
					{
					// When this flag is false, _IsavtgForEmp and _avtgForEmp are left unchanged.
					if(_IsavtgAuto)
						{
						var requete = from _avtg in mesAvtg.AsEnumerable() where _avtg.Field<object>(_nomCol ).ToString()== _codeEmp select _avtg;

						_IsavtgForEmp = ( requete.Count()>0 )?true:false;
						if(_IsavtgForEmp)
						{
						// When several rows match, _avtgForEmp ends up holding the last one.
						foreach (DataRow _recup in requete)
							{
							_avtgForEmp = _recup;
							}
						}
						}
						}
					catch (Exception ex)
						{
						MessageBox.Show(ex.Message);
						}
					return;
					}// fin Rec avtg auto
		#endregion Fonctions
		} // end partial

}
