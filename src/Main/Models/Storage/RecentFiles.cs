using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Main.Models.Storage
{
    /// <summary>
    ///     Ruft die zuletzt verwendeten Dateien ab oder legt sie fest. Ist ein Singleton.
    /// </summary>
    public class RecentFiles
    {
        private static RecentFiles _instance;

        /// <summary>
        ///     Singleton, ruft die Instanz ab.
        /// </summary>
        /// <returns></returns>
        public static RecentFiles GetInstance()
        {
            // The first call builds the instance, which reads the stored list from disk.
            if (_instance == null)
            {
                _instance = new RecentFiles();
            }

            return _instance;
        }


        private Storage _storage;

        /// <summary>
        ///     Enthaltene Liste mit allen Dateipfaden.
        /// </summary>
        private List<string> _list = new List<string>();

        private RecentFiles()
        {
            _storage = Storage.CreateInUserStorage("RecentFiles");
            string json = _storage.Read();
            // Read returns null when no file has been written yet, and the list then stays empty.
            if (json != null)
            {
                _list =
                    (List<string>)JSON.Parse(new DataContractJsonSerializer(typeof(List<string>)), json);
            }
        }

        /// <summary>
        ///     Gibt die überein geholte Liste zuletzt verwenderte Dateipfaden zurück.
        ///     In der richtigen Reinhenfolge, die neuste Datei sind also die ersten in der Liste.
        /// </summary>
        /// <returns></returns>
        public List<string> Get()
        {
            // The list is kept oldest first, so the copy is reversed to put the newest first.
            // Callers get a copy and cannot change the stored list.
            List<string> copyList = new List<string>();
            copyList.AddRange(_list);
            copyList.Reverse();
            return copyList;
        }

        /// <summary>
        ///     Hängt einen neuen Pfad in die Liste der zuletzt verwendeten Dateien an.
        /// </summary>
        /// <param name="filePath"></param>
        public void Append(string filePath)
        {
            // Removing an existing entry first moves a reopened path to the newest end instead of
            // listing it twice. The match is exact and case-sensitive.
            if (_list.FirstOrDefault(x => x == filePath) != null)
            {
                _list.Remove(filePath);
            }

            _list.Add(filePath);
            // The list holds at most 50 paths. Index 0 is the oldest and is dropped when a 51st is
            // added.
            if (_list.Count > 50)
            {
                _list.RemoveAt(0);
            }

            // Every append rewrites the whole file.
            var json = JSON.Stringify(new DataContractJsonSerializer(typeof(List<string>)), _list);
            _storage.Write(json);
        }
    }
}
