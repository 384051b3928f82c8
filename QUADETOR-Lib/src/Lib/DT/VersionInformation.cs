 
 namespace QUADETOR.Lib.DT
 { 
     /// <summary>
     /// Класс хранит информацию о ревизии приложения
     /// </summary>
     public static class VersionInformation
     {
        /// <summary>
        /// Номер ревизии SVN
        /// </summary>
        public const string WCREV = "17691";

        /// <summary>
        /// Имя приложения
        /// </summary>
        public static readonly string AssemblyName = typeof(VersionInformation).Assembly.GetName().Name;
 
        /// <summary>
        /// Полное имя приложения
        /// </summary>
        public static string FullVersionInfo => AssemblyName + " rev. " + AssemblyVersion + " (" + AssemblyFileVersion + ") " + ReleaseType;
 
        /// <summary>
        /// Мажорная версия
        /// </summary>
        public const string MajorVersion = "8.1";

        /// <summary>
        /// Минорная версия
        /// </summary>
        public const string MinorVersion = "58.17691";

        
        /// <summary>
        /// Версия файла сборки
        /// </summary>
        public const string AssemblyFileVersion = "8.1.58.17691";

        /// <summary>
        /// Версия для Assembly
        /// </summary>
        public const string AssemblyVersion = "8.1.58.17691";

        /// <summary>
        /// Дата последнего изменения
        /// </summary>
        public const string WCDATE = "2026/07/28 15:05:26";
 
        /// <summary>
        /// Дата компиляции
        /// </summary>
        public const string WCBUILD = "2026/07/29 08:21:59";

        /// <summary>
        /// Тип релиза
        /// </summary>
        public const string ReleaseType = "R";
    }
 } 
