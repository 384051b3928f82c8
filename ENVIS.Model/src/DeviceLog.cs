/*
 * Plain data classes for the device log. Each DeviceLogRow ties a time and a text to a Device, the
 * User who wrote it, attached DeviceLogFile entries and a Zakazka, which in turn refers to an
 * Organizace. They hold only public fields set by their constructors, with no behaviour beyond
 * DeviceLogRow.DeviceID.
 */
using System;
using System.Collections.Generic;

namespace ENVIS.Model
{
	/// <summary>A device as the device log (dbo.ENVDevice) knows it.</summary>
	public class Device
	{
		public Guid Id;
		public Guid IdCPU;
		public int PropsType;
		public int DeviceType;
		public int SN;
		/// <summary>
		/// Stored as passed; the array is not copied, so later changes by the caller show through.
		/// </summary>
		public byte[] Data;
		public string SName;
		public string Name;
		public DateTime Time;
		public ulong Archives;
		public ulong MAC;

		public Device(Guid id, Guid idCPU, int propsType, int deviceType, int sn, byte[] data, string sName, string name, DateTime time, ulong archives, ulong mac)
		{
			Id = id;
			IdCPU = idCPU;
			PropsType = propsType;
			DeviceType = deviceType;
			SN = sn;
			Data = data;
			SName = sName;
			Name = name;
			Time = time;
			Archives = archives;
			MAC = mac;
		}
	}

	/// <summary>A file attached to a device log row.</summary>
	public class DeviceLogFile
	{
		public Guid ID;
		public DateTime RowTime;
		public string Name;

		public DeviceLogFile(Guid id, DateTime rowTime, string name)
		{
			ID = id;
			RowTime = rowTime;
			Name = name;
		}
	}

	/// <summary>A customer company of the device log.</summary>
	public class Organizace
	{
		public int Id;
		public string Firma;

		public Organizace(int id, string firma)
		{
			Id = id;
			Firma = firma;
		}
	}

	/// <summary>An order (job) device log rows are filed under.</summary>
	public class Zakazka
	{
		public int Id;
		public string CisloZakazky;
		public Organizace Org;

		public Zakazka(int id, string cisloZakazky, Organizace org)
		{
			Id = id;
			CisloZakazky = cisloZakazky;
			Org = org;
		}
	}

	/// <summary>One row of the device log.</summary>
	public class DeviceLogRow
	{
		public DateTime Time;
		public Device Device;
		public string Text;
		public UniDataStore.User User;
		/// <summary>
		/// The list reference is kept as given, so it may be null or shared with the caller.
		/// </summary>
		public List<DeviceLogFile> Files;
		public bool? Online;
		public byte Severity;
		public byte Priority;
		public Zakazka Zakazka;

		/// <summary>
		/// Rows without a device report Guid.Empty instead of throwing on the null Device.
		/// </summary>
		public Guid DeviceID => Device == null ? Guid.Empty : Device.Id;

		public DeviceLogRow(DateTime time, Device device, string text, UniDataStore.User user, List<DeviceLogFile> files, bool? online, byte severity, byte priority, Zakazka zakazka)
		{
			Time = time;
			Device = device;
			Text = text;
			User = user;
			Files = files;
			Online = online;
			Severity = severity;
			Priority = priority;
			Zakazka = zakazka;
		}
	}
}
