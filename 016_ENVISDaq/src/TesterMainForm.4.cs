using DevExpress.XtraEditors;
using ENVIS.Business.Communication;
using ENVIS.BusLib.Cache;
using ENVIS.BusLib.Transitions.Base;
using ENVIS.BusLib.Types;
using ENVIS.Communication;
using ENVIS.Daq.Activity;
using ENVIS.Daq.Activity.Communication;
using ENVIS.Daq.Activity.States;
using ENVIS.DataServices.DataTransformers;
using ENVIS.Facade.Communication;
using ENVIS.Model.Communication;
using ENVIS.Model.Preboot;
using ENVIS.Resources;
using QUADETOR;
using QUADETOR.Collections;
using QUADETOR.Communication;
using QUADETOR.DataAccess;
using QUADETOR.GUILib;
using QUADETOR.Json;
using QUADETOR.Threading;
using QUADETOR.Types;
using log4net;
using Resources;
using System;
using System.Windows.Forms;

namespace ENVIS.Daq
{
    public partial class TesterMainForm : XtraForm, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// Result record for one device under test; the form keeps one per device it collects from.
        /// </summary>
        public class Test_SMM_Data
        {
            public DeviceUrl devUrl = null;
            /// <summary>
            /// Defaults to false, so a result only counts as passed once a test sets it.
            /// </summary>
            public Boolean OK = false;
            /// <summary>
            /// Starts as true, so a new record counts as finished until a test explicitly marks it
            /// as still running.
            /// </summary>
            public Boolean Dokonceno = true;

            public Test_SMM_Data()
            { }
        }

        #region Private variables

        // -------------------------------------------------------------------------------------------------
        protected static readonly ILog log = LogManager.GetLogger(typeof (TesterMainForm));

        private delegate void DisconnectDelegate();

        /// <summary>
        /// Delegate signatures for marshalling UI updates back onto the form's thread through
        /// Invoke.
        /// </summary>
        private delegate void delegat(float str);
        private delegate void displayMessageDelegate(string message);
        /// <summary>
        /// The show and question delegates return the DialogResult, so a caller on another thread
        /// still gets the user's answer.
        /// </summary>
        private delegate DialogResult showMessageDelegate(string message);
        private delegate DialogResult showQuestionDelegate(string message, string caption);

        #endregion // Private variables

    } // Daq.TesterMainForm
} // ENVIS.Daq
