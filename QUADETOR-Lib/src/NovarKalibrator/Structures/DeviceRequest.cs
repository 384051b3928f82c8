/*
 * Keeps one SerialPort per port name and sends text lines to the selected one. CreateDeviceUrl
 * picks or creates the port, so it must run before Open or Comunicate; later calls with the same
 * name reuse the earlier port with its first settings. Comunicate writes a trimmed line and reads
 * a reply only for commands ending in '?', returning a fixed text instead of throwing on failure.
 */
using QUADETOR.Communication;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Ports;

namespace NovarKalibrator.Structures
{
    public class DeviceRequest
    {
        private int DeviceAddress = 1;
        private List<MyDevice> deviceList = new List<MyDevice>();
        private SerialPort serialPort;
        private int ReadTimeout = 4000;
        private int WriteTimeout = 4000;

        public void CreateDeviceUrl(string portName, int portSpeed, Parity parity, int dataBits, StopBits stopBits, int Timeout, int DeviceAddress)
        {
            this.DeviceAddress = DeviceAddress;
            foreach (var device in deviceList)
            {
                // Matched by name only, so the speed, parity, timeout and other settings passed
                // here are ignored for a port already listed.
                if (device.device.ComName == portName)
                {
                    // Port already created
                    serialPort = device.serialPort;
                    return;
                }
            }
            MyDevice MyDevice = new MyDevice();
            MyDevice.device = new DeviceUrl("Com://" + portName + ":" + portSpeed + "/" + DeviceAddress);
            MyDevice.serialPort = new SerialPort(portName, portSpeed, parity, dataBits, stopBits);
            MyDevice.serialPort.ReadTimeout = Timeout;
            MyDevice.serialPort.WriteTimeout = Timeout;
            deviceList.Add(MyDevice);
            serialPort = MyDevice.serialPort;
        }

        public DeviceRequest(int Timeout) {
            ReadTimeout = Timeout;
            WriteTimeout = Timeout;
        }
        public void Open()
        {
            if (!serialPort.IsOpen) serialPort.Open();
        }
        public void Close()
        {
            if (serialPort != null) serialPort.Close();
        }

        public string Comunicate(string s)
        {
            string odp="";

            try
            {
                s = s.Trim();
                // Stale bytes are dropped first so the line read below answers this command, not
                // an earlier one.
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.WriteLine(s);
                if ((s.Length > 0) && (s[s.Length-1]=='?'))
                {
                    try
                    {
                        odp = serialPort.ReadLine();
                    }
                    catch
                    {
                        odp = "Zadna Odpoved";
                    }
                }
                else
                    odp = "Necekam Odpoved";
            }
            catch
            {
                odp = "Nejde Zapsat";
            }

            // Strips carriage returns left when the device ends replies with CR before the newline
            // that ReadLine splits on.
            odp = odp.Trim(new char[]{'\r'});
            return odp;
        }

    }
}
