using DevExpress.Xpo;

namespace QUADETOR.Structures.KM_GPRS
{
    /// <summary>
    /// An AT command passed through to a modem as text; rcv holds the reply after delay ms.
    /// </summary>
    [NonPersistent]
    public class ATcommandMessage : QuadetorStructure
    {
        public string cmd;
        public int delay;
        public string rcv;

        public ATcommandMessage() { }

        public ATcommandMessage(string cmd, int delay)
        {
            this.cmd = cmd;
            this.delay = delay;
        }

        public override void fromByteArray(ByteArray structure)
        {
            rcv = structure == null || structure.bytes == null ? null : System.Text.Encoding.ASCII.GetString(structure.bytes);
        }

        public override ByteArray toByteArray()
        {
            return new ByteArray(System.Text.Encoding.ASCII.GetBytes(cmd ?? ""));
        }
    }

    /// <summary>
    /// A GPRS module block kept as the device sends it (configuration, status, numbers, commands,
    /// auto-scan type); the derived classes name which.
    /// </summary>
    [NonPersistent]
    public abstract class GPRSBlock : QuadetorStructure
    {
        public ByteArray data;

        public GPRSBlock() { }

        public GPRSBlock(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            data = structure;
        }

        public override ByteArray toByteArray()
        {
            return data;
        }
    }

    [NonPersistent]
    public class GPRSConfig : GPRSBlock
    {
        public GPRSConfig() { }
        public GPRSConfig(ByteArray structure) : base(structure) { }
        public GPRSConfig(ByteArray structure, GPRSConfig request) : base(structure) { }
    }

    [NonPersistent]
    public class GPRSStatus : GPRSBlock
    {
        public GPRSStatus() { }
        public GPRSStatus(ByteArray structure) : base(structure) { }
    }

    [NonPersistent]
    public class GPRSnr : GPRSBlock
    {
        public GPRSnr() { }
        public GPRSnr(ByteArray structure) : base(structure) { }
    }

    [NonPersistent]
    public class GPRSCommandModule : GPRSBlock
    {
        public GPRSCommandModule() { }
        public GPRSCommandModule(ByteArray structure) : base(structure) { }
    }

    [NonPersistent]
    public class ASCType : GPRSBlock
    {
        /// <summary>
        /// Seconds the gateway stays in scan mode after a request (the scan resends its request
        /// every third of it).
        /// </summary>
        public byte ASModeRefreshTime = 30;
        /// <summary>
        /// Delay after synchronisation, in units of 15 s.
        /// </summary>
        public byte ASAfterSynchroDelayTime = 4;

        public ASCType() { }
        public ASCType(ByteArray structure) : base(structure) { }
    }
}
