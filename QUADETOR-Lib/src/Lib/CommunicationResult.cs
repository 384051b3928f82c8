/*
 * Carries the outcome of a connection as a result kind, an integer error code and a handled flag.
 * Initialize puts all three back to their defaults, and SetErrcode stores the code and marks the
 * kind as errcode.
 */
using QUADETOR.Types;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Trida pro predavani vysledku vsech typu pripojeni
    /// </summary>
    public class CommunicationResult
    {
        public enum EResult
        {

            none = 0,

            ok = 1,

            errcode = 2,

            error = 3,

            encryption = 4,
            authentification = 5
        }

        public EResult Result = EResult.none;

        public int errcode = 0;

        public bool handled = false;

        public void Initialize()
        {
            Result = EResult.none;
            errcode = 0;
            handled = false;
        }

        public void SetErrcode(int errcode)
        {
            Result = EResult.errcode;
            this.errcode = errcode;
            // Code 8 is the only code with its own kind, so SetErrcode(8) leaves errcode 8 but
            // sets Result to authentification.
            if(errcode == 8)
            {
                Result = EResult.authentification;
            }
        }

        public void SetHandled(bool handled)
        {
            this.handled = handled;
        }

        public void SetResult(EResult Result)
        {
            this.Result = Result;
        }
    }
}
