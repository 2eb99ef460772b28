// Stand-in for the outside library's zip helper: a zip file that holds JSON entries.
using System;
using System.IO.Compression;
using System.Text.Json;
using System.Threading.Tasks;

namespace RyzStudio.IO.Compression
{
    public static class ZFile
    {
        /// <summary>
        /// Gives default when the file or the entry is missing or the entry is not valid JSON for T.
        /// </summary>
        public static async Task<T> ReadFile<T>(string zipFilename, string entryName)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipFilename))
                {
                    ZipArchiveEntry entry = archive.GetEntry(entryName);
                    if (entry == null)
                        return default;
                    using (var stream = entry.Open())
                        return await JsonSerializer.DeserializeAsync<T>(stream);
                }
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Writes a new zip holding the one entry; an existing file is not overwritten.
        /// </summary>
        public static async Task<GenericResult> WriteFile<T>(string zipFilename, string entryName, T value, JsonSerializerOptions options)
        {
            try
            {
                using (ZipArchive archive = ZipFile.Open(zipFilename, ZipArchiveMode.Create))
                using (var stream = archive.CreateEntry(entryName).Open())
                    await JsonSerializer.SerializeAsync(stream, value, options);
                return GenericResult.Create();
            }
            catch (Exception ex)
            {
                return GenericResult.Fault(ex.Message);
            }
        }
    }
}
