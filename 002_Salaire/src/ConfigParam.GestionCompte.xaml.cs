using System.Windows;
using System.Windows.Input;

namespace Salaire_
{
    /// <summary>
    /// Hors de la compilation (README) : gestionnaires KeyUp de ConfigParam.Vue.xaml.cs qui appellent
    /// GetCompte, defini nulle part, sur des elements que la vue n'a pas.
    /// </summary>
    public partial class ConfigParam : Window
    {
        #region Gestion Compte Bancaire

        /// <summary>
        /// Every key release in these fields runs GetCompte again.
        /// </summary>
        private void tbNomGetCompte_KeyUp(object sender, KeyEventArgs e)
        {
            GetCompte();
        }

        private void tbNumeroCompteBank_KeyUp(object sender, KeyEventArgs e)
        {
            GetCompte();
        }

        private void tbBanque_KeyUp(object sender, KeyEventArgs e)
        {
            GetCompte();
        }

        private void tbTypeSpecifi3_KeyUp(object sender, KeyEventArgs e)
        {
            GetCompte();
        }

        private void tbTypeSpecifi4_KeyUp(object sender, KeyEventArgs e)
        {
            GetCompte();
        }
        
        #endregion
    }
}
