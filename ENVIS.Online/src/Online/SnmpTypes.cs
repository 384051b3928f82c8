/*
 * Numeric codes used in SNMP messages: data type tags, error-status values and generic trap types.
 */
namespace ENVIS.Online
{
    public enum DataType : int
    {
        /// <summary>
        /// 255 lies outside the listed tag values, so it cannot collide with a real type.
        /// </summary>
        Invalid = 255,
        Integer32 = 2,
        DisplayString = 3,
        OctetString = 4,
        Null = 5,
        ObjectIdentifier = 6,
        Sequence = 48,
        IPAddress = 64,
        Counter32 = 65,
        TimeTicks = 67,
        NetworkAddress = 69,
        TrapV1Pdu = 164,
        GetRequestPDU = 160,
        GetResponsePDU = 162,
        SetRequestPDU = 163,
    }

    /// <summary>
    /// SNMPv1 error-status codes; 0 means the request succeeded.
    /// </summary>
    public enum Errors : int
    {
        NoError = 0,
        MsgToLrgToTrans = 1,
        NmOfReqObjNotFound = 2,
        ReqNotMatch = 3,
        SetReadOnly = 4,
        GeneralError = 5,
    }

    /// <summary>
    /// SNMPv1 generic trap codes; 6 means the trap is identified by its enterprise-specific code.
    /// </summary>
    public enum GenericStatus : int
    {
        ColdStart = 0,
        WarmStart = 1,
        LinkDown = 2,
        LinkUp = 3,
        AuthenticationFailure = 4,
        EgpNeighborLoss = 5,
        EnterpriseSpecific = 6,
    }
}
