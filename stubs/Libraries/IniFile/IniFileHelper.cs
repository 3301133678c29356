// Stand-in for the IniFile library's IniFileHelper, which reads and writes a Windows-style INI
// file; the parsing and writing are handed on to the ini-parser package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IniParser;
using IniParser.Model;

namespace IniFile
{
    public class IniFileHelper
    {
        static readonly object fileLock = new object();
        readonly string path;
        readonly FileIniDataParser parser = new FileIniDataParser();

        public IniFileHelper(string path)
        {
            this.path = path.Replace('\\', Path.DirectorySeparatorChar);
            parser.Parser.Configuration.AssigmentSpacer = "";
            parser.Parser.Configuration.SkipInvalidLines = true;
            parser.Parser.Configuration.AllowDuplicateKeys = true;
            parser.Parser.Configuration.OverrideDuplicateKeys = true;
            parser.Parser.Configuration.AllowDuplicateSections = true;
        }

        IniData Read()
        {
            return File.Exists(path) ? parser.ReadFile(path, Encoding.UTF8) : new IniData();
        }

        /// <summary>
        /// The value of the key, or "" when the file, section or key is absent.
        /// </summary>
        public string GetValue(string section, string key)
        {
            lock (fileLock)
                return Read()[section]?[key] ?? "";
        }

        public bool SetValue(string section, string key, string value)
        {
            return Change(data =>
            {
                data.Sections.AddSection(section);
                data[section][key] = value;
                return true;
            });
        }

        public List<string> GetKeys(string section)
        {
            lock (fileLock)
            {
                var keys = Read()[section];
                return keys == null ? new List<string>() : keys.Select(k => k.KeyName).ToList();
            }
        }

        public List<string> GetSectionNames()
        {
            lock (fileLock)
                return Read().Sections.Select(s => s.SectionName).ToList();
        }

        public bool RemoveSection(string section)
        {
            return Change(data => data.Sections.RemoveSection(section));
        }

        bool Change(Func<IniData, bool> change)
        {
            lock (fileLock)
            {
                try
                {
                    IniData data = Read();
                    if (!change(data))
                        return false;
                    data.Configuration.AssigmentSpacer = "";
                    parser.WriteFile(path, data, new UTF8Encoding(false));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
