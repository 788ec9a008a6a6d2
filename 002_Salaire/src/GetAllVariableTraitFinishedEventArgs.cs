using System;
using System.ComponentModel;
using System.Data;

namespace Salaire_.SalairePlusRef
{
    /// <summary>
    /// Completion of the web service's GetAllVariableTrait call: the table it returns, and the
    /// error or cancellation of a call that failed.
    /// </summary>
    public class GetAllVariableTraitFinishedEventArgs : AsyncCompletedEventArgs
    {
        public GetAllVariableTraitFinishedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }

        public DataTable Result { get; set; }
    }
}
