/*
 * Returns false for blank input, for a failed match, and for a match that runs longer than 250 ms.
 */
using System;
using System.Text.RegularExpressions;

namespace Salaire_
{
    /// <summary>
    /// Checks the e-mail addresses typed in the mailing forms.
    /// </summary>
    public class RegexUtilities
    {
        public bool IsValidEmail(string strIn)
        {
            if (string.IsNullOrWhiteSpace(strIn))
                return false;
            try
            {
                return Regex.IsMatch(strIn.Trim(), @"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,.]{2,}$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
