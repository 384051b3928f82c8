namespace ENVIS.Online
{
    /// <summary>
    /// ASN.1/BER type tags of the SNMP structure of management information (RFC 1155), as the
    /// agent's encoder (SNMPLogic) writes them.
    /// </summary>
    public enum SMI : byte
    {
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Sequence = 0x30,
        IpAddress = 0x40,
        Counter32 = 0x41,
        Timeticks = 0x43,
    }

    /// <summary>
    /// BER type tags the agent's decoder (SNMPMain) checks in a received request.
    /// </summary>
    public enum EncodedDataType : byte
    {
        Int32 = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        OID = 0x06,
        Sequence = 0x30,
    }
}
