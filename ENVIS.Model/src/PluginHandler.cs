/*
 * Finds plugin classes in *.eplug.dll files and files each one as a PluginInfo under the
 * registered interface it implements, then creates live instances when asked; the same file also
 * holds helpers that line up archive samples on a shared time axis and that encode recent-file
 * entries. Callers register interfaces first, then LoadPlugins scans the plugin directory with
 * reflection-only loading, so attributes and interfaces are read without running plugin code.
 * PluginInfo rebuilds its name, description, beta flag and localized texts from attribute
 * constructor data, and takes its Enabled flag from RegENVIS. An assembly is loaded for execution
 * only in Create, SkinRegister or LoadPluginDirect, and the first two replace the reflection-only
 * Type kept in Plugin. The static interfaces dictionary is the shared state that every lookup
 * method reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security;
using QUADETOR.Lib;
using QUADETOR.Types;
using System.Runtime.InteropServices;

namespace ENVIS.Model
{
    #region Plugin info
    /// <summary>
    /// Describes one discovered plugin type, or a file that failed to scan, together with its
    /// enable flag and the metadata read from its attributes.
    /// </summary>
    public class PluginInfo
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PluginInfo));

        /// <summary>
        /// Holds a reflection-only Type after scanning; Create and SkinRegister replace it with the
        /// executable Type once the file is loaded. It is NULLPLUGIN for a file that could not be
        /// scanned.
        /// </summary>
        public Type Plugin;
        public string Name;
        public string Description;
        public bool Enabled;
        public string FileLocation;
        public bool IsBeta;
        /// <summary>
        /// When true, SaveToReg stores 0 whatever Enabled says.
        /// </summary>
        public bool CurrentRun;
        /// <summary>
        /// Keyed by culture name. Only descriptions with a non-empty Culture go here, and the first
        /// one for each culture is kept.
        /// </summary>
        public Dictionary<string, PluginDescAttribute> LocalizedDesc = new Dictionary<string, PluginDescAttribute>();
        /// <summary>
        /// Defaults to true and is combined with Loaded in State.
        /// </summary>
        public bool IsLicensed = true;

        public PluginInfo()
        {
        }

        /// <summary>
        /// Builds a placeholder for a file that could not be scanned. Its type is NULLPLUGIN, so
        /// EnabledN reports null and registry reads and writes are skipped. The description is a
        /// fixed resource text.
        /// </summary>
        public PluginInfo(string file)
        {
            Plugin = typeof(PluginCollection.NULLPLUGIN);
            FileLocation = file;
            SetFileVersion();
            Description = global::Resources.GlobalTR.OldVersionReinstallThePluginWithNewSupportedRevision;
        }

        /// <summary>
        /// Builds the entry from a scanned type. A PluginDescAttribute with two arguments, or one
        /// with three arguments and an empty culture, becomes Name and Description; the other
        /// cultures fill LocalizedDesc. With no neutral description, Name falls back to the type
        /// name and Description stays null. The version is then read from the file, and the
        /// registry sets Enabled.
        /// </summary>
        public PluginInfo(Type typ)
        {
            Plugin = typ;
            // For a reflection-only load, Assembly.Location is the path of the scanned file, so
            // SetFileVersion and Create both work from it.
            FileLocation = typ.Assembly.Location;
            IList<CustomAttributeData> attributes = CustomAttributeData.GetCustomAttributes(typ);
            string descName = typeof(PluginDescAttribute).FullName;
            string betaName = typeof(PluginBetaAttribute).FullName;
            IList<CustomAttributeTypedArgument> args;
            PluginDescAttribute desc = null;
            LocalizedDesc.Clear();
            PluginDescAttribute localized;
            foreach (CustomAttributeData attr in attributes)
            {
                // Attributes are compared by name (Mono gives a type without [Guid] an empty GUID)
                // and rebuilt from their constructor arguments,
                // because a reflection-only type cannot hand out live attribute instances.
                if (attr.Constructor.DeclaringType.FullName == descName)
                {
                    args = attr.ConstructorArguments;
                    // Attribute data with fewer than two constructor arguments is ignored.
                    if (args != null && args.Count >= 2)
                    {
                        // Two arguments match the (Name, Description) constructor and three match
                        // (Culture, Name, Description).
                        if (args.Count == 2)
                        {
                            desc = new PluginDescAttribute(args[0].Value as string, args[1].Value as string);
                        }
                        else
                        {
                            localized = new PluginDescAttribute(args[0].Value as string, args[1].Value as string, args[2].Value as string);
                            // A later neutral description replaces an earlier one, but a repeated
                            // culture keeps the first entry.
                            if (string.IsNullOrEmpty(localized.Culture))
                                desc = localized;
                            else if (!LocalizedDesc.ContainsKey(localized.Culture))
                                LocalizedDesc.Add(localized.Culture, localized);
                        }
                    }
                }
                else if (attr.Constructor.DeclaringType.FullName == betaName)
                {
                    IsBeta = true;
                }
            }
            if (desc == null)
            {
                Name = typ.Name;
            }
            else
            {
                Name = desc.Name;
                Description = desc.Description;
            }
            // Version has to be set before the beta suffix is added, because SetFileVersion
            // overwrites it.
            SetFileVersion();
            if (IsBeta)
                Version += " (Beta)";
            // Runs last because the registry call depends on IsBeta.
            SetByReg();
        }

        private void SetFileVersion()
        {
            try
            {
                if (string.IsNullOrEmpty(FileLocation))
                {
                    Version = null;
                    return;
                }
                string fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(FileLocation).FileVersion;
                int lastDot = fileVersion.LastIndexOf('.');
                Version = fileVersion.Remove(lastDot);
            }
            catch (Exception ex)
            {
                Version = null;
                Log.Error("Can't get file version", ex);
            }
        }

        /// <summary>
        /// Returns null when T is not an Attribute subclass, or when a reflection-only attribute
        /// has no constructor of T with the recorded argument types. Otherwise it returns a list,
        /// which is empty if nothing matches. For a reflection-only type, each attribute is rebuilt
        /// by invoking T's constructor with the stored arguments; for a loaded type, the live
        /// instances are returned.
        /// </summary>
        public static List<T> GetAtributes<T>(Type typ)
        {
            List<T> ret = new List<T>();
            Type attrType = typeof(T);
            if (!attrType.IsSubclassOf(typeof(Attribute))) return null;
            if (typ.Assembly.ReflectionOnly)
            {
                IList<CustomAttributeData> attributes = CustomAttributeData.GetCustomAttributes(typ);
                string attrName = attrType.FullName;
                IList<CustomAttributeTypedArgument> args;
                Type[] argTypes;
                object[] argValues;
                ConstructorInfo ctor;
                int count = 0;
                foreach (CustomAttributeData attr in attributes)
                {
                    if (attr.Constructor.DeclaringType.FullName == attrName)
                    {
                        args = attr.ConstructorArguments;
                        count = args.Count;
                        argTypes = new Type[count];
                        argValues = new object[count];
                        for (int i = 0; i < count; i++)
                        {
                            argTypes[i] = args[i].ArgumentType;
                            argValues[i] = args[i].Value;
                            // A Type argument read from reflection-only data is swapped for the
                            // executable type with the same full name; Type.GetType returns null
                            // when it cannot resolve that name.
                            if (argValues[i] is Type)
                                argValues[i] = Type.GetType((argValues[i] as Type).FullName);
                        }
                        // The argument types must match a constructor exactly. One mismatch
                        // discards everything collected so far and the call returns null.
                        ctor = attrType.GetConstructor(argTypes);
                        if (ctor == null) return null;
                        ret.Add((T)ctor.Invoke(argValues));
                    }
                }
            }
            else
            {
                // Passing inherit false means attributes declared only on base classes are not
                // returned.
                object[] attrs = typ.GetCustomAttributes(attrType, false);
                if (attrs != null)
                {
                    foreach (object attr in attrs)
                    {
                        if (attr is T)
                            ret.Add((T)attr);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the attribute whose Culture equals the current UI culture's parent name (for
        /// example "de" for "de-AT"). Failing that, it returns the last attribute with a null
        /// Culture, and failing that, default. It also returns default when T does not derive from
        /// LocalizedAttribute.
        /// </summary>
        public static T GetLocalizedAttribute<T>(Type typ)
        {
            if (!typeof(T).IsSubclassOf(typeof(LocalizedAttribute))) return default(T);
            List<T> attrs = GetAtributes<T>(typ);
            // The parent is used so that a regional UI culture matches attributes tagged with its
            // language culture.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
            if (culture.Parent != null)
                culture = culture.Parent;
            string cultureName = culture.Name;
            LocalizedAttribute localized;
            T ret = default(T);
            foreach (T attr in attrs)
            {
                localized = attr as LocalizedAttribute;
                if (localized != null)
                {
                    // A neutral attribute is kept as the fallback, but the loop goes on in case an
                    // exact culture match comes later.
                    if (localized.Culture == null)
                    {
                        ret = attr;
                    }
                    else if (localized.Culture == cultureName)
                    {
                        ret = attr;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the ID of the first PluginIDAttribute on Plugin, or 0 when the type has none.
        /// </summary>
        public uint GetID()
        {
            List<PluginIDAttribute> ids = GetAtributes<PluginIDAttribute>();
            if (ids.Count <= 0) return 0;
            return ids[0].ID;
        }

        public List<T> GetAtributes<T>()
        {
            return GetAtributes<T>(Plugin);
        }

        public T GetLocalizedAttribute<T>()
        {
            return GetLocalizedAttribute<T>(Plugin);
        }

        /// <summary>
        /// Looks up LocalizedDesc by the parent of the current UI culture and falls back to the
        /// neutral Name. DescriptionLocalized below does the same for Description.
        /// </summary>
        public string NameLocalized
        {
            get
            {
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
                if (culture.Parent != null)
                    culture = culture.Parent;
                PluginDescAttribute desc;
                if (LocalizedDesc.TryGetValue(culture.Name, out desc))
                    return desc.Name;
                return Name;
            }
        }

        public string DescriptionLocalized
        {
            get
            {
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
                if (culture.Parent != null)
                    culture = culture.Parent;
                PluginDescAttribute desc;
                if (LocalizedDesc.TryGetValue(culture.Name, out desc))
                    return desc.Description;
                return Description;
            }
        }

        /// <summary>
        /// Gives a three-state view: null for a NULLPLUGIN placeholder, which also ignores writes.
        /// Assigning null to a real plugin clears Enabled.
        /// </summary>
        public bool? EnabledN
        {
            get
            {
                if (Plugin != typeof(PluginCollection.NULLPLUGIN))
                    return Enabled;
                return null;
            }
            set
            {
                if (Plugin != typeof(PluginCollection.NULLPLUGIN))
                    Enabled = value.HasValue && value.Value;
            }
        }

        public string File
        {
            get { return Path.GetFileName(FileLocation); }
        }

        /// <summary>
        /// True only once Plugin is an executable type, which means after Create or SkinRegister
        /// has loaded the file.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return Plugin != null && Plugin != typeof(PluginCollection.NULLPLUGIN) && !Plugin.Assembly.ReflectionOnly;
            }
        }

        public string Version { get; set; }

        /// <summary>
        /// Combines load and licence status: 0 is unloaded and unlicensed, 1 unloaded and licensed,
        /// 2 loaded and unlicensed, and 3 loaded and licensed.
        /// </summary>
        public int State
        {
            get
            {
                if (!Loaded)
                    return IsLicensed ? 1 : 0;
                if (!IsLicensed)
                    return 2;
                return 3;
            }
        }

        /// <summary>
        /// Loads the file for execution on first use and keeps the loaded type in Plugin, so later
        /// calls skip loading. If the loaded assembly has no type with that name, Plugin stays
        /// reflection-only and cannot be instantiated. Activator.CreateInstance needs a public
        /// parameterless constructor.
        /// </summary>
        public object Create()
        {
            if (Plugin.Assembly.ReflectionOnly)
            {
                // LoadFile loads the assembly into the execution context. GetType with the full
                // name returns null if the type is not in it.
                Type loaded = Assembly.LoadFile(Plugin.Assembly.Location).GetType(Plugin.FullName);
                if (loaded != null)
                    Plugin = loaded;
                Log.Info(string.Format("Plugin \"{0}\" was loaded", Name));
            }
            return Activator.CreateInstance(Plugin);
        }

        /// <summary>
        /// Reads the value under "Plugins" and the type's full name, passing 0 as the third
        /// argument for beta plugins and 1 otherwise. Only a result of 1 enables the plugin.
        /// Placeholders are skipped.
        /// </summary>
        public void SetByReg()
        {
            if (Plugin == null || Plugin == typeof(PluginCollection.NULLPLUGIN)) return;
            Enabled = RegENVIS.Read("Plugins", Plugin.FullName, IsBeta ? 0 : 1) == 1;
        }

        /// <summary>
        /// Writes 1 only when the plugin is enabled and CurrentRun is false; otherwise it writes 0.
        /// </summary>
        public void SaveToReg()
        {
            if (Plugin == null || Plugin == typeof(PluginCollection.NULLPLUGIN)) return;
            RegENVIS.writeInt("Plugins", Plugin.FullName, (Enabled && !CurrentRun) ? 1 : 0);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Holds a menu location that can be tagged with a culture. Several may be applied so that
    /// GetLocalizedAttribute can choose one per culture.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PluginMenuAttribute : LocalizedAttribute
    {
        public string Location;
        public PluginMenuAttribute(string Culture, string Location) : base(Culture)
        {
            this.Location = Location;
        }
        public PluginMenuAttribute(string Location)
        {
            this.Location = Location;
        }
    }

    /// <summary>
    /// PluginInfo's constructor rebuilds this attribute from the number of constructor arguments,
    /// so it relies on these two constructor shapes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PluginDescAttribute : LocalizedAttribute
    {
        public string Name;
        public string Description;
        public PluginDescAttribute(string Culture, string Name, string Description) : base(Culture)
        {
            this.Name = Name;
            this.Description = Description;
        }
        public PluginDescAttribute(string Name, string Description)
        {
            this.Name = Name;
            this.Description = Description;
        }
    }

    /// <summary>
    /// Base for culture-specific attributes. Culture stays null for the neutral variant, which
    /// GetLocalizedAttribute treats as the fallback.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class LocalizedAttribute : Attribute
    {
        public string Culture;
        public LocalizedAttribute(string Culture)
        {
            this.Culture = Culture;
        }
        public LocalizedAttribute()
        {
        }
    }

    /// <summary>
    /// Because one constructor argument is a Type, rebuilding this attribute from reflection-only
    /// data goes through the Type swap in GetAtributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PluginTypeSupportAttribute : Attribute
    {
        public Type typ;
        public byte arch;
        public PluginTypeSupportAttribute(Type type, byte arch)
        {
            typ = type;
            this.arch = arch;
        }
    }

    public class PluginGenAttribute : Attribute
    {
        public uint Val;
        public PluginGenAttribute(uint Val)
        {
            this.Val = Val;
        }
    }

    /// <summary>
    /// Only one is allowed per class; GetID reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PluginIDAttribute : Attribute
    {
        public uint ID;
        public PluginIDAttribute(uint ID)
        {
            this.ID = ID;
        }
    }

    /// <summary>
    /// A marker with no data. Its presence sets IsBeta, which appends " (Beta)" to Version and
    /// changes the value passed to the registry read.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PluginBetaAttribute : Attribute
    {
        public PluginBetaAttribute()
        {
        }
    }
    #endregion

    public static partial class PluginCollection
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PluginCollection));
        // List of available plugins
        public static Dictionary<Type, List<PluginInfo>> interfaces = new Dictionary<Type, List<PluginInfo>>();

        /// <summary>
        /// Holds the directory set by LoadPlugins(params), LoadPlugins(string) or LoadPluginDirect.
        /// The parameterless overloads scan whatever it holds at that moment.
        /// </summary>
        private static string Dir = null;

        public static string Directory { get { return Dir; } }

        /// <summary>
        /// Accepts only interface types; null, classes and already registered types return false.
        /// Because only interfaces pass, keys such as NULLPLUGIN or SkinBase can be present only if
        /// they are interfaces.
        /// </summary>
        private static bool AddPluginInterface(Type pluginBase)
        {
            if (pluginBase != null && pluginBase.IsInterface && !interfaces.ContainsKey(pluginBase))
            {
                interfaces.Add(pluginBase, new List<PluginInfo>());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registers the interfaces that plugins are searched for
        /// </summary>
        /// <param name="pluginBase">the interfaces that are searched for</param>
        public static void AddPluginsInterface(params Type[] pluginBase)
        {
            if (pluginBase != null) { foreach (Type type in pluginBase) AddPluginInterface(type); }
        }

        /// <summary>
        /// Finds plugins at "basedirectory\plugins", the parent's "plugins" directory or the base directory itself
        /// </summary>
        /// <param name="pluginBase">the interfaces that are searched for</param>
        /// <returns>false if an error occurred</returns>
        public static bool LoadPlugins(params Type[] pluginBase)
        {
            try
            {
                string curdir = AppDomain.CurrentDomain.BaseDirectory;
                Dir = curdir + "plugins";

                System.Collections.Generic.List<string> dirs;
                System.Collections.Generic.List<string> dirs2;

                if (!System.IO.Directory.Exists(Dir))
                {
                    // For example, base "C:\App\bin\" trims to "C:\App\bin", and its parent gives
                    // "C:\App\plugins".
                    DirectoryInfo di = System.IO.Directory.GetParent(curdir.Remove(curdir.Length - 1));
                    if (di != null)
                    {
                        Dir = di.ToString() + "\\plugins";
                    }
                }
                if (!System.IO.Directory.Exists(Dir))
                {
                    Dir = curdir.Remove(curdir.Length - 1);
                }
                // Add the interfaces
                AddPluginsInterface(pluginBase);

                // Look for assemblies that contain the plugin interface we're looking for
                LoadPlugins(out dirs, out dirs2);

                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error in PluginManagerClass", ex);
                return false;
            }
        }

        /// <summary>
        /// Scans the given directory with the interfaces already registered. The lists of found
        /// files are discarded.
        /// </summary>
        public static void LoadPlugins(string directory)
        {
            Dir = directory;
            System.Collections.Generic.List<string> res;
            System.Collections.Generic.List<string> res2;
            LoadPlugins(out res, out res2);
        }
        /// <summary>
        /// Rescans the current Dir, which stays null until some overload sets it.
        /// </summary>
        public static void LoadPlugins()
        {
            System.Collections.Generic.List<string> res;
            System.Collections.Generic.List<string> res2;
            LoadPlugins(out res, out res2);
        }
        /// <summary>
        /// Scans Dir, or Dir\lib when Dir has no matching files, and appends a PluginInfo under
        /// each registered interface that a type implements. AlreadyExist gets the file path once
        /// for each type and interface pair already listed, and NewPlugins once for each pair
        /// added, so a path can appear several times. A rescan only appends, so existing entries
        /// keep their Enabled state.
        /// </summary>
        public static void LoadPlugins(out System.Collections.Generic.List<string> AlreadyExist, out System.Collections.Generic.List<string> NewPlugins)
        {
            AlreadyExist = new System.Collections.Generic.List<string>();
            NewPlugins = new System.Collections.Generic.List<string>();
            if (!System.IO.Directory.Exists(Dir)) return;
            // When SkinBase is the only registered interface, only file names that contain "Skin"
            // are scanned.
            string mask = ((interfaces.Count == 1) && interfaces.ContainsKey(typeof(SkinBase)))
                    ? "*Skin*.eplug.dll" : "*.eplug.dll";

            string[] s = System.IO.Directory.GetFiles(Dir, mask);
            // The lib subfolder is tried only when the main folder has no matching files.
            if (s.Length == 0)
            {
                string libDir = System.IO.Path.Combine(Dir, "lib");
                if (System.IO.Directory.Exists(libDir))
                    s = System.IO.Directory.GetFiles(libDir, mask);
            }
            if (s == null) return;

            //Load the assemblies containing the plugin classes
            Assembly asm;
            Type[] types;
            bool add = false;
            List<PluginInfo> inter;
            PluginInfo pInf;
            Type tpBase = null;
            foreach (string Plugin in s)
            {
                try
                {
                    // Reflection-only loading reads metadata without running plugin code.
                    // Dependencies that cannot be resolved make GetTypes throw, and that exception
                    // is handled in the catch below.
                    asm = Assembly.ReflectionOnlyLoadFrom(Plugin);
                    if (asm == null) continue;

                    // Iterate the plugins in the assembly
                    foreach (Type tp in asm.GetTypes())
                    {
                        types = tp.GetInterfaces();
                        // A type that IsSkin accepts is filed only under SkinBase, whatever
                        // interfaces it really implements.
                        if (IsSkin(tp)) types = new Type[]{typeof(SkinBase)};
                            
                        // Iterate the plugin's interfaces
                        foreach (Type interf in types)
                        {
                            // Reset for each interface so that a match from the previous interface
                            // does not carry over.
                            tpBase = null;
                            // Find the interface in the global dictionary
                            foreach (Type Base in interfaces.Keys)
                            {
                                // Interfaces are matched by name for the same reason: an interface
                                // read from a reflection-only assembly is never reference-equal to
                                // the registered interface type.
                                if (Base.FullName == interf.FullName)
                                {
                                    tpBase = Base;
                                    break;
                                }
                            }
                            if (tpBase != null)
                            {
                                inter = interfaces[tpBase];
                                add = true;
                                // The check is made against the list for this interface only, so
                                // the same type can be listed under several interfaces.
                                foreach (PluginInfo plinfo in inter)
                                {
                                    // Duplicates are detected by type name rather than by
                                    // reference, because a reflection-only type and its executable
                                    // counterpart are distinct Type objects that share one name.
                                    if (tp.AssemblyQualifiedName == plinfo.Plugin.AssemblyQualifiedName)
                                    {
                                        add = false;
                                        AlreadyExist.Add(Plugin);
                                        break;
                                    }
                                }
                                if (add)
                                {
                                    // A type that implements two registered interfaces gets a
                                    // separate PluginInfo in each list, and each one reads the
                                    // same registry value.
                                    pInf = new PluginInfo(tp);
                                    // Skin entries get a fixed resource description, which
                                    // replaces any text from PluginDescAttribute.
                                    if (tpBase == typeof(SkinBase))
                                        pInf.Description = global::Resources.GlobalTR.SpecialGraphicalUserInterfaceExtensionsSkins;
                                    inter.Add(pInf);
                                    Log.Info(string.Format("Plugin \"{0}\"({1}) was added.\r\n\t Location:{2} Enabled:{3}",
                                        pInf.Name,pInf.ToString(),Plugin,pInf.Enabled));
                                    NewPlugins.Add(Plugin);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing file is recorded as a NULLPLUGIN placeholder only when NULLPLUGIN
                    // is a registered key. Types already added from that file before the failure
                    // stay listed.
                    Log.Error("Can't Add DLL!: " + Plugin, ex);
                    if (interfaces.TryGetValue(typeof(NULLPLUGIN), out inter))
                    {
                        inter.Add(new PluginInfo(Plugin));
                    }
                }
            }
            // Runs after every scan, so enabled skins found now are loaded and registered; skins
            // loaded earlier are skipped by the ReflectionOnly check.
            SkinRegister();
        }

        /// <summary>
        /// Recognises a skin by the namespace "DevExpress.UserSkins" together with a public static
        /// Register method. GetMethod throws when several public Register overloads exist, and that
        /// exception reaches the caller.
        /// </summary>
        public static bool IsSkin(Type typ)
        {
            if (typ.Namespace != "DevExpress.UserSkins") return false;
            MethodInfo meth = typ.GetMethod("Register");
            if (meth == null || !meth.IsStatic)
                return false;
            return true;
        }
        /// <summary>
        /// Clears the registered interfaces as well as the plugins found, so interfaces must be
        /// added again before the next scan.
        /// </summary>
        public static void UnLoadPlugins()
        {
            interfaces.Clear();
        }

        /// <summary>
        /// Returns null when T was never registered; otherwise it returns new instances of every
        /// enabled plugin. Each Create may load its assembly. A plugin that fails to load,
        /// construct or cast to T is logged and left out.
        /// </summary>
        public static List<T> GetPluginObjects<T>()
        {
            Type tp = typeof(T);
            if (!interfaces.ContainsKey(tp)) return null;
            List<T> ret = new List<T>();
            foreach (PluginInfo inf in interfaces[tp])
            {
                try
                {
                    if (inf.Enabled)
                    {
                        ret.Add((T)inf.Create());
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Can't create object from Type!:" + inf.ToString(), ex);
                }
            }
            return ret;
        }
        /// <summary>
        /// Applies the same filter without creating objects: the enabled entries for T, or null
        /// when T is not registered.
        /// </summary>
        public static List<PluginInfo> GetPlugins<T>()
        {
            Type tp = typeof(T);
            if (!interfaces.ContainsKey(tp)) return null;
            List<PluginInfo> ret = new List<PluginInfo>();
            foreach (PluginInfo inf in interfaces[tp])
            {
                if (inf.Enabled)
                {
                    ret.Add(inf);
                }
            }
            return ret;
        }
        /// <summary>
        /// Flattens every list in dictionary order, including disabled entries and placeholders.
        /// </summary>
        public static List<PluginInfo> GetAllPlugins()
        {
            List<PluginInfo> ret = new List<PluginInfo>();
            foreach (List<PluginInfo> inf in interfaces.Values)
            {
                ret.AddRange(inf);
            }
            return ret;
        }

        /// <summary>
        /// For each enabled skin that is still reflection-only, loads its file, swaps in the
        /// executable type and calls Register. Errors are logged per skin and do not stop the
        /// others.
        /// </summary>
        public static void SkinRegister()
        {
            List<PluginInfo> Skins;
            if (interfaces.TryGetValue(typeof(SkinBase), out Skins) && Skins != null)
            {
                foreach (PluginInfo inf in Skins)
                {
                    try
                    {
                        if (inf.Enabled && inf.Plugin.Assembly.ReflectionOnly)
                        {
                            Type loaded = Assembly.LoadFile(inf.Plugin.Assembly.Location).GetType(inf.Plugin.FullName);
                            if (loaded != null)
                            {
                                inf.Plugin = loaded;
                                // Register is invoked as a static method with no arguments. IsSkin
                                // checked that it is static, but not what parameters it takes.
                                loaded.GetMethod("Register").Invoke(null, null);
                                Log.Info(string.Format("Skin \"{0}\" was Registered", inf.Name));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(string.Format("Can't Register skin \"{0}\"", inf.Name), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Bypasses the registry and the interfaces dictionary. It loads
        /// BaseDirectory\plugins\&lt;name&gt;.eplug.dll for execution and instantiates the first
        /// type implementing an interface named like T, enabled or not. It also overwrites Dir, so
        /// a later parameterless LoadPlugins scans that folder. Returns null for a missing file, no
        /// matching type, or any exception.
        /// </summary>
        public static T LoadPluginDirect<T>(string name) where T : class
        {
            try
            {
                string curdir = AppDomain.CurrentDomain.BaseDirectory;
                Dir = curdir + "plugins";

                Assembly asm = Assembly.LoadFrom(Dir + "\\" + name + ".eplug.dll");
                if (asm == null) return default(T);

                Type[] types = asm.GetTypes();
                Type current = null;

                if (types == null)
                    return default(T);
                // Iterate the plugins in the assembly
                foreach (Type type in types)
                {
                    // GetInterface matches by name; typeof(T).ToString() gives the full name of T,
                    // so the match works across load contexts.
                    if (type.GetInterface(typeof(T).ToString()) != null)
                    {
                        current = type;
                        break;
                    }
                }
                if (current == null) return default(T);
                return Activator.CreateInstance(current) as T;
            }
            catch (Exception ex)
            {
                Log.Error("Error while loading plugin directly.", ex);
            }
            return default(T);
        }

        #region Plugins ID
        /// <summary>
        /// Builds a new table on every call that maps numeric IDs to type full names. The
        /// hexadecimal keys fall in the decimal ranges named by the block comments; for example,
        /// 0x201 is 513.
        /// </summary>
        public static Dictionary<uint, string> GetPluginsIDs()
        {
            return new Dictionary<uint, string>()
            {
                /*1-255 - Plugins for Exports*/
                {1, "UserReport.eplug.UserReport"},
                /*257-511 - Plugins for Calculations*/
                {0x101, "Histogram.HistogramPlugin"},
                {0x102, "ScatterPlot.ScatterPlotPlugin"},
                {0x103, "QCompensation.QCompensationPlugin"},
                {0x104, "StatsGraf.eplug.StatsGrafPlugin"},
                {0x105, "HeatMap3D.eplug.HeatMap3DPlugin"},
                {0x106, "DJ2.eplug.DJ2Plugin"},
                {0x107, "DJ4.eplug.DJ4Plugin"},
                /*513-767 - Plugins for Reports*/
                {0x201, "Reports.PQEventsReport"},
                {0x202, "PQTrendOscilogramReport.PQTrendOscilogramReport"},
                {0x203, "RVCReport.eplug.RVCReport"},
                {0x204, "StatisticalAnalysis.eplug.StatisticalAnalysis"},
                {0x205, "AverageMaxReport.eplug.AverageMaxReport"},
                {0x206, "DemandReport.eplug.DemandReport"},
                {0x207, "PowerReport.eplug.PowerReport"},
                {0x208, "EN50160Report.eplug.EN50160Report"},
                {0x209, "EMC_LFReport.eplug.EMC_LFReport"},
                {0x20A, "RCMReport.eplug.RCMReport"},
                /*769-1023 - Plugins for Envis.online*/
                {0x301, "EOnlineReports.eplug.ReportsServicePlugin"},
                {0x302, "EOnlineReports.eplug.ReportsClientPlugin"},
                /*1025-1279 - Plugins for gadgets*/
                {0x401, "EOnlineGadgets.eplug.GadgetsServicePlugin"},
                {0x402, "EOnlineGadgets.eplug.GadgetsClientPlugin"},
                /*1281-1535 - Plugins for multifunctional*/
                {0x501, "OscillogramCalculation.eplug.OscillogramCalculation"},
                /*1537-1791 - Plugins for Export*/
                {0x601, "PQDif.PQDifExport"},
                {0x602, "QuaneNo.eplug.QuaneNo"},
                {0x603, "NeQualExport.eplug.NeQualExport"},
                {0x604, "V2dipExport.eplug.V2dipExport"},
                {0x605, "Custom1Export.eplug.Custom1Export"},
                {0x606, "StationExport.eplug.StationExport"},
                {0x607, "COMTRADEExport.eplug.COMTRADEExport"},
                {0x608, "CEZMDTSExport.eplug.CEZMDTSExport"},
            };
        }
        #endregion
    }

    #region Archive
    /// <summary>
    /// Holds one record's values over time, plus a map from a merged time axis to this record's own
    /// sample indexes.
    /// </summary>
    public class ArchiveData
    {
        public SmpMeasNameDB Record;
        public int RecID;
        public byte Arch;
        /// <summary>
        /// This record's timestamps, which SetIds and SetIds2 look up in order on the merged axis.
        /// </summary>
        public List<DateTime> Times;

        /// <summary>
        /// After SetIds, holds one entry per merged-axis position starting at startID: the index
        /// into Times, or -1 where this record has no sample.
        /// </summary>
        public List<int> IDs;
        /// <summary>
        /// The position on the merged axis of this record's first timestamp.
        /// </summary>
        public int startID;

        public List<PropData> Data;
        /// <summary>
        /// Walks aTimes and Times together, so aTimes must contain every entry of Times in the same
        /// order. For example, aTimes [t0,t1,t2,t3] with Times [t1,t3] gives startID 1 and IDs
        /// [0,-1,1]. IDs ends at the last matched time, so later positions of aTimes have no entry.
        /// An empty Times leaves IDs empty and startID unchanged.
        /// </summary>
        public void SetIds(List<DateTime> aTimes)
        {
            int aCount = aTimes.Count;
            int tCount = Times.Count;
            IDs = new List<int>();

            int ids = -1;

            if (tCount == 0) return;
            DateTime time = Times[0];
            while (aTimes[++ids] != time) ;

            startID = ids;
            IDs.Add(0);

            for (int i = 1; i < tCount; i++)
            {
                time = Times[i];
                while (true)
                {
                    if (aTimes[++ids] == time)
                    {
                        IDs.Add(i);
                        break;
                    }
                    else
                    {
                        IDs.Add(-1);
                    }
                }
            }
        }
        /// <summary>
        /// Does the same walk over an axis that interleaves several records. An entry matches only
        /// when both Time and ID equal this record's; entries of other records become -1. For
        /// example, with RecID 1, aTimes [(t0,1),(t0,2),(t1,1)] and Times [t0,t1], it gives startID
        /// 0 and IDs [0,-1,1]. This record's entries must appear in the order of Times, as they do
        /// when aTimes is sorted with CompareTimePriority.
        /// </summary>
        public void SetIds2(List<TimeID> aTimes)
        {
            int tCount = Times.Count;
            IDs = new List<int>();

            int ids = -1;

            if (tCount == 0) return;
            int RecID = this.RecID;
            DateTime time = Times[0];
            TimeID timeId;
            do
            {
                timeId = aTimes[++ids];
            } while ((timeId.Time != time) || (timeId.ID != RecID));

            startID = ids;
            IDs.Add(0);

            for (int i = 1; i < tCount; i++)
            {
                time = Times[i];
                while (true)
                {
                    timeId = aTimes[++ids];
                    if (timeId.Time == time && timeId.ID == RecID)
                    {
                        IDs.Add(i);
                        break;
                    }
                    else
                    {
                        IDs.Add(-1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps a property descriptor and collects one value per AddValue call. Prop must be a
    /// PropertyDescEx, or the casts throw InvalidCastException.
    /// </summary>
    public class PropData : PropDescMulty
    {
        public ArchiveData Parent;
        public PropDescMulty Prop;

        public List<object> Values;

        public PropData(PropDescMulty Prop)
        {
            this.Prop = Prop;
            Values = new List<object>();
            Name = Prop.Name;
            QuantityAtribute = ((PropertyDescEx)Prop).QuantityAtribute;
        }

        /// <summary>
        /// Reads the property's value from obj through the wrapped descriptor and appends it, so
        /// Values keeps the order of the calls.
        /// </summary>
        public void AddValue(object obj)
        {
            Values.Add(((PropertyDescEx)Prop).GetValue(obj));
        }
        public override Type GetReturnType()
        {
            return ((PropertyDescEx)Prop).GetReturnType();
        }
    }

    /// <summary>
    /// Groups the PropData of one property across cnt records. The constructor fills only slot
    /// recID, so the other slots start null, and recID must be below cnt.
    /// </summary>
    public class PropDataArray : PropDescMulty
    {
        /// <summary>
        /// Taken from the PropData given to the constructor, so the whole group reports that return
        /// type.
        /// </summary>
        Type t;
        public PropData[] PropD;
        public PropDataArray(PropData Prop, int recID, int cnt)
        {
            PropD = new PropData[cnt];
            Name = Prop.Name;
            QuantityAtribute = ((PropertyDescEx)Prop).QuantityAtribute;
            PropD[recID] = Prop;
            t = ((PropertyDescEx)Prop).GetReturnType();
        }
        public override Type GetReturnType()
        {
            return t;
        }
    }

    /// <summary>
    /// A point on a merged time axis: a timestamp and the record it belongs to.
    /// </summary>
    public struct TimeID
    {
        public DateTime Time;
        public int ID;
        public TimeID(DateTime time,int iD)
        {
            Time = time;
            ID = iD;
        }
        /// <summary>
        /// A comparison for List.Sort that orders by time and then by ID for equal times. For
        /// example, (t1,5) sorts before (t1,7) and after (t0,9).
        /// </summary>
        public static int CompareTimePriority(TimeID a, TimeID b)
        {
            int i = a.Time.CompareTo(b.Time);
            if (i != 0)
                return i;
            return (a.ID.CompareTo(b.ID));
        }
    }
    #endregion

    #region Recent Files
    /// <summary>
    /// String representation of File string
    /// "E--File Path--" ------ for load SPm_Names
    /// "D--Database     ||User Name||eUser||ObjInfo||ObjProp||PrDvNo||measName--" ------ load from DB
    /// </summary>
    public class RecentFile
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RecentFile));
        /// <summary>
        /// The first character gives the entry kind: 'D' means a database, and anything else is
        /// treated as a file. The rest is either a path or a ||-separated list built by
        /// ArrayToString.
        /// </summary>
        public string File;
        public RecentFile(string File)
        {
            this.File = File;
        }

        /// <summary>
        /// A null or empty File counts as not a database.
        /// </summary>
        public bool isDB
        {
            get
            {
                if (File == null || File.Length == 0) return false;
                return File[0] == 'D';
            }
        }

        /// <summary>
        /// For a database entry, shows server\database, then " | user" and ": eUser" when present,
        /// then the record's MeasurementPath when ten or more fields were stored; it returns null
        /// if server or database is missing. For a file entry, shows only the file name.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(File)) return null;
            if (isDB)
            {
                string server, database, userName, eUser; SmpMeasNameDB Row;
                GetDB(null, out server, out database, out userName, out eUser, out Row);
                if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database)) return null;
                string ret = server + "\\" + database + (string.IsNullOrEmpty(userName) ? "" : " | " + userName) +
                    (string.IsNullOrEmpty(eUser) ? "" : ": " + eUser);
                if (Row != null)
                    ret += " " + Row.MeasurementPath;
                return ret;
            }
            else return Path.GetFileName(File.Substring(1, File.Length - 1));
        }

        /// <summary>
        /// Removes the kind character and returns the full path. Returns null for database entries
        /// and empty entries.
        /// </summary>
        public string GetFileName()
        {
            if (isDB)
                return null;
            if (File == null || File.Length == 0) return null;
            return File.Substring(1, File.Length - 1);
        }

        /// <summary>
        /// Splits the text after 'D' into fields: 0 server, 1 database, 2 user and 3 optional
        /// eUser, turning empty user names into null. With ten or more fields it also builds an
        /// unsaved SmpMeasNameDB chain from fields 4 to 9, attached to session when one is given.
        /// Returns false, with every out value null, for a non-database entry or fewer than three
        /// fields.
        /// </summary>
        public bool GetDB(
            DevExpress.Xpo.Session session,
            out string server, out string database, out string userName, out string eUser,
            out SmpMeasNameDB Record
            )
        {
            server = null;
            database = null;
            userName = null;
            eUser = null;
            Record = null;
            if (!isDB) return false;
            string[] arr = StringToArray(File.Substring(1, File.Length - 1));
            int length = arr.Length;
            if (length < 3) return false;
            server = arr[0];
            database = arr[1];
            userName = arr[2];
            if (userName == "") userName = null;
            eUser = length > 3 ? arr[3] : null;
            if (eUser == "") eUser = null;

            if (length >= 10)
            {
                SmpObjectDB Object = session == null ? new SmpObjectDB() : new SmpObjectDB(session);
                Object.objekt = arr[4];
                SmpIdentifyDB Identify = session == null ? new SmpIdentifyDB() : new SmpIdentifyDB(session);
                uint Res = 0;
                // A field that fails to parse leaves the property at its default value. The device
                // type is narrowed to ushort.
                if (uint.TryParse(arr[5], out Res))
                    Identify.PropsTypeDB = (EPropsType)Res;
                if (uint.TryParse(arr[6], out Res))
                    Identify.DeviceTypeDB = (ushort)Res;
                if (uint.TryParse(arr[7], out Res))
                    Identify.DeviceNo = Res;
                // The archive name in field 8 is used only for the TYPEARR props type.
                if (Identify.PropsTypeDB == EPropsType.TYPEARR)
                {
                    Identify.ArchiveDef = session == null ? new ArchiveDefinition() : new ArchiveDefinition(session);
                    Identify.ArchiveDef.Name = arr[8];
                }
                Identify.objekt = Object;
                Record = session == null ? new SmpMeasNameDB() : new SmpMeasNameDB(session);
                Record.identifyDB = Identify;
                Record.measName = arr[9];
            }
            return true;
        }

        /// <summary>
        /// Escapes each '|' as "|'" and joins the items with "||", so a '|' at the edge of an item
        /// cannot merge into a separator; null items become empty fields. For example, ["a|b",
        /// null, "c"] gives "a|'b||||c". Returns null for null input, for an empty sequence, and
        /// when the only item is null or empty.
        /// </summary>
        public static string ArrayToString(IEnumerable<string> strings)
        {
            if (strings == null) return null;
            string ret = "";
            foreach (string arr in strings)
            {
                ret += arr == null ? "||" : ((arr as string).Replace("|", "|'") + "||");
            }
            if (ret.Length > 2)
                return ret.Substring(0, ret.Length - 2);
            return null;
        }
        /// <summary>
        /// Reverses ArrayToString: it splits on "||" and then turns "|'" back into '|'. The example
        /// above splits back to ["a|b", "", "c"], so a null item comes back as an empty string.
        /// </summary>
        public static string[] StringToArray(string str)
        {
            if (str == null) return null;
            string[] arr = str.Split(new string[] { "||" }, StringSplitOptions.None);
            int cnt = arr.Length;
            for (int i = 0; i < cnt; i++)
            {
                if (arr[i] != null)
                    arr[i] = arr[i].Replace("|'", "|");
            }
            return arr;
        }
    }
    #endregion
}
