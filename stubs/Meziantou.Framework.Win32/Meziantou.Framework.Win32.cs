// Stand-in for Meziantou.Framework.Win32.CredentialManager (Windows credential store): credentials are kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Meziantou.Framework.Win32
{
    public enum CredentialPersistence
    {
        Session = 1,
        LocalMachine = 2,
        Enterprise = 3,
    }

    public sealed class Credential
    {
        public string ApplicationName { get; }
        public string UserName { get; }
        public string Password { get; }
        public CredentialPersistence Persistence { get; }

        public Credential(string applicationName, string userName, string password, CredentialPersistence persistence)
        {
            ApplicationName = applicationName;
            UserName = userName;
            Password = password;
            Persistence = persistence;
        }
    }

    public static class CredentialManager
    {
        private static readonly Dictionary<string, Credential> store = new Dictionary<string, Credential>(StringComparer.OrdinalIgnoreCase);

        public static Credential ReadCredential(string applicationName)
        {
            lock (store)
                return store.TryGetValue(applicationName, out Credential c) ? c : null;
        }

        /// <summary>
        /// The persistence value is only stored: every credential vanishes with the process,
        /// whereas the Windows store keeps LocalMachine and Enterprise credentials across logons.
        /// </summary>
        public static void WriteCredential(string applicationName, string userName, string secret, CredentialPersistence persistence)
        {
            lock (store)
                store[applicationName] = new Credential(applicationName, userName, secret, persistence);
        }

        /// <summary>
        /// The filter may end in or hold '*' wildcards, as in the Windows store.
        /// </summary>
        public static IReadOnlyList<Credential> EnumerateCredentials(string filter)
        {
            Regex r = new Regex("^" + Regex.Escape(filter ?? "*").Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            lock (store)
                return store.Values.Where(c => r.IsMatch(c.ApplicationName)).ToList();
        }
    }
}
