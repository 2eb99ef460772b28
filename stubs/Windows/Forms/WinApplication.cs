// Stand-in for the outside library's application helper: the program's command line.
using System;
using System.Collections.Generic;

namespace RyzStudio.Windows.Forms
{
    public static class WinApplication
    {
        /// <summary>
        /// Each "-key value" or "--key value" gives a pair; a key with no value after it gives an
        /// empty value.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetCommandLine()
        {
            var result = new List<KeyValuePair<string, string>>();
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                if (!args[i].StartsWith("-"))
                    continue;
                bool hasValue = i + 1 < args.Length && !args[i + 1].StartsWith("-");
                result.Add(new KeyValuePair<string, string>(args[i].TrimStart('-'), hasValue ? args[++i] : string.Empty));
            }
            return result;
        }
    }
}
