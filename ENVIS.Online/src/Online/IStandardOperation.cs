/*
 * Declares the contract for a store of scheduled operations: loading and saving, adding or editing
 * entries from remoting messages, lookup and removal by ID, working out launch times and driving a
 * timer. The device variant adds per-device checks, enabling, disabling, removal and moving
 * operations from one device address to another.
 */
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using System;

namespace ENVIS.Online
{
    public interface IStandardOperation
    {
        void Load();
        void Save();
        void LoadFromStructure(QUADETOR.Remoting.Message.MsgBody bd);
        bool Add(QUADETOR.Remoting.Message.Msg Mes);
        bool Edit(QUADETOR.Remoting.Message.Msg Mes);
        void RemoveByID(long ID);
        void RemoveAll();
        object GetOperationByID(long ID);
        object GetAllOperations();
        long GetNextID();
        DateTime CalculateLaunchTime(object Operation);
        DateTime CalculateLaunchTime(DateTime sendtime, DateTime last, int EvaluateTime);
        void AddToLaunchTimes(OperationsTimer.LaunchTimes lch);
        void Completed(object Operation);
        void SetTimer();
        /// <summary>
        /// Its (object, EventArgs) signature matches EventHandler, so implementations can attach it
        /// straight to a timer's elapsed-style event.
        /// </summary>
        void LaunchOperation(object sender, EventArgs arg);
    }

    public interface IStandardDeviceOperation : IStandardOperation
    {
        bool AsignToNewDevice(DeviceUrl oldurl, DeviceUrl newurl);
        bool Exists(int DevID);
        bool isEnabled(int DevID);
        bool Disable(int DevID);
        bool Enable(int DevID);
        bool RemoveByDevID(int DevID);
    }
}
