/*
 * Derives, stores and checks a machine identity number built from network adapter hardware
 * addresses, and converts 16-byte license keys to and from dashed hex text.
 * CheckUniqueAndSetToRegistry is the entry point. It moves any older stored copy into internal.i
 * under LicFolder and keeps the stored number only if IsAuthentic finds a current adapter matching
 * one of its halves. Otherwise it builds a new number from GetMacs and writes it encrypted. The
 * result lands in the shared static UniqueNumber, while GetUniqueNumber reads the file directly
 * without checking it. File helpers log and swallow errors, reporting failure as null.
 */
using QUADETOR.Lib;
using QUADETOR.Structures.NodeDelegates;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace QUADETOR.Remoting.Structures
{
    public class Fce
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(Fce));
        /// <summary>
        /// Set only by the CheckUniqueAndSetToRegistry methods, either decrypted from the stored
        /// copy or freshly built; stays 0 if they have not run, found no usable adapter, or failed.
        /// </summary>
        public static UInt64 UniqueNumber = 0;
        /// <summary>
        /// Directory holding the internal.i identity file (and the older internal name);
        /// WriteFileBytes creates it on first write.
        /// </summary>
        public static string LicFolder = SystemInfo.GetPathWithCompanyName(Environment.SpecialFolder.CommonApplicationData) + "\\License";
        /// <summary>
        /// Single shared instance that performs every DecrypNew and EncryptLicenseNew call on the
        /// stored number.
        /// </summary>
        private static EncryptDecryptLicense LicenseEncrDecr = new EncryptDecryptLicense();

        /// <summary>
        /// BitConverter.ToString gives "AA-BB-CC-DD-…" and the loop deletes every other dash,
        /// leaving groups of two bytes. Each removal shifts the rest left by one, so the next dash
        /// to drop is 5 characters on, not 6. For 16 bytes the loop removes at 2, 7, 12 … 37
        /// (stopping before 39), leaving eight 4-character groups such as "AABB-CCDD-…". Null gives
        /// an empty string.
        /// </summary>
        public static string LicenseKeyToString(byte[] a)
        {
            if (a == null)
                return string.Empty;

            string s = BitConverter.ToString(a);

            for (int i = 2; i < (a.Length * 2 + a.Length / 2 - 1); i += 4, i++)
                s = s.Remove(i, 1);

            return s;
        }

        /// <summary>
        /// Inverse of LicenseKeyToString: dashes anywhere are ignored and exactly 32 hex digits
        /// must remain, parsed pairwise into 16 bytes. Wrong length, a non-hex pair, or a null key
        /// (Replace throws and is caught) set errcode to 1 and return null; on success errcode is
        /// not touched, so it keeps whatever the caller put in it.
        /// </summary>
        public static byte[] StringToLicenseKey(string key, ref int errcode)
        {
            try
            {
                key = key.Replace("-", "");
                if (key.Length != 32)
                {
                    errcode = 1;
                    return null;
                }

                byte[] bajt = new byte[key.Length / 2];

                for (int i = 0; i < bajt.Length; i++)
                {
                    string str = key.Substring(i * 2, 2);
                    // Invariant-culture hex parsing accepts either letter case; a non-hex pair
                    // throws FormatException, which the catch below turns into errcode 1.
                    bajt[i] = byte.Parse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                }

                return bajt;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                errcode = 1;
            }

            return null;
        }

        /// <summary>
        /// Decrypts the stored bytes, reads the first 8 as a UInt64 and splits it at six decimal
        /// digits into an upper part (value / 1,000,000) and a lower part (value minus that times
        /// 1,000,000), the two slots filled when the number is built. Returns true if any adapter's
        /// checksum equals either part, so one original adapter still present is enough.
        /// GetMacs(false) accepts every adapter GetMacs(true) would, so an adapter used to build
        /// the number still qualifies even if it is now down.
        /// </summary>
        private static bool IsAuthentic(byte[] bajt)
        {
            log.Debug("D11");
            List<byte[]> macs = GetMacs(false);
            log.Debug("D12");
            byte[] b = LicenseEncrDecr.DecrypNew(bajt);
            log.Debug("D13");
            UInt64 olduqval = BitConverter.ToUInt64(b, 0);
            log.Debug("D14");
            UInt64 oldval = olduqval / 1000000;
            UInt64 newval = olduqval - (oldval * 1000000);
            log.Debug("D15 " + macs.Count.ToString());
            for (int i = 0; i < macs.Count; i++)
            {
                // Checksum of one address: the last three bytes summed, times 1000, plus the first
                // three bytes summed; each sum is 0–765. Example: 00-11-22-33-44-55 gives
                // 0x55+0x44+0x33 = 204 and 0x22+0x11+0x00 = 51, so 204051.
                UInt64 val = Convert.ToUInt64(((macs[i][5] + macs[i][4] + macs[i][3]) * 1000 + (macs[i][2] + macs[i][1] + macs[i][0])));
                if (val == oldval || val == newval)
                {
                    return true;
                }
                log.Debug("D16");
            }

            log.Debug("D17");
            return false;
        }



        /// <summary>
        /// Returns the number stored in internal.i with no authenticity check, or 0 when the file
        /// is absent or unreadable; it neither reads nor updates UniqueNumber.
        /// </summary>
        public static UInt64 GetUniqueNumber()
        {
            log.Debug("X");
            byte[] bajt = null;

            bajt = ReadFileBytes(LicFolder + "\\internal.i");

            log.Debug("Z");
            if (bajt == null)
            {
                return 0;
            }
            log.Debug("L");
            byte[] b = LicenseEncrDecr.DecrypNew(bajt);
            log.Debug("F");
            UInt64 olduqval = BitConverter.ToUInt64(b, 0);
            log.Debug("K");

            return olduqval;
        }

        /// <summary>
        /// 8-byte form of GetUniqueNumber in BitConverter's platform byte order; 0 is treated as no
        /// stored number and gives null.
        /// </summary>
        public static byte[] GetUniqueNumberByte()
        {
            UInt64 res = GetUniqueNumber();
            if (res == 0)
                return null;
            try
            {
                return BitConverter.GetBytes(res);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Migration runs before the authenticity check so that the check sees whichever stored
        /// copy exists. A stored number that fails the check, or no stored number at all, leads to
        /// a new one overwriting internal.i. Any exception is logged and leaves UniqueNumber as it
        /// was.
        /// </summary>
        public static void CheckUniqueAndSetToRegistry()
        {
            try
            {

                byte[] b = null;
                log.Debug("A");
                try
                {
                    // Renames the older file only when internal.i is absent and internal exists; a
                    // failed move is logged and the method carries on.
                    if (!File.Exists(LicFolder + "\\internal.i"))
                    {
                        if (File.Exists(LicFolder + "\\internal"))
                            File.Move(LicFolder + "\\internal", LicFolder + "\\internal.i");
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                log.Debug("B");
                if (File.Exists(LicFolder + "\\internal.i"))
                {
                    log.Debug("B2");

                    // The file copy takes precedence, and the internal2 value is removed so only
                    // the file copy remains; errors from that removal are ignored.
                    b = ReadFileBytes(LicFolder + "\\internal.i");
                    log.Debug("B3");
                    try
                    {
                        RegENVIS.RemoveValue("ENVIS.Online Client", "internal2");
                    }
                    catch
                    {

                    }
                    log.Debug("C");
                }
                else
                {
                    log.Error("converting ENVIS serial number");
                    // No file: fall back to the RegENVIS value internal2, copy it into internal.i
                    // and then remove it there.
                    b = RegENVIS.Read("ENVIS.Online Client", "internal2", b);
                    if (b != null)
                    {
                        WriteFileBytes(LicFolder + "\\internal.i", b);
                        RegENVIS.RemoveValue("ENVIS.Online Client", "internal2");
                    }
                    else
                    {
                        log.Error("Creating ENVIS serial number");
                    }
                }



                if (b != null)
                {
                    log.Debug("D");
                    /* step 2a ak je registerOk -> nastavi sa static premenna a konci */
                    if (IsAuthentic(b))
                    {
                        log.Debug("D1");

                        // Decrypted again because IsAuthentic returns only a bool; the first 8
                        // bytes become UniqueNumber.
                        byte[] bb = LicenseEncrDecr.DecrypNew(b);
                        log.Debug("D2");
                        UniqueNumber = BitConverter.ToUInt64(bb, 0);
                        log.Debug("D3");

                        return;
                    }
                    else
                    {
                        log.Error("License not authentic");
                        log.Debug("E");
                    }
                }

                // New numbers use the stricter filter, which excludes inactive, loopback, tunnel
                // and name-matched virtual adapters; list order decides which two adapters are
                // packed.
                List<byte[]> macs = GetMacs(true);
                log.Debug("F");
                if (macs != null)
                {
                    if (macs.Count > 0)
                    {
                        int i = 0;
                        UInt64 val = 0;

                        // Packs at most two checksums into one decimal number: the first times
                        // 10^6 fills the upper six digits, the second times 10^0 the lower six,
                        // matching the split in IsAuthentic. Example: checksums 204051 and 100200
                        // give 204051100200.
                        for (i = 0; i < macs.Count; i++)
                        {
                            if (i >= 2)
                                break;

                            int g = (macs[i][5] + macs[i][4] + macs[i][3]) * 1000 + (macs[i][2] + macs[i][1] + macs[i][0]);
                            val += Convert.ToUInt64(g * Math.Pow(10, 6 - 6 * i));
                        }

                        // With one adapter the loop exits with i == 1, so the lower six digits get
                        // the filler rr*1000 + (999 - rr), rr in 0–998; rr = 123 gives 123876, for
                        // 204051123876 in total.
                        if (i < 2)
                        {
                            Random r = new Random();
                            int rr = r.Next(999);

                            val += Convert.ToUInt64(rr * 1000 + (999 - rr));
                        }

                        UniqueNumber = val;

                        // Stored only encrypted; WriteFileBytes swallows errors, so a failed write
                        // still sets UniqueNumber for this run, but the next run finds no file and
                        // builds a number again.
                        byte[] bb = LicenseEncrDecr.EncryptLicenseNew(val);

                        WriteFileBytes(LicFolder + "\\internal.i", bb);

                        log.Error("ENVIS serial number created");
                    }
                    else
                    {
                        log.Error("HW id error..");
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the file if it exists; errors are logged, not thrown.
        /// </summary>
        public static void RemoveFile(String file)
        {
            try
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Null means either an absent file or a read error, and callers cannot tell which.
        /// </summary>
        public static byte[] ReadFileBytes(String file)
        {
            try
            {
                if (File.Exists(file))
                    return File.ReadAllBytes(file);
                else
                    return null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Creates the parent directory first, because LicFolder may not exist on first use;
        /// failures are logged and the caller gets no signal.
        /// </summary>
        public static void WriteFileBytes(String file, byte[] y)
        {
            try
            {
                string directory = Path.GetDirectoryName(file);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                File.WriteAllBytes(file, y);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Variant that keeps the number only in the RegENVIS value internal2: an inauthentic value
        /// is deleted before a new one is built, and adapters come from the looser GetMacs(false)
        /// filter. Packing of two checksums and the random filler match the file-based method.
        /// </summary>
        public static void CheckUniqueAndSetToRegistry_old()
        {
            try
            {
                byte[] b = null;

                /*step 1 nacitanie z registrov */
                b = RegENVIS.Read("ENVIS.Online Client", "internal2", b);

                if (b != null)
                {
                    /* step 2a ak je registerOk -> nastavi sa static premenna a konci */
                    if (IsAuthentic(b))
                    {
                        UniqueNumber = BitConverter.ToUInt64((LicenseEncrDecr.DecrypNew(b)), 0);

                        return;
                    }
                    else
                        RegENVIS.RemoveValue("ENVIS.Online Client", "internal2");
                }

                /*step 3 - nacitanie z mac + zapiise do regstrov a static premennej */
                List<byte[]> macs = GetMacs(false);
               
                if (macs != null)
                {
                    if (macs.Count > 0)
                    {
                        int i = 0;
                        UInt64 val = 0;

                        for (i = 0; i < macs.Count; i++)
                        {
                            if (i >= 2)
                                break;

                            int g = (macs[i][5] + macs[i][4] + macs[i][3]) * 1000 + (macs[i][2] + macs[i][1] + macs[i][0]);
                            val += Convert.ToUInt64(g * Math.Pow(10, 6 - 6 * i));
                        }

                        if (i < 2)
                        {
                            Random r = new Random();
                            int rr = r.Next(999);

                            val += Convert.ToUInt64(rr * 1000 + (999 - rr));
                        }

                        UniqueNumber = val;

                        byte[] bb = LicenseEncrDecr.EncryptLicenseNew(val);

                        RegENVIS.writeBytes("ENVIS.Online Client", "internal2", bb);
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Collects 6-byte, not all-zero addresses of interfaces accepted by SelectMac, in
        /// enumeration order. At most two attempts: if the first finds nothing it sleeps 1 s (1000
        /// * i with i = 1), retries once, then returns whatever it has. Never returns null; an
        /// empty list means no usable adapter.
        /// </summary>
        public static List<byte[]> GetMacs(bool newFilter)
        {
            NetworkInterface[] nics = null;
            List<byte[]> macs = new List<byte[]>();
            int i = 0;

            while (true)
            {
                try
                {
                    try
                    {
                        // Enumeration errors are only logged; a null or empty result is reported
                        // and, on the first attempt, retried.
                        nics = NetworkInterface.GetAllNetworkInterfaces();
                    }
                    catch (NetworkInformationException ex)
                    {
                        log.Fatal(ex);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }


                    if (nics is null || nics.Length == 0)
                    {
                        log.Debug("Failed to load network interfaces: " + i.ToString());
                    }
                    else
                    {
                        foreach (NetworkInterface n in nics)
                        {
                            if (SelectMac(n, newFilter))
                            {
                                byte[] bytes = n.GetPhysicalAddress().GetAddressBytes();

                                // Only 6-byte addresses are kept, since the checksum code reads
                                // indexes 0 to 5; all-zero addresses are dropped too.
                                if (bytes.Length == 6)
                                {
                                    if (bytes.Any(b => b != 0))
                                    {
                                        macs.Add(bytes);
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading adapters discards the partial list, so a retry
                    // starts from empty instead of mixing two attempts.
                    macs.Clear();
                    log.Error(ex);
                }

                i++;
                if (macs.Count > 0)
                    break;
                if (i >= 2)
                    break;

                log.Debug("Waiting: " + i.ToString() + "s");
                Thread.Sleep(1000 * i);
            }
            return macs;
        }

        /// <summary>
        /// With newFilter the interface must also be up, must not be loopback or tunnel, and must
        /// not contain a listed word in its lowercased name plus description. In both modes its
        /// type must be one of the physical types listed below. Every interface accepted with
        /// newFilter is therefore also accepted without it.
        /// </summary>
        static bool SelectMac(NetworkInterface ni, bool newFilter)
        {
            if (ni is null)
                return false;

            // NEW algorithm (stricter filter)
            if (newFilter)
            {
                // Prefer interfaces that are currently up.
                if (ni.OperationalStatus != OperationalStatus.Up)
                    return false;

                // Ignore loopback and tunnel interfaces explicitly.
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                    ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    return false;

                // Ignore common virtual adapters (by name / description).
                var name = (ni.Name + " " + ni.Description).ToLowerInvariant();
                string[] bad = { "virtual", "vmware", "vbox", "virtualbox", "hyper-v", "hyperv",
                                 "tap", "tun", "tunnel", "loopback", "vpn", "host-only", "hostonly",
                                 "bridge", "bluetooth", "wifidirect", "wi-fidirect", "directvirtual",
                                 "ndis", "wanminiport", "miniport", "docker", "vethernet",
                                 "pseudo", "teredo", "isatap" };

                // Plain substring match, so a name or description that merely contains one of
                // these words is rejected.
                if (bad.Any(x => name.Contains(x)))
                    return false;
            }

            if (
                ni.NetworkInterfaceType == NetworkInterfaceType.AsymmetricDsl ||
                ni.NetworkInterfaceType == NetworkInterfaceType.BasicIsdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit ||
                ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx ||
                ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT ||
                ni.NetworkInterfaceType == NetworkInterfaceType.GenericModem ||
                ni.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Isdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.PrimaryIsdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
            {
                return true;
            }

            return false;
        }
    }


}
