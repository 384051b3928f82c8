/*
 * Wraps one DeviceRequest with a 4000 ms timeout to open a serial link, track whether it is
 * connected, and pass text commands through to it. Connect must succeed before Comunicate is used;
 * on any failure Connect logs the exception, closes the port and returns false.
 */
using log4net;
using System;
using QUADETOR.Communication;
using System.IO.Ports;
using System.Data.SqlClient;

namespace NovarKalibrator.Structures
{
    public class CMKalibrator
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(CMKalibrator));
        private DeviceUrl deviceUrl;
        private DeviceRequest DevRequest = new DeviceRequest(4000);

        public bool Connected = false;

        public void CreateDeviceUrl(string Com, int Speed)
        {
            int Address = 1;
            deviceUrl = null;
            try
            {
                deviceUrl = new DeviceUrl("Com://" + Com + ":" + Speed + "/" + Address);
            }
            catch
            {
                deviceUrl = null;
            }
        }

        public bool Connect(string Com, int Speed)
        {
            try
            {
                DevRequest.CreateDeviceUrl(Com, Speed, Parity.None, 8, StopBits.One, 4000, 1);
                DevRequest.Open();
                Connected = true;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                Connected = false;
                Disconnect();
                return false;
            }
        }

        public void Disconnect()
        {
            DevRequest.Close();
            Connected = false;
        }

        public string Comunicate(string s)
        {
            return DevRequest.Comunicate(s);
        }
    }
}
