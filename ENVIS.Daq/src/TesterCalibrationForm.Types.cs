/*
 * Declares nested helper types for the calibration form: an id-and-name pair that displays as its
 * name, small structs that bundle a form or config reference with an index or with measured values
 * into one value, enums for calibration modes and languages, and delegate signatures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
//
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
//
using DevExpress.XtraEditors;



namespace ENVIS.Daq
{
	public partial class TesterCalibrationForm : XtraForm
    {
		public partial class CPCalibrate
		{
			public CPCalibrate()
			{
			}
		}

        #region Calibration Programs

        private class EVDARIAIid
        {
            public int id;
            public string Name;

            public EVDARIAIid(int id, string Name)
            {
                this.id = id;
                this.Name = Name;
            }

            /// <summary>
            /// Returns only Name, so any control or string conversion that calls ToString shows the
            /// name, while id stays available on the object.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// LayoutKind.Auto lets the runtime reorder fields, so this struct and the two below cannot
        /// be marshaled to unmanaged code.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
         private struct FormIndexState
         {
             public TesterCalibrationForm form;
             public int index;
         }
        [StructLayout(LayoutKind.Auto)]
        private struct ConfigIndexState
        {
            public UniversalConfigs universalConfigs;
            public int index;
        }
        [StructLayout(LayoutKind.Auto)]
        private struct ActDataState
        {
            public List<TupleS<string, string>> list;
            public TesterCalibrationForm form;
            public object sender;
            public float Unom;
            public SmpActDataC ActDataC;
        }
        #endregion
        private enum EcalT { Kalibrace, IO, DefaultConfig, Protokol };
		private enum Elang { EN, CZ, RU };

        #region Delegates
        delegate void SetStateDelegate(Boolean Connect);
        delegate void SimpleDelegate();
		delegate void SimpleDelegate2(LabelControl l, String text);
        #endregion
    }
}
