/*
 * Holds one log level and applies it as the threshold of the default log4net repository. The level
 * comes from the registry, or, when regKey is null, from an environment variable named by regName.
 * The constructor starts from the default and loads unless told not to. SetLogByReg builds and
 * applies a setting in one step, swallowing any exception.
 */
using QUADETOR.Lib;
using log4net;
using log4net.Core;
using System;

namespace ENVIS.Model
{
    public class LogSetting
    {
        public Level Level;
        public Level defaultLevel;
        public readonly string regKey;
        public readonly string regName;
        public readonly string name;
        public LogSetting(string regKey, string regName, string name, Level defaultLevel, bool Load)
        {
            this.regKey = regKey;
            this.regName = regName;
            this.name = name;
            this.defaultLevel = defaultLevel;
            this.Level = defaultLevel;
            if (Load)
                LoadFromReg();
        }
        public LogSetting(string regKey, string regName, string name, Level defaultLevel) : this(regKey, regName, name, defaultLevel, true)
        {
        }

        /// <summary>
        /// Log level ma prednost zadana promena prostredi. Pokud nenana, Nacte se z registru.Pokud nenalezne, pouzije se defaultLevel.
        /// </summary>
        public void LoadFromReg()
        {
            // A null default falls back to Error, so every later fallback has a value.
            if (defaultLevel == null) defaultLevel = Level.Error;
            if (regKey == null)
            {
                // Matching ignores case; an unset variable gives null and lands in the default
                // branch, as does any other text such as "warn".
                switch (Environment.GetEnvironmentVariable(regName)?.ToLower())
                {
                    case "debug":
                        Level = Level.Debug;
                        return;
                    case "error":
                        Level = Level.Error;
                        return;
                    case "info":
                        Level = Level.Info;
                        return;
                    default:
                        Level = defaultLevel;
                        return;
                }
            }
            // The stored integer is compared with log4net level values; any value other than those
            // of Error, Debug or Info resets Level to the default.
            int lev = RegENVIS.Read(regKey, regName, defaultLevel.Value);
            if (lev == Level.Error.Value) Level = Level.Error;
            else if (lev == Level.Debug.Value) Level = Level.Debug;
            else if (lev == Level.Info.Value) Level = Level.Info;
            else Level = defaultLevel;
        }

        public void SaveToReg()
        {
            if (Level == null) Level = Level.Error;
            // With a null regKey nothing is written, so a setting taken from the environment is
            // never saved.
            if (regKey != null) RegENVIS.writeInt(regKey, regName, Level.Value);
        }

        public void SetLog()
        {
            LogManager.GetRepository().Threshold = Level;
        }

        public override string ToString()
        {
            return name;
        }
        public static void SetLogByReg(string regKey, string regName, Level defaultLevel)
        {
            try
            {
                new LogSetting(regKey, regName, null, defaultLevel).SetLog();
            }
            catch
            {
            }
        }
    }
}
