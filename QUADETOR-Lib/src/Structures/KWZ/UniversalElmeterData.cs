using System;
using System.Collections.Generic;
using QUADETOR.Lib;

namespace QUADETOR.Structures.KWZ
{
    /// <summary>
    /// Energy registers of a meter read over Modbus as a stored description (DataSource) tells:
    /// current month, last month and total, each with import, export, capacitive and inductive
    /// values per tariff, and the same groups for their time stamps (_T).
    /// </summary>
    [Serializable]
    public class UniversalElmeterData
    {
        public const int GroupSize = 16;

        public DataSource Source;
        public Group CM = new Group();
        public Group LM = new Group();
        public Group Tot = new Group();
        public Group CM_T = new Group();
        public Group LM_T = new Group();
        public Group Tot_T = new Group();
        public GroupIO IO = new GroupIO();

        public UniversalElmeterData()
        {
        }

        public UniversalElmeterData(DataSource Sdata)
        {
            Source = Sdata;
        }

        public bool isCM() { return CM.HasValues() || CM_T.HasValues(); }
        public bool isLM() { return LM.HasValues() || LM_T.HasValues(); }
        public bool isTot() { return Tot.HasValues() || Tot_T.HasValues(); }

        /// <summary>
        /// Whether any per-phase group (CM, LM, Tot) holds a value.
        /// </summary>
        public bool isPhase() { return PhaseCount() > 0; }

        /// <summary>
        /// Whether any per-tariff group (CM_T, LM_T, Tot_T) holds a value.
        /// </summary>
        public bool isTariff() { return TariffCount() > 0; }

        /// <summary>
        /// Rows to show per phase: one past the highest index any per-phase group holds a value at.
        /// </summary>
        public int PhaseCount() { return Math.Max(CM.Count(), Math.Max(LM.Count(), Tot.Count())); }

        /// <summary>
        /// Rows to show per tariff: one past the highest index any per-tariff group holds a value at.
        /// </summary>
        public int TariffCount() { return Math.Max(CM_T.Count(), Math.Max(LM_T.Count(), Tot_T.Count())); }

        /// <summary>
        /// Inputs and outputs (bit masks), the input counters and the analog (frequency) input.
        /// </summary>
        [Serializable]
        public class GroupIO
        {
            public int Inputs;
            public int Outputs;
            public int[] Counter = new int[4];
            public int Analog;
        }

        /// <summary>
        /// Values of one register group, indexed by phase or tariff; NaN until read.
        /// </summary>
        [Serializable]
        public class Group
        {
            public float[] I = NaNs();
            public float[] E = NaNs();
            public float[] C = NaNs();
            public float[] L = NaNs();

            public bool HasValues() { return Count() > 0; }

            /// <summary>
            /// One past the highest index holding a value in any of the arrays.
            /// </summary>
            public int Count()
            {
                int n = 0;
                foreach (float[] a in new float[][] { I, E, C, L })
                    for (int i = 0; a != null && i < a.Length; i++)
                        if (!float.IsNaN(a[i]) && i + 1 > n)
                            n = i + 1;
                return n;
            }

            private static float[] NaNs()
            {
                float[] a = new float[GroupSize];
                for (int i = 0; i < a.Length; i++) a[i] = float.NaN;
                return a;
            }
        }

        /// <summary>
        /// Description of a meter: identification, transformer ratios and the register blocks to
        /// read (stored as XML).
        /// </summary>
        [Serializable]
        public class DataSource
        {
            public enum EInformation
            {
                None,
                Modbus,
                RAM,
                Constants,
            }

            public enum EDestination
            {
                None,
                SerialNumber,
                ObjectName,
                MeasureName,
                DeviceAddress,
                Time,
                CM,
                LM,
                Tot,
                CM_T,
                LM_T,
                Tot_T,
                CurrentMeterDataGroup,
                CurrentMeterConsumptionGroup,
                CumulativeDataGroup,
                CumulativeConsumptionGroup,
                LastBillDataGroup,
                LastBillDataConsumptionGroup,
                IOGroup,
            }

            public enum EDestinationType
            {
                None,
                Common,
                Import,
                Export,
                Capacitive,
                Inductive,
                ImportAddend,
                ExportAddend,
                Loss,
                EnergyInput,
                FrequencyInput,
                Inputs,
                Outputs,
            }

            /// <summary>
            /// One value inside a block: its register offset, conversion and destination.
            /// </summary>
            [Serializable]
            public class Element
            {
                public int RelativeAddr;
                public PropBuildDesc.EConversionType convert;
                public EDestination destGroup;
                public EDestinationType destGroupType;
                public int index;

                public Element()
                {
                }

                public Element(int RelativeAddr, EDestination destGroup, EDestinationType destGroupType, int index, PropBuildDesc.EConversionType convert)
                {
                    this.RelativeAddr = RelativeAddr;
                    this.destGroup = destGroup;
                    this.destGroupType = destGroupType;
                    this.index = index;
                    this.convert = convert;
                }
            }

            /// <summary>
            /// One read: Modbus function, first register and register count, with a scale k.
            /// </summary>
            [Serializable]
            public class DataGroup
            {
                public EInformation DataType;
                public int fnc;
                public int StartAddr;
                public int Count;
                public float k = 1;
                public List<Element> items = new List<Element>();
            }

            public string Name = "";
            public string MeasureName = "";
            public string ObjectName = "";
            public int PropsType;
            public int DeviceType;
            public int SerialNumber;
            public bool Identification;
            public int MTN = 1;
            public int MTP = 1;
            public int MTNn = 1;
            public int MTPn = 1;
            public List<DataGroup> list = new List<DataGroup>();
        }
    }
}
