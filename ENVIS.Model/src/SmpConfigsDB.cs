namespace ENVIS.Model {
    using System;
    using QUADETOR.Structures;
    using DevExpress.Xpo;

    public class SmpConfigsDB : QuadetorStructure {
        int _Id;
        SmpConfigDB _config;
        SmpArcConfigDB _arcConfig;
        SmpInstallConfigDB _installConfig;
        SmpOutputConfigDB _outputConfig;
        SmpPQSettingsDB _pqSetting;
        SmpElectricityMeterConfigDB _jaltaroTarif;

        NovPCTypeDB _novPCType;
        [Key(true)]
        public int Id {
            get { return _Id; }
            set { SetPropertyValue<int>("Id", ref _Id, value); }
        }
        public SmpConfigDB config {
            get { return _config; }
            set { _config = value; }
        }
        public SmpArcConfigDB arcConfig {
            get { return _arcConfig; }
            set { SetPropertyValue<SmpArcConfigDB>("arcConfig", ref _arcConfig, value); }
        }

        public SmpInstallConfigDB installConfig {
            get { return _installConfig; }
            set { _installConfig = value; }
        }

        public SmpOutputConfigDB outputConfig {
            get { return _outputConfig; }
            set { _outputConfig = value; }
        }

        public SmpPQSettingsDB pqSetting {
            get { return _pqSetting; }
            set { _pqSetting = value; }
        }

        public SmpElectricityMeterConfigDB jaltaroTarif {
            get { return _jaltaroTarif; }
            set { _jaltaroTarif = value; }
        }
        public NovPCTypeDB novPCType {
            get { return _novPCType; }
            set { _novPCType = value; }
        }
        /// <summary>
        /// True only when installConfig exists and the low four bits of MeasureMethod are 3 or 4;
        /// for example, 0x13 masks to 3 and gives true.
        /// </summary>
        public bool isDeltaAron {
            get {
                if (installConfig != null) {
                    int measureMethod = installConfig.MeasureMethod & 0xF;
                    if (measureMethod == 3 || measureMethod == 4) return true;
                }
                return false;
            }
        }

        public SmpConfigsDB(SmpArcConfigDB arcConfig,
            SmpConfigDB config,
            SmpInstallConfigDB installConfig,
             SmpOutputConfigDB outputConfig,
             SmpPQSettingsDB pqSetting,
            SmpElectricityMeterConfigDB jaltaroTarif,
            NovPCTypeDB novPCType,
            Session session)
            : base(session) {
            this._arcConfig = arcConfig;
            this._config = config;
            this._jaltaroTarif = jaltaroTarif;
            this._installConfig = installConfig;
            this._outputConfig = outputConfig;
            this._pqSetting = pqSetting;
            _novPCType = novPCType;
        }

        public SmpConfigsDB(Session session)
            : base(session) {
        }


        /// <summary>
        /// Binds the object to XPO's default session.
        /// </summary>
        public SmpConfigsDB()
            : base(Session.DefaultSession) {
        }

        public SmpConfigsDB(ByteArray structure, Session session)
            : base(session) {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure) {
            try {
                // Rewinds the reader so parsing always starts at byte 0, whatever was read
                // earlier.
                structure.counter = 0;
                ushort len = structure.read_u16_BE();
                // A length of 0 leaves the block null; otherwise exactly that many bytes are
                // handed to the block's own parsing constructor.
                arcConfig = len == 0 ? null : new SmpArcConfigDB(structure.read_ByteArray(len), Session);
                len = structure.read_u16_BE();
                installConfig = len == 0 ? null : new SmpInstallConfigDB(structure.read_ByteArray(len), Session);
                len = structure.read_u16_BE();
                config = len == 0 ? null : new SmpConfigDB(structure.read_ByteArray(len), Session);
                len = structure.read_u16_BE();
                pqSetting = len == 0 ? null : new SmpPQSettingsDB(structure.read_ByteArray(len), Session);
                len = structure.read_u16_BE();
                outputConfig = len == 0 ? null : new SmpOutputConfigDB(structure.read_ByteArray(len), Session);
                len = structure.read_u16_BE();
                jaltaroTarif = len == 0 ? null : new SmpElectricityMeterConfigDB(structure.read_ByteArray(len), Session);
                // novPCType is read only when at least two bytes remain, so a stream that ends
                // after jaltaroTarif still parses and leaves novPCType unchanged.
                if (structure.bytes.Length - structure.counter >= 2) {
                    len = structure.read_u16_BE();
                    _novPCType = len == 0 ? null : new NovPCTypeDB(structure.read_ByteArray(len), Session);
                }
            }
            catch (Exception ex) {
                // Any parse error is logged and swallowed; blocks read before the failure keep
                // their new values and later ones keep their old values.
                log.Error("Error while read Configs from byteArray",ex);

            }
        }

        public override ByteArray toByteArray() {
            // novPCType stays out of this array so it can be appended only when present; each of
            // the six listed blocks is always written, a null one as length 0.
            QuadetorStructure[] structures = new QuadetorStructure[] { arcConfig, installConfig,config,pqSetting,
            outputConfig,jaltaroTarif};
            // For measure methods 3 or 4 (the isDeltaAron test), bit 7 (128) is set in six
            // arcConfig fields. This changes the live arcConfig object, not just the output bytes.
            if (arcConfig != null && installConfig != null) {
                int measureMethod = installConfig.MeasureMethod & 0xF;
                if (measureMethod == 3 || measureMethod == 4) {
                    arcConfig.pwr |= 128;
                    arcConfig.pwrfh |= 128;
                    arcConfig.var |= 128;
                    arcConfig.varfh |= 128;
                    arcConfig.D |= 128;
                    arcConfig.VA |= 128;
                }
            }
            ByteArray result = new ByteArray(new byte[0]);
            ByteArray arrayStruct;
            ByteArray arrayLen;
            // For example, a 10-byte block is emitted as 00 0A followed by its 10 bytes.
            foreach (QuadetorStructure str in structures) {
                arrayStruct = str == null ? new ByteArray(new byte[0]) : str.toByteArray();
                arrayLen = new ByteArray(2);
                // A block must stay within 65535 bytes to fit the 16-bit length.
                arrayLen.append_u16_BE((ushort)arrayStruct.bytes.Length);
                result += (arrayLen + arrayStruct);
            }
            // Written only when set, so a null novPCType gives a stream ending after jaltaroTarif,
            // which fromByteArray accepts.
            if (_novPCType != null) {
                arrayStruct = _novPCType.toByteArray();
                arrayLen = new ByteArray(2);
                arrayLen.append_u16_BE((ushort)arrayStruct.bytes.Length);
                result += (arrayLen + arrayStruct);
            }
            return result;
        }

    }
}
