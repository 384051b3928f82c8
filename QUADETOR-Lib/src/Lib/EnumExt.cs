/*
 * Turns download outcome codes and Progress states into user-facing text through extension
 * methods, so callers can write value.Translate(). Each method is a plain switch from an enum
 * member to a GlobalTR resource string, with no shared state and no required call order. A value
 * without its own case falls back to the enum's ToString, so a member added later still shows its
 * identifier rather than failing. The two methods are independent, though they can yield the same
 * word: Running maps to GlobalTR.Running in both.
 */
using Resources;
using QUADETOR.Remoting.Structures;

namespace QUADETOR.Lib
{
    public static class EnumExt
    {
        /// <summary>
        /// Maps each download result to a message; every listed case names its own GlobalTR
        /// property, and any member not listed reaches the default branch.
        /// </summary>
        public static string Translate(this DownloadManager.EDownloadResul val)
        {
            switch (val)
            {
                // A result that never began is shown through GlobalTR.None, not through a
                // dedicated not-started string.
                case DownloadManager.EDownloadResul.NotStarted:
                    return GlobalTR.None;
                case DownloadManager.EDownloadResul.Completed_OK:
                    return GlobalTR.CompletedSuccessfully;
                case DownloadManager.EDownloadResul.StopedByUser:
                    return GlobalTR.OperationStoppedByUser;
                case DownloadManager.EDownloadResul.Running:
                    return GlobalTR.Running;
                case DownloadManager.EDownloadResul.NotConnected:
                    return GlobalTR.NotConnectedToDevice;
                // NotIdentified maps to DeviceNotIdentified here, while Progress.NotIdentified in
                // the second method maps to the shorter GlobalTR.NotIdentified, so changing one
                // does not change the other.
                case DownloadManager.EDownloadResul.NotIdentified:
                    return GlobalTR.DeviceNotIdentified;
                case DownloadManager.EDownloadResul.CannotConnectToDB:
                    return GlobalTR.FailedToConnectToDB;
                case DownloadManager.EDownloadResul.ProblemWithFile:
                    return GlobalTR.ProblemWithFileOccurred;
                case DownloadManager.EDownloadResul.BadSettings:
                    return GlobalTR.OperationSettingIsWrong;
                case DownloadManager.EDownloadResul.UndefinedError:
                    return GlobalTR.UnexpectedErrorOccurred;
                case DownloadManager.EDownloadResul.BWQuit:
                    return GlobalTR.OperationEndedSuddenly;
                case DownloadManager.EDownloadResul.SkipedByUser:
                    return GlobalTR.SkipedByUser;
                case DownloadManager.EDownloadResul.SkipedByDownloadSize:
                    return GlobalTR.SkipedByDownloadSize;
                case DownloadManager.EDownloadResul.SkipedByTime:
                    return GlobalTR.SkipedByTime;
                case DownloadManager.EDownloadResul.DBNoExist:
                    return GlobalTR.DBDoesntExist;
                case DownloadManager.EDownloadResul.DBisOlder:
                    return GlobalTR.DBIsOlderThenSoftwarePleaseUpdateDatabase;
                case DownloadManager.EDownloadResul.DBisNewer:
                    return GlobalTR.DBIsNewerThanSoftwarePleaseUpdateSoftware;
                case DownloadManager.EDownloadResul.DBServerIsEmpty:
                    return GlobalTR.ServerNameIsEmpty;
                case DownloadManager.EDownloadResul.DBNameisEmpty:
                    return GlobalTR.DBNameIsEmpty;
                case DownloadManager.EDownloadResul.DBUnknown:
                    return GlobalTR.UnknownDBError;
                case DownloadManager.EDownloadResul.DBLoginFailed:
                    return GlobalTR.DBLoginFailed;
                case DownloadManager.EDownloadResul.ComNotInitialized:
                    return GlobalTR.ConnectionNotInitialized;
                case DownloadManager.EDownloadResul.ComNotSupported:
                    return GlobalTR.ConnectionModeIsNoteSupported;
                case DownloadManager.EDownloadResul.ComComError:
                    return GlobalTR.ComError;
                case DownloadManager.EDownloadResul.ComTcpError:
                    return GlobalTR.TcpError;
                case DownloadManager.EDownloadResul.ComTlsError:
                    return GlobalTR.TlsError;
                case DownloadManager.EDownloadResul.ComCertificateError:
                    return GlobalTR.CertificateError;
                case DownloadManager.EDownloadResul.DownloadError:
                    return GlobalTR.DownloadFailed;
                case DownloadManager.EDownloadResul.ComNoPermission:
                    return GlobalTR.NoPermissionsToDevice;
                case DownloadManager.EDownloadResul.ComNoEncryption:
                    return GlobalTR.EncryptedCommunicationIsRequired;
                case DownloadManager.EDownloadResul.ComEncryptionFailed:
                    return GlobalTR.EncryptionFailed;
                case DownloadManager.EDownloadResul.ComCannotReadUniversalConfigs:
                    return GlobalTR.CannotReadUniversalConfigs;        
                case DownloadManager.EDownloadResul.ArchiveUnavailable:
                    return GlobalTR.ArchiveUnavailable;
                case DownloadManager.EDownloadResul.NoPermissionsToArchive:
                    return GlobalTR.NoPermissionToArchive;
                case DownloadManager.EDownloadResul.DBFull:
                    return GlobalTR.DBIsFull;
                case DownloadManager.EDownloadResul.DBFullDisk:
                    return GlobalTR.DBDiskIsFull;
                // Members with no case, and integers cast to the enum that match no member, come
                // back as ToString output: a member named X gives "X", and an undefined value such
                // as 99 gives "99".
                default:
                    return val.ToString();
            }
        }

        /// <summary>
        /// Same kind of mapping for Progress, but with no default branch: a matched case returns
        /// from inside the switch, and anything else drops out to the return below, giving the same
        /// fallback as the first method.
        /// </summary>
        public static string Translate(this Progress val)
        {
            switch (val)
            {
                case Progress.Running: 
                    return GlobalTR.Running;
                case Progress.Paused:
                    return GlobalTR.Paused;
                case Progress.Waiting:
                    return GlobalTR.Waiting;
                case Progress.Starting:
                    return GlobalTR.Starting;
                case Progress.Pausing:
                    return GlobalTR.Pausing;
                case Progress.Error:
                    return GlobalTR.Error;
                case Progress.NoLicense:
                    return GlobalTR.NoLicense;
                case Progress.NotIdentified:
                    return GlobalTR.NotIdentified;
                case Progress.HddIsOutOfFreeSpace:
                    return GlobalTR.HddIsOutOfFreeSpace;
                case Progress.Invalid:
                    return GlobalTR.Invalid;
                case Progress.Queued:
                    return GlobalTR.Queued;
            }
            
            // Reached only by Progress values without a case, returning the member name, or the
            // digits for an undefined value, instead of localized text.
            return val.ToString();
        }
    }
}
