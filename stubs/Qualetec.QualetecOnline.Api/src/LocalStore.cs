/*
 * Stands in for the QualetecOnline service's own data. The store is a folder on this machine,
 * named by the appSettings key "QualetecOnlineDataFolder" (default: QualetecOnline next to this assembly):
 *   vehicles.json  - the vehicle register the lookups answer from (a JSON array of Models.Vehicle)
 *   accounts.json  - the account balances, { "<key>": { "<accountType>": balance } }
 *   sms.json       - every SMS message the service is sent, appended in order
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Newtonsoft.Json;

namespace Qualetec.QualetecOnline.Api
{
    internal static class LocalStore
    {
        private static readonly object sync = new object();

        internal static string Folder
        {
            get
            {
                var folder = ConfigurationManager.AppSettings["QualetecOnlineDataFolder"];
                return string.IsNullOrWhiteSpace(folder)
                    ? Path.Combine(Path.GetDirectoryName(typeof(LocalStore).Assembly.Location), "QualetecOnline")
                    : folder;
            }
        }

        internal static T Read<T>(string fileName) where T : new()
        {
            lock (sync)
            {
                var path = Path.Combine(Folder, fileName);
                return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
            }
        }

        internal static void Append<T>(string fileName, T item)
        {
            lock (sync)
            {
                var items = Read<List<T>>(fileName);
                items.Add(item);
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, fileName), JsonConvert.SerializeObject(items, Formatting.Indented));
            }
        }
    }
}
