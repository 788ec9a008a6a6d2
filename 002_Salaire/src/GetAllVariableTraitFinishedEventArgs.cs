using System;
using System.Data;

namespace Salaire_.SalairePlusRef
{
    /// <summary>
    /// Completion of the web service's GetAllVariableTrait call: the table it returns.
    /// </summary>
    public class GetAllVariableTraitFinishedEventArgs : EventArgs
    {
        public DataTable Result { get; set; }
    }
}
