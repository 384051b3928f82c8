/*
 * Carries the settings of one task: the operation Quest selects, the device address, login and PSK
 * data, which archives to fetch and where, the time range, and helpers for keep-alive, locating,
 * firmware upgrade and IP setting. The Add methods fill the archive lists without duplicates.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures.ESmodule;
using QUADETOR.Communication;
using QUADETOR.Lib.SSM;
using QUADETOR.Types;

namespace ENVIS.Get
{
    public class TaskInfo
    {
        public enum ETaskQuest: int 
        { 
            Download, 
            TimeAdjust, 
            Locator, 
            Locatores, 
            ConfigSend, 
            ConfigReceive,
            UpgradeFW,
            SetIP

        };
        public string OBJECT="DEFAULT";
        public DeviceUrl du;
        public bool Download;
        public string ser;
        public string db;
        public string user;
        public string pas;
        public string LogedUserName="";
        public string LogedUserPinS="";
        public uint LogedUserPin=0;
        public byte[] PSK;
        public TaskInfo.ETaskQuest Quest ;
        public byte Archive;
        /// <summary>
        /// Zpusob stahovani
        /// </summary>
        public EZpusobStahovani TypStahovani = EZpusobStahovani.AllData;
        /// <summary>
        /// Kam se to stahne
        /// </summary>
        public QUADETOR.Types.EDestinationStahovani DestStahovani = EDestinationStahovani.File;
        /// <summary>
        /// Filtr
        /// </summary>
        public EFileType FilterIndex = EFileType.ALL;
        /// <summary>
        /// Seznam archivu k REST prenosu
        /// </summary>
        public List <TupleC<string,string>> RESTarchive = new List<TupleC<string,string>>();        
        /// <summary>
        /// Archive numbers filled by AddAllArchives and AddArchive, each at most once.
        /// </summary>
        public List<int> ArchiveNumbers = new List<int>();
        
        public DateTime time1 = DateTime.MinValue;
        public DateTime time2 = DateTime.MinValue;
        public string FileName ="";
        public TimeSpan ttl= new TimeSpan(0,0,0,0);
        /// <summary>
        /// Each TaskInfo gets its own KeepAliveInfo, which starts with Enabled false.
        /// </summary>
        public KeepAliveInfo KeepAlive = new KeepAliveInfo();
        public Locator locator;
        public TimeSpan timeAdjust = new TimeSpan(0);
        public int les_start=1;
        public int les_stop = 10;
        public int les_speed;
        public bool force;
        public bool autospeed;
        public bool flash;
        public QUADETOR.Lib.UpgradeDevice upgradeD;
        /// <summary>
        /// Adds archive numbers 0 through 17, skipping any already listed, so earlier entries keep
        /// their order and repeat calls change nothing.
        /// </summary>
        public void AddAllArchives()
        {
            for (int i = 0; i < 18; i++)
            {
                if (!this.ArchiveNumbers.Contains(i))
                {
                    this.ArchiveNumbers.Add(i);
                }
            }
        }
        public void AddArchive(EArchiveType a)
        {
            // The enum value itself is stored as the archive number.
            int i = ((int)a);
            if (!this.ArchiveNumbers.Contains(i))
            {
                this.ArchiveNumbers.Add(i);
            }
        }
        /// <summary>
        /// Names are unique: a later call with an existing Name is ignored, so the first user name
        /// stays.
        /// </summary>
        public void AddRestArchive(string Name,string UserName)
        {
            for (int i = 0; i < RESTarchive.Count; i++)
            {
                if (this.RESTarchive[i].Item1 == Name)
                {
                    return;
                }
            }
            this.RESTarchive.Add(new TupleC<string, string>(Name,UserName));
        }
        /// <summary>
        /// Returns the user name stored for archive s, or null when AddRestArchive never added s.
        /// </summary>
        public string isRestArchive(string s)
        {
            for (int i = 0; i < RESTarchive.Count; i++)
            {
                if (this.RESTarchive[i].Item1 == s)
                {
                    return RESTarchive[i].Item2;   // vracim userName
                }
            }
            return null;
        }
        public string set_ip_url;
        public int set_ip_PT;
        public int set_ip_sn;
        public int set_ip_cnt;

    }
}
