/*
 * Static wiring that connects a single MQTT client to the file saver. Start creates the manager
 * and saver once, gets or reuses a Server, subscribes it to one topic per GUID, routes its device
 * events into MQTTfileSave.AddDevice and connects with reconnect enabled. It then starts the saver
 * if it is not already running. Stop closes all connections and the saver.
 */
using System;

namespace QUADETOR.Lib
{
    public static class StandaloneMQTT
    {
        private static MQTTmanager mqtt;
        private static MQTTfileSave mfs;
        private static MQTTmanager.Server ms;

        public static bool Started;

        /// <summary>
        /// Started stays true even if the saver refuses to start, so a later call skips client
        /// setup and only retries the saver. Returns false when the saver fails or an exception is
        /// logged.
        /// </summary>
        public static bool Start(MQTTparams p)
        {
            try
            {
                if (!Started)
                {
                    if (mqtt == null)
                        mqtt = new MQTTmanager();

                    if (mfs == null)
                        mfs = new MQTTfileSave();

                    ms = mqtt.AddClient(p.ClientID, p.Client_user, p.Client_pass, p.Broker, p.BrokerPort);
                    // Clearing first makes the topics match p.guidList exactly. Each GUID becomes
                    // the topic "QUADETOR/" followed by the GUID.
                    ms.ListSubscribe.Clear();

                    foreach (string s in p.guidList)
                    {
                        ms.AddSubscribe("QUADETOR/" + s);
                    }

                    // Clearing first means only this handler receives events, even when AddClient
                    // returned an existing Server.
                    ms.ClearServerEvent();
                    ms.ServerEvent += ms_ServerEvent;

                    // The returned task is not awaited. Connection progress arrives only through
                    // the state events.
                    ms.Connect(true);

                    Started = true;
                }

                if (!mfs.Started)
                {
                    return mfs.Start(p);
                }

                return Started;
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Only UPM events carry a device, and all other event types are ignored.
        /// </summary>
        private static void ms_ServerEvent(MQTTmanager.Server.EventClass e)
        {
            if (e.typeOfEvent != MQTTmanager.Server.Eevent.UPM)
                return;

            mfs.AddDevice(e.device);
        }

        /// <summary>
        /// Started is reset even when closing throws, so the next Start rebuilds the client setup.
        /// </summary>
        public static void Stop()
        {
            if (!Started)
                return;

            try
            {
                mqtt.Close();
                mfs.Close();
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }

            Started = false;
        }
    }
}
