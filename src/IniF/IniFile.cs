using System;
using System.IO;
using System.Text;
using System.Threading;

using evteRo.LogF;

namespace evteRo.IniF
{
   public class IniFile : IDisposable
   {
      private SectionCollection m_sections;
      private SectionData m_current_section;
      private Encoding m_encoding;
      private bool m_check_repeat_section;
      private bool m_check_repeat_key;

      public SectionData this[string index]
      {
         // Reading an unknown section through the indexer creates and adds it rather than
         // returning null.
         get { return FindSectionData(index); }
      }

      public SectionCollection Sections
      {
         get { return m_sections; }
      }

      public bool CheckRepeatSection
      {
         get { return m_check_repeat_section; }
      }

      public bool CheckRepeatKey
      {
         get { return m_check_repeat_key; }
      }

      ///  对象初始化
      /// <summary>
      /// Object Initialized.
      /// </summary>
      private void Initial()
      {
         m_sections = new SectionCollection();
         // UTF-8 is the encoding used when saving until a load detects another one or a Save
         // overload sets it.
         m_encoding = Encoding.UTF8;
         m_check_repeat_section = true;
         m_check_repeat_key = true;
      }

      ///  搜索段数据
      /// <summary>
      /// Search Section from a ini file
      /// </summary>
      /// <param name="section_name">section name to search</param>
      /// <returns>Section found or not</returns>
      private SectionData SearchSection(string section_name)
      {
         foreach (SectionData section in m_sections)
         {
            if (section.Name == section_name)
            {
               return section;
            }
         }

         return null;
      }

      /// 判断行是否注释
      /// <summary>
      /// To check a line is comment line or not
      /// </summary>
      /// <param name="line">A line from ini file</param>
      /// <returns>True-A comment line/False-Not comment</returns>
      private bool IsLineComment(string line)
      {
         // Only lines starting with two dashes, two semicolons or two backslashes count as
         // comments; a single semicolon does not.
         return line.StartsWith(@"--") || line.StartsWith(@";;") || line.StartsWith(@"\\");
      }

      /// 解析段信息
      /// <summary>
      /// To parse section name from a line
      /// </summary>
      /// <param name="line">A line from ini file</param>
      /// <returns>Parse ok or not</returns>
      private bool ParseSectionLine(string line)
      {
         try
         {
            if (line[0] != '[')
            {
               return false;
            }

            char[] split = new char[2] { '[', ']' };
            // Brackets are split away, so "[Main]" gives "Main" and the text after the closing
            // bracket is ignored.
            string[] data = line.Split(split, StringSplitOptions.RemoveEmptyEntries);
            if (data.Length < 1)
            {
               return false;
            }

            string section_name = data[0].Trim();
            // With repeat checking on, a repeated section name reopens the earlier section so its
            // keys merge; with it off, every header makes a new section.
            if (m_check_repeat_section)
            {
               // 查找段对象
               m_current_section = SearchSection(section_name);
            }
            else
            {
               // 不查找段对象
               m_current_section = null; 
            }

            if (m_current_section == null)
            {
               // Create a section
               m_current_section = new SectionData(section_name);

               // Lock section
               Monitor.Enter(m_sections);

               // Add section
               m_sections.Add(m_current_section);

               // Unlock section
               Monitor.Exit(m_sections);
            }
         }
         catch (Exception e)
         {
            // Dump e
            ExceptionDump.DumpToFile(e);
            return false;
         }

         return true;
      }

      /// 解析配置文件中的KEY信息
      /// <summary>
      /// To parse key data from a line
      /// </summary>
      /// <param name="line">A line from ini file</param>
      /// <returns>Parse ok or not</returns>
      private bool ParseKeyLine(string line)
      {
         try
         {
            char[] split = new char[1] { '=' };
            string[] data = line.Split(split, StringSplitOptions.RemoveEmptyEntries);
            // A line with nothing after the equals sign is not a key and is dropped.
            if (data.Length < 2) // 不是key-value的形式
            {
               return false;
            }

            string key_name = data[0];
            // The value is the whole text after the first equals sign, so "a=b=c" gives key "a"
            // and value "b=c".
            string value = line.Substring(data[0].Length + 1);

            // Create a new key data
            KeyData key_data = new KeyData(key_name.Trim(), value.Trim());

            // Keys before any section header are dropped.
            if (m_current_section != null)
            {
               // Add key to a section
               m_current_section.AddKey(key_data, m_check_repeat_key);
            }
            else
            {
               // Not found set
               return false;
            }
         }
         catch (Exception e)
         {
            // Dump e
            ExceptionDump.DumpToFile(e);
            return false;
         }

         return true;
      }

      /// 检查文件编码类型
      /// <summary>
      /// Check the encoding type of a file
      /// </summary>
      /// <param name="file">File name</param>
      /// <returns>Encoding value</returns>
      private Encoding CheckFileEncoder(string file)
      {
         if (!File.Exists(file))
         {
            return m_encoding;
         }

         FileStream fs = null;

         try
         {
            byte[] buf = new byte[4]; // UTF32需要4字节来确认
            fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);

            // 根据文件流的长度, 具体读取的字节数
            if (fs.Length >= 4)
            {
               fs.Read(buf, 0, 4);
            }
            else if (fs.Length >= 3)
            {
               fs.Read(buf, 0, 3);
            }
            else if (fs.Length >= 2)
            {
               fs.Read(buf, 0, 2);
            }

            // Release stream
            fs.Close();
            fs.Dispose();
            fs = null;

            // For files under three bytes the unread buffer bytes stay zero, so no signature can
            // match and the system default encoding is used.
            if (buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF)
            {
               return Encoding.UTF8;
            }
            else if (buf[0] == 0xFE && buf[1] == 0xFF)
            {
               return Encoding.GetEncoding(1201); // UTF-16BE
            }
            else if (buf[0] == 0xFF && buf[1] == 0xFE && buf[2] == 0 && buf[3] == 0)
            {
               return Encoding.GetEncoding(12000); // UTF-32LE
            }
            else if (buf[0] == 0xFF && buf[1] == 0xFE)
            {
               return Encoding.GetEncoding(1200); // UTF-16LE
            }
            else if (buf[0] == 0 && buf[1] == 0 && buf[2] == 0xFE && buf[3] == 0xFF)
            {
               return Encoding.GetEncoding(12001); // UTF-32BE
            }
         }
         catch (Exception e)
         {
            // Dump e
            ExceptionDump.DumpToFile(e);
         }
         finally
         {
            if (fs != null)
            {
               fs.Close();
            }
         }

         // Without a recognised byte order mark, including a UTF-8 file with no BOM, the system
         // default ANSI code page is used.
         return Encoding.Default;
      }

      private SectionData FindSectionData(string index)
      {
         // Search from array
         foreach (SectionData section in m_sections)
         {
            if (section.Name == index)
            {
               return section;
            }
         }

         // Create a section
         SectionData new_section = new SectionData(index, false);
         AddSection(new_section);

         return new_section;
      }

      public IniFile()
      {
         Initial();
      }

      /// 重构构造函数
      /// <summary>
      /// To create a ini file
      /// </summary>
      /// <param name="file">ini file</param>
      public IniFile(string file)
      {
         Initial();
         Load(file);
      }

      /// 从一文件中载入数据
      /// <summary>
      /// To load ini file infomation
      /// </summary>
      /// <param name="file">File name</param> <param name="append">If other ini file opended, append it</param> <returns>Load ok or not</returns>
      public bool Load(string file, bool append, bool check_repeat_sec, bool check_repeat_key)
      {
         // 载入方式
         if (!append)
         {
            // 清空内容
            Clear();
         }

         // 文件是不是存在
         if (!File.Exists(file))
         {
            return false;
         }

         // 段重复检查和KEY重复检查
         m_check_repeat_section = check_repeat_sec;
         // The repeat-check flags persist after loading and also govern later loads.
         m_check_repeat_key = check_repeat_key;

         // 初始化
         m_current_section = null;

         // 默认载入成功
         bool ret = true;

         FileStream fs = null;
         StreamReader sr = null;
         try
         {
            // 根据本地磁盘文件内容就决定文件的编码类型
            m_encoding = CheckFileEncoder(file);

            // 创建文件流
            fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);

            // 创建文件读取对象
            sr = new StreamReader(fs, m_encoding);

            // 开始读取文件
            while (sr.Peek() >= 0)
            {
               // Lines are trimmed first, so indented headers and comments are still recognised.
               string line_buf = sr.ReadLine().Trim();

               // Line length need 2 bytes at least.
               if (line_buf.Length < 2)
                  continue;

               // Comments?
               if (IsLineComment(line_buf))
                  continue;

               // Section name?
               if (ParseSectionLine(line_buf))
                  continue;

               // Key name?
               ParseKeyLine(line_buf);
            }
         }
         catch (Exception e)
         {
            // Dump e
            ExceptionDump.DumpToFile(e);

            // Load fail
            ret = false;
         }
         finally
         {
            // Reset
            m_current_section = null;

            if (sr != null)
            {
               sr.Close();
               sr.Dispose();

               // 关闭文件
               fs.Close();
               fs.Dispose();
            }
         }

         return ret;
      }

      /// 从一文件中载入数据
      /// <summary>
      /// To load ini file infomation
      /// </summary>
      /// <param name="file">File name</param>
      /// <returns>Load ok or not</returns>
      public bool Load(string file)
      {
         return Load(file, false, true, true);
      }

      /// 从一文件中载入数据
      /// <summary>
      /// To load ini file infomation
      /// </summary>
      /// <param name="file">File name</param>
      /// <param name="append">If other ini file opended, append it</param>
      /// <returns>Load ok or not</returns>
      public bool Load(string file, bool append)
      {
         return Load(file, append, true, true);
      }

      /// 载入配置
      /// <param name="stream_data">内存字符串</param>
      /// <param name="append">是否追加</param>
      /// <returns>载入成功还是失败</returns>
      public bool LoadByString(string stream_data, bool append)
      {
         // 载入方式
         if (!append)
         {
            // 清空内容
            Clear();
         }

         m_current_section = null;

         bool ret = true;

         try
         {
            // Splitting on both characters and dropping empty entries handles CRLF and LF line
            // ends alike, but blank lines vanish.
            char[] split = new char[2] { '\r', '\n' }; // Windows和Linux的换行不一样
            string[] tmp = stream_data.Split(split, StringSplitOptions.RemoveEmptyEntries);
            foreach (string buf_tmp in tmp)
            {
               string line_buf = buf_tmp.Trim();

               // Line length need 2 bytes at least.
               if (line_buf.Length < 2)
                  continue;

               // Comments?
               if (IsLineComment(line_buf))
                  continue;

               // Section name?
               if (ParseSectionLine(line_buf))
                  continue;

               // Key name?
               ParseKeyLine(line_buf);
            }
         }
         catch (Exception e)
         {
            // Dump e
            ExceptionDump.DumpToFile(e);

            // Load fail
            ret = false;
         }
         finally
         {
            // Reset
            m_current_section = null;
         }

         return ret;
      }

      /// 载入配置
      /// <param name="stream_data">内存字符串</param>
      /// <returns>载入成功还是失败</returns>
      public bool LoadByString(string stream_data)
      {
         return LoadByString(stream_data, false);
      }

      /// 形成INI文件数据,数据写入文件
      /// <summary>
      /// To write data to ini file
      /// </summary>
      /// <param name="file">File name</param>
      /// <returns>Save ok or not</returns>
      public bool Save(string file, bool apart_equal_sign)
      {
         // 默认保存成功
         bool ret = true;

         // 创建或者写入文件
         StreamWriter sw = null;

         try
         {
            FileInfo fi = new FileInfo(file);

            // 本地磁盘目录是否存在
            if (!Directory.Exists(fi.DirectoryName))
            {
               Directory.CreateDirectory(fi.DirectoryName);
            }

            // 创建文件写入对象
            sw = new StreamWriter(file, false, m_encoding);

            // 线程锁
            Monitor.Enter(m_sections);
            try
            {
               // 解析所有的段对象
               foreach (SectionData section in m_sections)
               {
                  // Sections that are not Valid are left out of the saved file.
                  if (section.Valid)
                  {
                     sw.Write(section.ToString(apart_equal_sign) + "\r\n");
                  }
               }
            }
            finally
            {
               // 线程解锁
               Monitor.Exit(m_sections);
            }
         }
         catch (Exception e)
         {
            ret = false;

            // Dump e
            ExceptionDump.DumpToFile(e);
         }
         finally
         {
            if (sw != null)
            {
               sw.Close(); // 关闭文件
               sw.Dispose(); // 释放资源
            }
         }

         return ret;
      }

      /// 形成INI文件数据,数据写入文件, 使用缺省的UTF-8编码方式保存数据
      /// <summary>
      /// To write data to ini file using default Encoding
      /// </summary>
      /// <param name="file">File name</param>
      /// <returns>Save ok or not</returns>
      public bool Save(string file)
      {
         return Save(file, true);
      }

      /// 形成INI文件数据,数据写入文件, 使用用户指定的编码方式保存数据
      /// <summary>
      /// To write data to ini file by user specify Encoding value
      /// </summary>
      /// <param name="file">File name</param>
      /// <param name="encodieng">Encoding value</param>
      /// <returns>Save ok or not</returns>
      public bool Save(string file, Encoding encodieng)
      {
         // The given encoding is kept for every later save, not only this one.
         m_encoding = encodieng;
         return Save(file, true);
      }

      /// 形成INI文件数据,数据写入文件, 使用用户指定的编码方式保存数据
      /// <summary>
      /// To write data to ini file by user specify Encoding value
      /// </summary>
      /// <param name="file">File name</param>
      /// <param name="encodieng">Encoding value</param>
      /// <returns>Save ok or not</returns>
      public bool Save(string file, Encoding encodieng, bool apart_equal_sign)
      {
         m_encoding = encodieng;
         return Save(file, apart_equal_sign);
      }

      /// 判断指定的段是否存在
      public bool IsSectionExists(string section_name)
      {
         return SearchSection(section_name) != null;
      }

      /// 新增加一个段
      /// <summary>
      /// To add new section
      /// </summary>
      /// <param name="section_name">Section name</param>
      public void AddSection(string section_name)
      {
         string section = section_name.Trim();
         // A blank or whitespace-only name is ignored; the name is stored trimmed.
         if (section == "")
         {
            return;
         }

         // 搜索段对象
         SectionData new_section = SearchSection(section);

         // 线程锁
         Monitor.Enter(m_sections);
         if (new_section == null)
         {
            m_sections.Add(new SectionData(section));
         }
         Monitor.Exit(m_sections);
      }

      /// 重载：新增加一个段
      /// <summary>
      /// To add new section
      /// </summary>
      /// <param name="section">Section</param>
      public void AddSection(SectionData section)
      {
         // 线程锁
         Monitor.Enter(m_sections);

         if (section != null)
         {
            // No duplicate check is done here, so the same name can appear twice.
            m_sections.Add(section);
         }

         // 线程解锁
         Monitor.Exit(m_sections);
      }

      /// 移除指定段
      /// <summary>
      /// To remove a section
      /// </summary>
      /// <param name="section">Section</param>
      public void RemoveSection(string section)
      {
         // 搜索段对象
         SectionData found_section = SearchSection(section);

         // 线程锁
         Monitor.Enter(m_sections);

         if (found_section != null)
         {
            m_sections.Remove(found_section);
         }

         Monitor.Exit(m_sections);
      }

      /// 移除指定段中的指定KEY
      public void RemoveKey(string section, string key_name)
      {
         // Going through the indexer creates the section when it does not exist.
         this[section].RemoveKey(key_name);
      }

      /// 清理相关信息
      /// <summary>
      /// To clear all datas
      /// </summary>
      public void Clear()
      {
         Monitor.Enter(m_sections);

         foreach (SectionData section in m_sections)
         {
            section.Clear();
         }

         // Clear and recourse
         m_sections.Clear();

         Monitor.Exit(m_sections);
      }

      /// 释放资源
      /// <summary>
      /// To Recource
      /// </summary>
      public void Dispose()
      {
         Clear();
      }

      /// 从一个INI文件中载入数据信息, 如果文件不存在, 返回一个空对象
      public static IniFile LoadFromFile(string file)
      {
         if (File.Exists(file))
         {
            IniFile ini = new IniFile();
            ini.Load(file);
            return ini;
         }
         else
         {
            // A missing file gives null, while CreateFromFile below gives an empty object.
            return null;
         }
      }

      /// 从一个INI文件中载入数据信息, 如果文件不存在, 创建一这新的INI文件
      public static IniFile CreateFromFile(string file)
      {
         IniFile ini = new IniFile();
         ini.Load(file);
         return ini;
      }

      /// 快速设置一个键值
      public static void QuickSetKey(string ini_file, string section_name, string key_name, string value)
      {
         IniFile ini = new IniFile();
         ini.Load(ini_file);
         // The indexers create the section and key when missing, so this both adds and updates
         // before saving.
         ini[section_name][key_name].ValueString = value;
         ini.Save(ini_file);
         ini.Dispose();
      }

      /// 快速查询一个KEY的值，KEY不存在则使用缺省值
      public static KeyData QuickQueryKey(string ini_file, string section_name, string key_name, string default_value)
      {
         IniFile ini = new IniFile();
         ini.Load(ini_file);
         KeyData key;
         // Querying through the indexer adds an empty section to the in-memory copy when it is
         // missing; that copy is discarded.
         if (ini[section_name].IsKeyExists(key_name))
         {
            // The key is cloned so it stays usable after the file object is cleared.
            key = ini[section_name][key_name].Clone();
         }
         else
         {
            key = new KeyData(key_name, default_value);
         }

         ini.Dispose();
         return key;
      }

      /// 快速查询一个段数据
      public static SectionData QuickQuerySection(string ini_file, string section_name)
      {
         IniFile ini = new IniFile();
         ini.Load(ini_file);
         SectionData section = ini[section_name].Clone();
         ini.Dispose();
         return section;
      }

      /// 比较两个INI文件之间的不同
      /// <summary>
      /// 比较两个INI文件之间的不同
      /// </summary>
      /// <param name="src_ini1">源INI文件1</param>
      /// <param name="src_ini2">源INI文件2</param>
      /// <returns>两个INI文件之间的差异</returns>
      public static IniDiffItemCollection Compare(IniFile src_ini1, IniFile src_ini2)
      {
         IniDiffItemCollection diff_results = new IniDiffItemCollection();

         IniDiffType diff_type;
         SectionData ini2_section = null;
         string val_ini2 = null;
         // Every key of the first file yields one item: Equal, Change, or Delete when the second
         // file lacks the section or key.
         foreach (SectionData ini1_section in src_ini1.Sections)
         {
            bool ini2_sec_exists = src_ini2.IsSectionExists(ini1_section.Name);
            if (ini2_sec_exists)
            {
               // ini2_section keeps its value from an earlier iteration when the section is
               // missing, but the exists flag guards its use.
               ini2_section = src_ini2[ini1_section.Name];
            }

            foreach (KeyData ini1_key in ini1_section.Keys)
            {
               if (ini2_sec_exists && ini2_section.IsKeyExists(ini1_key.Name))
               {
                  val_ini2 = ini2_section[ini1_key.Name].Value;
                  if (ini1_key.Value == val_ini2)
                  {
                     diff_type = IniDiffType.Equal;
                  }
                  else
                  {
                     diff_type = IniDiffType.Change;
                  }
               }
               else
               {
                  // A deleted key reports an empty second value.
                  val_ini2 = "";
                  diff_type = IniDiffType.Delete;
               }

               IniDiffItem diff_item = default(IniDiffItem);
               diff_item.SectionName = ini1_section.Name;
               diff_item.KeyName = ini1_key.Name;
               diff_item.Value1 = ini1_key.Value;
               diff_item.Value2 = val_ini2;
               diff_item.DiffType = diff_type;
               diff_results.Add(diff_item);
            }
         }

         // The second pass only adds keys missing from the first file, so shared keys are not
         // reported twice.
         SectionData ini1_match_section = null;
         foreach (SectionData ini2_section2 in src_ini2.Sections)
         {
            bool ini1_sec_exists = src_ini1.IsSectionExists(ini2_section2.Name);
            if (ini1_sec_exists)
            {
               ini1_match_section = src_ini1[ini2_section2.Name];
            }

            foreach (KeyData ini2_key in ini2_section2.Keys)
            {
               if (!ini1_sec_exists || !ini1_match_section.IsKeyExists(ini2_key.Name))
               {
                  IniDiffItem diff_item = default(IniDiffItem);
                  diff_item.SectionName = ini2_section2.Name;
                  diff_item.KeyName = ini2_key.Name;
                  diff_item.Value1 = "";
                  diff_item.Value2 = ini2_key.Value;
                  diff_item.DiffType = IniDiffType.Add;
                  diff_results.Add(diff_item);
               }
            }
         }

         return diff_results;
      }
   }
}
