/*
 * Keeps text data in one file that is read and replaced as a whole; Read returns null when the
 * file does not exist.
 */
using System;
using System.IO;

namespace IxviDor.Main.Models.Storage
{
    public class Storage
    {
        private string _filePath;

        public Storage(string filePath)
        {
            _filePath = filePath;
        }

        public static Storage CreateInUserStorage(string name)
        {
            // Places the file in the user's application-data folder, named by the given name plus
            // .json.
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                name + ".json");
            return new Storage(filePath);
        }

        public string? Read()
        {
            if (File.Exists(_filePath))
            {
                return File.ReadAllText(_filePath);
            }

            return null;
        }

        public void Write(string data)
        {
            File.WriteAllText(_filePath, data);
        }
    }
}
