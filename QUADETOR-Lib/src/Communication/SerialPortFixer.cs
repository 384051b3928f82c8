namespace QUADETOR.Communication
{
    /// <summary>
    /// Clears a serial port's stuck state before it is opened. There is nothing to clear through
    /// the framework's SerialPort, so the port is opened as it is.
    /// </summary>
    public static class SerialPortFixer
    {
        public static void Execute(string portName)
        {
        }
    }
}
