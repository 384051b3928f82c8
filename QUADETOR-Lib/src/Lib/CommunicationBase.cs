/*
 * Keeps DAQ connection settings and a list of recent device connections as delimited strings, and
 * reads and writes a fixed binary record for quantity control. SettingToString and StringToSetting
 * round-trip the numeric settings plus LastDeviceUrls. AddUrl encodes a DeviceUrl as a
 * '~'-separated entry and passes it to Zapamatuj.Pridej. GetLastUrls has Zapamatuj parse that list
 * and loads its first entry into the L-prefixed fields. SmpQuantityControlClass moves its fields
 * to and from a ByteArray in big-endian order.
 */
using System;
using System.Collections.Concurrent;

using QUADETOR.Communication;
using QUADETOR.Structures;
using QUADETOR.Utils;

using log4net;

using Microsoft.Data.SqlClient;

using Resources;

namespace QUADETOR.Lib;

public class DAQConnectionSetting
{
  public int ConnectionTimeout = 10000;
  public int ReceiveTimeout = 10000;
  public int RecInMesgMA;
  public int RecInMesgOA;
  public int RecRepeatMA;
  public int RecRepeatOA;
  public int PackedSize = 1300;
  public int ModbusType;

  /// <summary>
  /// Holds entries built by AddUrl. Zapamatuj parses it in GetLastUrls.
  /// </summary>
  public string LastDeviceUrls = "";

  /// <summary>
  /// The fields from Lip through Ldps are set only by GetLastUrls, from the first stored entry.
  /// Ldps is never set here.
  /// </summary>
  public string Lip = "";
  public int Lport = 2101;
  public int Ltc;
  public int Ldadr = 1;
  public string LAdadr = "";
  public int Ldid;
  public int Ldmt;
  public int Ldps;

  public string SettingToString()
  {
    // Eight numbers joined by '|', then '!', then the URL list. PackedSize comes after ModbusType,
    // and StringToSetting reads them in that same order.
    return
      $"{ConnectionTimeout}|{ReceiveTimeout}|{RecInMesgMA}|{RecInMesgOA}|{RecRepeatMA}|{RecRepeatOA}|{ModbusType}|{PackedSize}" + "!" +
      LastDeviceUrls;
  }

  public void StringToSetting(string s)
  {
    // Any parse error is swallowed. Fields assigned before the failure keep their new values, and
    // later fields keep their old ones. For example, "5|5|x" sets both timeouts to 5 and leaves
    // the rest unchanged.
    try
    {
      string[] arrs = s.Split('!');
      string[] arr = arrs[0].Split('|');
      ConnectionTimeout = Convert.ToInt32(arr[0]);
      ReceiveTimeout = Convert.ToInt32(arr[1]);
      RecInMesgMA = Convert.ToInt32(arr[2]);
      RecInMesgOA = Convert.ToInt32(arr[3]);
      RecRepeatMA = Convert.ToInt32(arr[4]);
      RecRepeatOA = Convert.ToInt32(arr[5]);
      ModbusType = Convert.ToInt32(arr[6]);
      PackedSize = Convert.ToInt32(arr[7]);
      LastDeviceUrls = arrs[1];
    }
    catch (Exception)
    {
    }

    // A zero packet size, whether parsed or never set, falls back to the 1300 default.
    if (PackedSize == 0)
      PackedSize = 1300;
  }

  public void AddUrl(DeviceUrl DevUrl)
  {
    if (DevUrl == null)
      return;

    string s = "";
    string DeviceType = "QUADETOR";
    string Addr = DevUrl.deviceAddress.ToString();

    // Each check below overwrites the default "QUADETOR", so any other DeviceID keeps that name.
    // For ZPA, AltDevAddr is stored in place of deviceAddress.
    if (DevUrl.DeviceID == EDeviceType.SHORT_DIL) DeviceType = "QUADETOR_SHORT";
    if (DevUrl.DeviceID == EDeviceType.KWZ) DeviceType = "KWZ";
    if (DevUrl.DeviceID == EDeviceType.ZPA) {
      DeviceType = "ZPA";
      Addr = DevUrl.AltDevAddr;
    }
    if (DevUrl.DeviceID == EDeviceType.MBUS) DeviceType = "MBUS";
    if (DevUrl.DeviceID == EDeviceType.MODBUS) DeviceType = "MODBUS";
    if (DevUrl.DeviceID == EDeviceType.REST) DeviceType = "REST";
    // Flags are tested in order REST, TCP, TLS, so the first true one wins. Otherwise the entry is
    // serial: the COM name and baud rate take the IP and port slots, as in
    // "C~COM3~9600~1~QUADETOR~...".
    if (DevUrl.isREST)
      s = $"R~{DevUrl.IP}~{DevUrl.Tcp_Port}~{Addr}~{DeviceType}~{DevUrl.ModbusType}";
    else if (DevUrl.isTCP)
      s = $"T~{DevUrl.IP}~{DevUrl.Tcp_Port}~{Addr}~{DeviceType}~{DevUrl.ModbusType}";
    else if (DevUrl.isTLS)
      s = $"L~{DevUrl.IP}~{DevUrl.Tcp_Port}~{Addr}~{DeviceType}~{DevUrl.ModbusType}";
    else
      s = $"C~{DevUrl.ComName}~{DevUrl.BoundRate}~{Addr}~{DeviceType}~{DevUrl.ModbusType}";
    // The list is replaced by the result of Zapamatuj.Pridej, called with the new entry and a
    // limit of 10.
    LastDeviceUrls = Zapamatuj.Pridej(LastDeviceUrls, s, 10);
  }

  public string[] GetLastUrls()
  {
    try
    {
      Zapamatuj.Zpracuj(LastDeviceUrls);
      // With no parsed entries, no L-fields change and Output is returned unchanged, which may be
      // null.
      if (Zapamatuj.Output != null && Zapamatuj.Output.Length > 0)
      {
        // The fields of an entry are prefix, host or COM name, port or baud rate, address, device
        // type, and modbus type. An entry with fewer than six fields throws and makes the method
        // return null.
        string[] arr = Zapamatuj.Output[0].Split('~');
        // The four branches differ only in Ltc: "R" and "T" give 0, "L" gives 2, and anything else
        // gives 1.
        if (arr[0] == "R")
        {
          Ltc = 0;
          Lip = arr[1];
          Lport = Convert.ToInt32(arr[2]);
          if (arr[4] == "ZPA")
            LAdadr = arr[3];
          else
            Ldadr = Convert.ToInt32(arr[3]);
          // Device type names map to Ldid values 0 through 6, in the order used by AddUrl. The
          // names "RS_485", "TCP" and "TLS" map to Ldmt values 1 to 3, and anything else gives 0.
          Ldid = 0;
          if (arr[4] == "QUADETOR_SHORT")
            Ldid = 1;
          if (arr[4] == "KWZ")
            Ldid = 2;
          if (arr[4] == "ZPA")
            Ldid = 3;
          Ldmt = 0;
          if (arr[4] == "MBUS")
            Ldid = 4;
          if (arr[4] == "MODBUS")
            Ldid = 5;
          if (arr[4] == "REST")
            Ldid = 6;
          if (arr[5] == "RS_485")
            Ldmt = 1;
          if (arr[5] == "TCP")
            Ldmt = 2;
          if (arr[5] == "TLS")
            Ldmt = 3;
        }
        else if (arr[0] == "T")
        {
          Ltc = 0;
          Lip = arr[1];
          Lport = Convert.ToInt32(arr[2]);
          if (arr[4] == "ZPA")
            LAdadr = arr[3];
          else
            Ldadr = Convert.ToInt32(arr[3]);
          Ldid = 0;
          if (arr[4] == "QUADETOR_SHORT")
            Ldid = 1;
          if (arr[4] == "KWZ")
            Ldid = 2;
          if (arr[4] == "ZPA")
            Ldid = 3;
          Ldmt = 0;
          if (arr[4] == "MBUS")
            Ldid = 4;
          if (arr[4] == "MODBUS")
            Ldid = 5;
          if (arr[4] == "REST")
            Ldid = 6;
          if (arr[5] == "RS_485")
            Ldmt = 1;
          if (arr[5] == "TCP")
            Ldmt = 2;
          if (arr[5] == "TLS")
            Ldmt = 3;
        }
        else if (arr[0] == "L")
        {
          Ltc = 2;
          Lip = arr[1];
          Lport = Convert.ToInt32(arr[2]);
          if (arr[4] == "ZPA")
            LAdadr = arr[3];
          else
            Ldadr = Convert.ToInt32(arr[3]);
          Ldid = 0;
          if (arr[4] == "QUADETOR_SHORT")
            Ldid = 1;
          if (arr[4] == "KWZ")
            Ldid = 2;
          if (arr[4] == "ZPA")
            Ldid = 3;
          Ldmt = 0;
          if (arr[4] == "MBUS")
            Ldid = 4;
          if (arr[4] == "MODBUS")
            Ldid = 5;
          if (arr[4] == "REST")
            Ldid = 6;
          if (arr[5] == "RS_485")
            Ldmt = 1;
          if (arr[5] == "TCP")
            Ldmt = 2;
          if (arr[5] == "TLS")
            Ldmt = 3;
        }
        else
        {
          Ltc = 1;
          Lip = arr[1];
          Lport = Convert.ToInt32(arr[2]);
          if (arr[4] == "ZPA")
            LAdadr = arr[3];
          else
            Ldadr = Convert.ToInt32(arr[3]);
          Ldid = 0;
          if (arr[4] == "QUADETOR_SHORT")
            Ldid = 1;
          if (arr[4] == "KWZ")
            Ldid = 2;
          if (arr[4] == "ZPA")
            Ldid = 3;
          Ldmt = 0;
          if (arr[4] == "MBUS")
            Ldid = 4;
          if (arr[4] == "MODBUS")
            Ldid = 5;
          if (arr[4] == "REST")
            Ldid = 6;
          if (arr[5] == "RS_485")
            Ldmt = 1;
          if (arr[5] == "TCP")
            Ldmt = 2;
          if (arr[5] == "TLS")
            Ldmt = 3;
        }
      }
    }
    catch (Exception)
    {
      // A non-numeric port or address, or too few fields, lands here.
      return null;
    }

    return Zapamatuj.Output;
  }
}

/// <summary>
/// One record takes 14 bytes: u16, two u8, two floats and u16, all big-endian where multibyte.
/// FromByteArray and ToByteArray must keep the same field order.
/// </summary>
public class SmpQuantityControlClass
{
  public ushort Control;
  public byte Phase;
  public byte Polarity;
  public float Value;
  public float Hyst;
  public int BlockingTime;

  public SmpQuantityControlClass()
  {
  }

  public SmpQuantityControlClass(ByteArray Ba)
  {
    FromByteArray(Ba);
  }

  public void FromByteArray(ByteArray Ba)
  {
    Control = Ba.read_u16_BE();
    Phase = Ba.read_u8();
    Polarity = Ba.read_u8();
    Value = Ba.read_float_BE();
    Hyst = Ba.read_float_BE();
    BlockingTime = Ba.read_u16_BE();
  }

  public void ToByteArray(ByteArray Ba)
  {
    Ba.append_u16_BE(Control);
    Ba.append_u8(Phase);
    Ba.append_u8(Polarity);
    Ba.append_float_BE(Value);
    Ba.append_float_BE(Hyst);
    // BlockingTime is cast to ushort to fit the 16-bit field that FromByteArray reads back.
    Ba.append_u16_BE((ushort)BlockingTime);
  }
}
