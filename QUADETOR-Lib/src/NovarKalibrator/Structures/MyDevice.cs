/*
 * Pairs a device URL with the serial port created for it.
 */
using log4net;
using QUADETOR.Communication;

namespace NovarKalibrator.Structures
{
  public class MyDevice {
    public DeviceUrl device;
    public System.IO.Ports.SerialPort serialPort;
  }
}
