/*
 * Holds part of TesterMainForm's state: a nested holder pairing a DeviceUrl with two result flags,
 * one logger shared across the class, and delegate types whose signatures fit a no-argument
 * disconnect call, a message display taking a string, and a question returning a DialogResult.
 */
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.DataAccess;
using QUADETOR.GUILib;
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
        /// Fresh instances start with no device, OK set to false and Dokonceno set to true.
        /// </summary>
        public class Test_SMM_Data
        {
            public DeviceUrl devUrl = null;
            public Boolean OK = false;
            public Boolean Dokonceno = true;

            public Test_SMM_Data()
            { }
        }

        #region Private variables

        // -------------------------------------------------------------------------------------------------
        protected static readonly ILog log = LogManager.GetLogger(typeof (TesterMainForm));

        private delegate void DisconnectDelegate();

        private delegate void displayMessageDelegate(string message);
        private delegate DialogResult showQuestionDelegate(string message, string caption);

        #endregion // Private variables

    } // Daq.TesterMainForm
} // ENVIS.Daq
