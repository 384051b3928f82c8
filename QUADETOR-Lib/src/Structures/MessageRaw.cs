namespace QUADETOR.Structures
{
    /// <summary>
    /// Unframed bytes sent and received as they are (keep-alive and passthrough traffic).
    /// </summary>
    public class MessageRaw : ByteArray
    {
        public MessageRaw(byte[] bytes) : base(bytes)
        {
        }
    }
}
