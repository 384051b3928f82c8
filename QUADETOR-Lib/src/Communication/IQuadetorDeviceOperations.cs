/*
 * Declares the operations a device layer offers to DeviceManager. They cover typed and Type-based
 * structure reads, writes and resets that report success as a bool, and SMP reads addressed either
 * by DeviceUrl or by a channel plus a one-byte device address. An archive download and raw Modbus
 * reads and writes by function, start and count complete the set. ComControl and Err are readable
 * and settable properties on every implementation.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Communication
{
    /// <summary>
    /// Reads and writes device structures over a channel; DeviceManager works through it so that the
    /// data layer can supply the implementation.
    /// </summary>
    public interface IQuadetorDeviceOperations
    {
        CommunicationControl ComControl { get; set; }
        int Err { get; set; }
        T GetData<T>(DeviceManager devM);
        T GetData<T>(DeviceManager devM, Object InputData);
        QuadetorStructure GetData(DeviceManager devM, Type t, object InputData);
        /// <summary>
        /// Pins are passed as ulong to SetData and SetSmpData but as uint to ResetCmd, so a value
        /// above uint.MaxValue fits the first two calls but not ResetCmd.
        /// </summary>
        bool SetData(DeviceManager devM, object InputData, ulong pin);
        bool ResetCmd(DeviceManager devM, SmpDevice.SmpResetCodes resetCMD, uint pin);
        QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ);
        QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, EncryptionManager encryptM);
        QuadetorStructure GetSmpData(DeviceUrl deviceUrl, Type typ, EncryptionManager encryptM, DeviceManager devM);
        QuadetorStructure GetSmpData(AbstractChannel commChanel, byte deviceAddress, Type typ);
        QuadetorStructure GetSmpData(AbstractChannel commChanel, byte deviceAddress, Type typ, object InputData, EncryptionManager encryptM);
        bool SetSmpData(DeviceUrl deviceUrl, Object InputData, ulong pin);
        List<SmpArchiveBase> getSmpArchive(DownloadRequest DR);
        QuadetorStructure GetSmyData(DeviceUrl deviceUrl, Type typ);
        QuadetorStructure GetZPAData(DeviceUrl deviceUrl, Type typ, object InputData);
        ByteArray GetModbusData(DeviceUrl deviceUrl, int fnc, int start, int cnt);
        bool SetModbusData(DeviceUrl deviceUrl, int start, object data);
    }
}
