// Stand-in for the outside library's JSON file helper, built on System.Text.Json.
using System;
using System.IO;
using System.Text.Json;

namespace RyzStudio.Text.Json
{
    public static class JsonSerialiser
    {
        /// <summary>
        /// Gives default when the file is missing or not valid JSON for T.
        /// </summary>
        public static T DeserialiseFile<T>(string filename)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(File.ReadAllText(filename));
            }
            catch (Exception)
            {
                return default;
            }
        }

        public static GenericResult SerialiseFile<T>(string filename, T value)
        {
            try
            {
                File.WriteAllText(filename, JsonSerializer.Serialize(value, new JsonSerializerOptions { WriteIndented = true }));
                return GenericResult.Create();
            }
            catch (Exception ex)
            {
                return GenericResult.Fault(ex.Message);
            }
        }
    }
}
