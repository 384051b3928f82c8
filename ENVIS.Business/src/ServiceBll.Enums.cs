/*
 * Enumerations and a callback type nested in ServiceBll. They name download actions, storage
 * targets, data sources and database status codes; ShowError takes a DBError code with an untyped
 * extra object and returns a bool.
 */
using DevExpress.Xpo;
using System;
using System.Security.Cryptography;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public enum EDDAction
        {
            CreateMeasName,
            Create,
            Read,
            Store,
            LoopStart,
            LoopTest,
            Abort
        }

        public enum EDDStore
        {
            DoNotStore,
            AddObject,
            AddIdentify,
            addDeviceUrl,
            AddMeasName,
            AddConfigs,
            AddXPliteObject
        }

        public enum EDataSource
        {
            StorageAndDevice,
            Storage,
            Device,
            File,
            DB
        }


        /// <summary>
        /// Any method with this signature can be passed as the handler; it receives the error code
        /// plus an arbitrary extra object and answers with a bool.
        /// </summary>
        public delegate bool ShowError(DBError error, Object addInfo);

        /// <summary>
        /// Backed by a byte, so the 27 members fit in one byte, and default(DBError) or a zero byte
        /// reads as OK, the first member.
        /// </summary>
        public enum DBError : byte
        {
            OK,
            IsNotInitialized,
            MixedDB,
            NoEnvisDB,
            DbIsOlder,
            SoftwareIsOlder,
            Unexpected,
            NoPermission,
            UpdateProceduresFailed,
            FileStreamDB,
            FileStreamUnsupport,
            FileStreamDisabled,
            FileStreamError,
            FileStreamGetStateError,
            NoPermissionService,
            CantAddPermissionService,
            CheckDB,
            MoveDataToFS,
            CreateUser,
            SelectUser,
            NoReadPermission,
            NoBeta,
            SingleUser,
            MultiUserFailed,
            MixedSchemaDB,
            OtherSchemaDB,
            SaveKredenc
        }
    }
}
