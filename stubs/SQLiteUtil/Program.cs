// Stands in for SQLiteUtil.exe, the database utility that backs up and restores dlspronet.db.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

static class Program
{
    /// <summary>
    /// SQLiteUtil "/command:backup" "/application:DLS|BOSS" [-compress] [-timestamp] "/target:folder"
    /// copies (with -compress: zips) the database into the folder as DLS_dlspronet[_time].db|.zip.
    /// SQLiteUtil "/command:restore" "/source:backup file" puts a .db or .zip backup back in place.
    /// Both take "/database:file", by default SQLite\dlspronet.db beside this program.
    /// Exits 0 when done, else 1 with the reason on the error output.
    /// </summary>
    static int Main(string[] args)
    {
        Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "application", "DLS" },
            { "database", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite", "dlspronet.db") }
        };
        foreach (string arg in args)
        {
            int colon = arg.IndexOf(':');
            if (arg.StartsWith("/") && colon > 0)
                options[arg.Substring(1, colon - 1)] = arg.Substring(colon + 1);
            else
                options[arg.TrimStart('-')] = string.Empty;
        }
        try
        {
            string database = options["database"];
            string command;
            options.TryGetValue("command", out command);
            if ("backup".Equals(command, StringComparison.OrdinalIgnoreCase))
            {
                bool compress = options.ContainsKey("compress");
                string name = options["application"] + "_" + Path.GetFileNameWithoutExtension(database) +
                    (options.ContainsKey("timestamp") ? DateTime.Now.ToString("_yyyyMMdd_HHmmss") : string.Empty);
                string target = Path.Combine(options["target"], name + (compress ? ".zip" : ".db"));
                if (!compress)
                {
                    File.Copy(database, target, true);
                    return 0;
                }
                File.Delete(target);
                using (ZipArchive zip = ZipFile.Open(target, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(database, Path.GetFileName(database));
                }
                return 0;
            }
            if ("restore".Equals(command, StringComparison.OrdinalIgnoreCase))
            {
                string source = options["source"];
                if (!source.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(source, database, true);
                    return 0;
                }
                using (ZipArchive zip = ZipFile.OpenRead(source))
                {
                    zip.Entries[0].ExtractToFile(database, true);
                }
                return 0;
            }
            Console.Error.WriteLine("Unknown command: " + command);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
        }
        return 1;
    }
}
