/*
 * Turns a pay-slip number into the previous one by subtracting one from a plain or prefixed number
 * string, and reports failures in a message box.
 */
#pragma warning disable 1591


namespace Salaire_ {
    using System;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    

    /// <summary>
    /// Cloture
    /// </summary>
    public partial class Cloture : System.Windows.Window, System.Windows.Markup.IComponentConnector {
      public string DecrementNum(string lenum)
      {
        string NumEnsuivant = "";
        try
        {
          if (IsNumeric(lenum))
          {
            NumEnsuivant = (int.Parse(lenum) - 1).ToString();
            // Keeps the result at zero or above: "0" would give "-1", which is replaced by "0".
            NumEnsuivant = (NumEnsuivant=="-1") ? "0" : NumEnsuivant;
          }
          else
          {
            int _schars =0;
            int _tchars = lenum.Length;
            foreach (char c in lenum) {
              if (!Char.IsDigit(c)) { _schars++; }
            }
            // The count of non-digits is used as the prefix length, so "BP12" gives "BP" plus 11,
            // that is "BP11".
            NumEnsuivant = lenum.Substring(0, _schars) + (int.Parse(lenum.Substring(_schars, _tchars - _schars)) - 1).ToString();
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, "Salaire+ : Bulettin précédent",MessageBoxButton.OK,MessageBoxImage.Hand);
        }

        // Still empty if parsing threw.
        return NumEnsuivant;
      }
    }
}

#pragma warning restore 1591
