/*
 * Talks to a device over a serial line with text commands. CreateDeviceUrl chooses the port for
 * the calls that follow, reusing one already created for the same port name or creating and
 * remembering a new one. Open, Comunicate and Close then act on that current port, and Comunicate
 * reads a reply line only for commands ending in '?'.
 */
using QUADETOR.Communication;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace QUADETOR.Lib {
    public class DeviceRequest {
        private int DeviceAddress = 1;

        public void CreateDeviceUrl(string portName, int portSpeed, int dataBits, int Timeout, int DeviceAddress) {
            // Shortcut that uses no parity and one stop bit.
            CreateDeviceUrl(portName, portSpeed, Parity.None, dataBits, StopBits.One, Timeout, DeviceAddress);
        }

        public void CreateDeviceUrl(string portName, int portSpeed, Parity parity, int dataBits, StopBits stopBits, int Timeout, int DeviceAddress) {
            this.DeviceAddress = DeviceAddress;
            // A port already in the list is reused as it is, so the speed, parity, data bits and
            // timeout passed now do not change it. DeviceAddress is stored in either case.
            foreach (MyDevice dev in deviceList) {
                if (dev.device.ComName == portName) {
                    serialPort = dev.serialPort;
                    return;
                }
            }
            MyDevice myDevice = new MyDevice();
            myDevice.device = new DeviceUrl("Com://" + portName + ":" + portSpeed.ToString() + "/" + DeviceAddress.ToString());
            myDevice.serialPort = new SerialPort(portName, portSpeed, parity, dataBits, stopBits);
            myDevice.serialPort.ReadTimeout = Timeout;
            myDevice.serialPort.WriteTimeout = Timeout;
            deviceList.Add(myDevice);
            serialPort = myDevice.serialPort;
        }

        public class MyDevice {
            public DeviceUrl device;
            public SerialPort serialPort;
        }
        private List<MyDevice> deviceList = new List<MyDevice>();
        private SerialPort serialPort;

        private int ReadTimeout = 4000;
        private int WriteTimeout = 4000;


        public DeviceRequest(int Timeout) {
            ReadTimeout = Timeout;
            WriteTimeout = Timeout;
        }

        /// <summary>
        /// Je-li zavřen zákaznický port, otevře jej
        /// </summary>
        public void Open() {
            // serialPort is assigned only in CreateDeviceUrl, which must run before this.
            if (serialPort.IsOpen == false) {
                serialPort.Open();
            }
        }

        /// <summary>
        /// Uzavře zákaznický port
        /// </summary>
        public void Close() {
            if (serialPort != null) {
                serialPort.Close();
            }
        }

        /// <summary>
        /// Odeslání požadavku na zákaznický port a návrat odpovědi
        /// Je-li v řetězci na konci otazník, metoda čte odpověď
        /// </summary>
        /// <param name="s">Požadavek</param>
        public string Comunicate(string s) {
            // Errors come back as text rather than exceptions: "Zadna Odpoved" when the read fails
            // or times out, "Nejde Zapsat" when clearing or writing fails, and "Necekam Odpoved"
            // for commands that are not queries.
            string odpoved = "";
            try {
                // Trimming first means a trailing space cannot hide the final '?'.
                s = s.Trim();
                // Clearing both buffers keeps bytes left over from an earlier exchange from being
                // read as this reply.
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.WriteLine(s);

                // test zda čeka odpověd
                if ((s.Length > 0) && (s[s.Length - 1] == '?')) {    // Za '?' je odpověd !!
                    try {
                        odpoved = serialPort.ReadLine();
                    }
                    catch {
                        odpoved = "Zadna Odpoved";
                    }
                } else {
                    odpoved = "Necekam Odpoved";
                }
            }
            catch {
                odpoved = "Nejde Zapsat";
            }
            // ReadLine stops at the newline and keeps any '\r' before it, so carriage returns are
            // stripped here.
            odpoved = odpoved.Trim(new char[] { '\r' });
            return odpoved;
        }
    }
}
