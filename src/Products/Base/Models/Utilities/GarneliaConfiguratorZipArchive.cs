/*
 * Holds a zip archive in memory for reading and replacing files by name, starting empty or from
 * given bytes. The archive stays open over a MemoryStream until GetBytes disposes it to flush the
 * entries. GetBytes or WriteTo must therefore come after all other calls.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System;

namespace IxviDor.Products.Base.Models.Utilities
{
    public class GarneliaConfiguratorZipArchive
    {
        ZipArchive zip;
        MemoryStream memoryStream;

        public GarneliaConfiguratorZipArchive()
        {
            memoryStream = new MemoryStream();
            // leaveOpen keeps memoryStream usable after the archive is disposed, which GetBytes
            // relies on.
            zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
        }

        public GarneliaConfiguratorZipArchive(byte[] data)
        {
            memoryStream = new MemoryStream();
            // The data is copied into an expandable stream because Update mode needs a stream it
            // can write to and grow.
            new MemoryStream(data).CopyTo(memoryStream);

			try
			{
                zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
            }
            catch(Exception)
			{
                memoryStream = new MemoryStream();
                zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
            }
        }

        public void SetFromString(string filename, string content)
        {
            SetFile(filename, Encoding.UTF8.GetBytes(content));
        }

        public void SetFile(string filename, byte[] data)
        {
            // CreateEntry adds a new entry even if one with the same name exists, so the entries that
            // GetFile would find under this name are deleted first.
            zip.Entries.Where(entry => entry.Name.Equals(filename)).ToList().ForEach(entry => entry.Delete());
            using (var entryStream = zip.CreateEntry(filename, System.IO.Compression.CompressionLevel.Fastest).Open())
            {
                using (var memStream = new MemoryStream(data))
                {
                    memStream.CopyTo(entryStream);
                }
            }
        }

        public byte[] GetFile(string filename)
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                // Name is the last segment of the entry path, so the first entry with that file
                // name in any folder is returned.
                if (entry.Name.Equals(filename))
                {
                    using var openedEntry = entry.Open();
                    using var memStream = new MemoryStream();
                    openedEntry.CopyTo(memStream);
                    return memStream.ToArray();
                }
            }
            return null;
        }

        public byte[] GetBytes()
        {
            //Dispose is needed to write everything
            zip.Dispose();
            return memoryStream.ToArray();
        }

        public void WriteTo(string filePath)
        {
            File.WriteAllBytes(filePath, GetBytes());
        }
    }
}
