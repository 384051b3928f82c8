/*
 * Base class that keeps the Service passed at construction and gives subclasses a shared lock
 * object.
 */
using ENVIS.Model;
using Meziantou.Framework;
using Meziantou.Framework.Win32;

namespace ENVIS.Business
{
    public class GSMModemProtocol
    {
        /// <summary>
        /// Protected, so only derived classes can create an instance.
        /// </summary>
        protected GSMModemProtocol(Service parameters)
        {
            Service = parameters;
        }


        #region Public/virtual members.

        /// <summary>
        /// Set only by the constructor; the private setter keeps outside code from replacing it.
        /// </summary>
        public Service Service { get; private set; }

        #endregion Public/virtual members.

        #region Protected members.

        // Gets the synchronization root object.
        protected object SyncRoot { get; } = new object();

        #endregion Protected members.
    }
}
