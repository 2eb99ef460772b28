/*
 * Describes one launcher tile: the process to start with its arguments, working directory, window
 * style and elevation flag, its grid position, and child items when it is a group. The Clean*
 * properties resolve the stored strings on each read. They first expand environment variables,
 * then replace a %FIRST% or %LAST% token with the name of the first or last subfolder that
 * Directory.GetDirectories returns for the text before the token. The chosen folder name is cached
 * in Version, so reading a Clean property can change the model. Later reads reuse that cached name
 * while the path built from it still exists as a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.Json.Serialization;
using RyzStudio.Text.Json;

namespace RokettoLaunch.Models
{
    public class TileModel
    {

        public string Title { get; set; }

        public string ProcessFilename { get; set; }
        public string ProcessArgument { get; set; }
        public string ProcessWorkingDirectory { get; set; }
        public System.Diagnostics.ProcessWindowStyle ProcessWindowStyle { get; set; }
        public bool ProcessAsAdmin { get; set; }

        [JsonConverter(typeof(JsonPointConverter))]
        public Point Position { get; set; }

        public List<TileModel> Items { get; set; } = new List<TileModel>();
        public bool IsGroup { get; set; }

        public string Version { get; set; }

        public override string ToString()
        {
            return this.Title ?? string.Empty;
        }

        /// <summary>
        /// Excluded from JSON because it is derived from ProcessFilename on every read. Blank or
        /// whitespace input yields an empty string, not null.
        /// </summary>
        [JsonIgnore]
        public string CleanProcessFilename
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ProcessFilename))
                    return this.ResolvePath(path: this.ProcessFilename);
                return string.Empty;
            }
        }
        [JsonIgnore]
        public string CleanProcessArgument
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ProcessArgument))
                    return this.ResolvePath(path: this.ProcessArgument);
                return string.Empty;
            }
        }
        [JsonIgnore]
        public string CleanProcessWorkingDirectory
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ProcessWorkingDirectory))
                    return this.ResolvePath(path: this.ProcessWorkingDirectory);
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits at the first occurrence of the needle, dropping the needle itself; for example,
        /// "C:\App\%FIRST%\run.exe" with "%FIRST%" gives ("C:\App\", "\run.exe"). Returns null when
        /// either argument is blank or the needle is absent.
        /// </summary>
        private Tuple<string, string> SplitPath(string path, string needle)
        {
            if (string.IsNullOrWhiteSpace(value: path))
                return null;
            if (string.IsNullOrWhiteSpace(value: needle))
                return null;
            if (!path.Contains(value: needle))
                return null;

            string beforePath = path.Substring(startIndex: 0, length: path.IndexOf(value: needle));
            string after = path.Substring(startIndex: path.IndexOf(value: needle) + needle.Length);

            return new Tuple<string, string>(item1: beforePath, item2: after);
        }

        /// <summary>
        /// Lists only the top-level subdirectories of the text before the token and returns the
        /// bare folder name of the first entry. A listing error is swallowed and treated like an
        /// empty folder, giving null.
        /// </summary>
        private string GetFirstPath(string value)
        {
            Tuple<string, string> tokens = this.SplitPath(path: value, needle: "%FIRST%");
            if (tokens == null)
                return null;

            string[] folders = new string[0];
            try
            {
                folders = Directory.GetDirectories(path: tokens.Item1, searchPattern: "*", searchOption: SearchOption.TopDirectoryOnly);
            }
            catch
            {
            }
            if (folders.Length == 0)
                return null;
            return Path.GetFileName(path: folders[0]);
        }
        /// <summary>
        /// Same as GetFirstPath, but returns the name of the last entry in the listing.
        /// </summary>
        private string GetLastPath(string value)
        {
            Tuple<string, string> tokens = this.SplitPath(path: value, needle: "%LAST%");
            if (tokens == null)
                return null;

            string[] folders = new string[0];
            try
            {
                folders = Directory.GetDirectories(path: tokens.Item1, searchPattern: "*", searchOption: SearchOption.TopDirectoryOnly);
            }
            catch
            {
            }
            if (folders.Length == 0)
                return null;
            return Path.GetFileName(path: folders[folders.Length - 1]);
        }

        /// <summary>
        /// Environment variables are expanded first, so the part before a token may itself contain
        /// variables. %FIRST% is replaced before %LAST%, and both resolvers read and write the same
        /// Version.
        /// </summary>
        private string ResolvePath(string path)
        {
            string resolvedPath = Environment.ExpandEnvironmentVariables(name: path);
            if (resolvedPath.Contains(value: "%FIRST%"))
                resolvedPath = this.ResolveFirstPath(value: resolvedPath);
            if (resolvedPath.Contains(value: "%LAST%"))
                resolvedPath = this.ResolveLastPath(value: resolvedPath);
            return resolvedPath;
        }
        /// <summary>
        /// Returns the input unchanged when there is no token or when the folder before the token
        /// is missing or cannot be checked.
        /// </summary>
        private string ResolveFirstPath(string value)
        {
            Tuple<string, string> tokens = this.SplitPath(path: value, needle: "%FIRST%");
            if (tokens == null)
                return value;
            try
            {
                if (!Directory.Exists(path: tokens.Item1))
                    return value;
            }
            catch (Exception)
            {
                return value;
            }

            // A cached Version is tried first. With Version "1.2" and "C:\App\%FIRST%\run.exe", it
            // checks "C:\App\1.2\run.exe" and returns that path if the file exists, without
            // listing folders. The check uses File.Exists, so a path that names a directory, such
            // as a working directory, always falls through to the listing.
            if (!string.IsNullOrWhiteSpace(value: this.Version))
            {
                string targetFilename = tokens.Item1 + this.Version + tokens.Item2;
                try
                {
                    if (File.Exists(path: targetFilename))
                        return targetFilename;
                }
                catch (Exception)
                {
                }
            }

            string firstFolder = this.GetFirstPath(value: value);
            if (firstFolder == null)
                return value;

            // Caches the chosen folder name, so later reads try it first.
            this.Version = firstFolder;
            return tokens.Item1 + firstFolder + tokens.Item2;
        }
        /// <summary>
        /// Mirrors ResolveFirstPath, but takes the last subfolder entry and caches that name in
        /// Version instead.
        /// </summary>
        private string ResolveLastPath(string value)
        {
            Tuple<string, string> tokens = this.SplitPath(path: value, needle: "%LAST%");
            if (tokens == null)
                return value;
            try
            {
                if (!Directory.Exists(path: tokens.Item1))
                    return value;
            }
            catch (Exception)
            {
                return value;
            }

            if (!string.IsNullOrWhiteSpace(value: this.Version))
            {
                string targetFilename = tokens.Item1 + this.Version + tokens.Item2;
                try
                {
                    if (File.Exists(path: targetFilename))
                        return targetFilename;
                }
                catch (Exception)
                {
                }
            }

            string lastFolder = this.GetLastPath(value: value);
            if (lastFolder == null)
                return value;

            this.Version = lastFolder;
            return tokens.Item1 + lastFolder + tokens.Item2;
        }
    }
}
