/*
 * Covers IniFile parsing, saving, comparison and the static quick helpers, plus KeyData's typed
 * value conversions, using files in a fresh temporary directory per test. Saved files are reloaded
 * or compared as text, so these facts pin down the format: comment prefixes, spacing around =,
 * line endings, blank lines between sections and byte order marks.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;
using evteRo.IniF;

namespace evteRo.Tests
{
   public class IniFileTests : IDisposable
   {
      /// <summary>
      /// xUnit builds a new instance for each fact, so every test gets its own directory, which
      /// Dispose removes with its contents.
      /// </summary>
      private readonly string m_dir = Path.Combine(Path.GetTempPath(), "evteRo_ini_" + Guid.NewGuid().ToString("N"));

      public IniFileTests()
      {
         Directory.CreateDirectory(m_dir);
      }

      public void Dispose()
      {
         Directory.Delete(m_dir, true);
      }

      private string FilePath(string name)
      {
         return Path.Combine(m_dir, name);
      }

      [Fact]
      public void LoadChangeSaveAndLoadBack()
      {
         IniFile ini = new IniFile();
         // Lines starting with -- or ;; are skipped as comments, but a line with a single ; is
         // read as a key named "; one semicolon"; CRLF and bare LF both end lines, and spaces
         // around = are trimmed.
         Assert.True(ini.LoadByString("-- comment\r\n[Main]\r\nName = first\r\nCount=3\n;; other comment\n; one semicolon = key\n[Log]\nEnableLog = True\n"));
         Assert.Equal(2, ini.Sections.Count);
         Assert.Equal("first", ini["Main"]["Name"].Value);
         Assert.Equal(3, ini["Main"]["Count"].ValueInt32);
         Assert.True(ini["Main"].IsKeyExists("; one semicolon"));

         ini["Main"]["Count"].ValueInt32 = 7;
         string file = FilePath("settings.ini");
         Assert.True(ini.Save(file));

         IniFile loaded = new IniFile(file);
         Assert.Equal(7, loaded["Main"]["Count"].ValueInt32);
         Assert.Equal("first", loaded["Main"]["Name"].ValueString);
         Assert.True(loaded["Log"]["EnableLog"].ValueBoolean);
         Assert.Equal(2, loaded.Sections.Count);
      }

      [Fact]
      public void CompareReportsAddDeleteChangeAndEqual()
      {
         IniFile ini1 = new IniFile();
         ini1.LoadByString("[S]\nsame=1\nchanged=old\ndeleted=x\n[Gone]\nk=v\n");
         IniFile ini2 = new IniFile();
         ini2.LoadByString("[S]\nsame=1\nchanged=new\nadded=y\n[New]\nn=1\n");

         // Six items: same is Equal, changed is Change, deleted and the Gone section's k are
         // Delete, and added and the New section's n are Add.
         IniDiffItemCollection diff = IniFile.Compare(ini1, ini2);
         Assert.Equal(6, diff.Count);

         IniDiffItem changed = Assert.Single(diff.FilterByIniDiffType(IniDiffType.Change));
         Assert.Equal("changed", changed.KeyName);
         Assert.Equal("old", changed.Value1);
         Assert.Equal("new", changed.Value2);
         Assert.Equal("same", Assert.Single(diff.FilterByIniDiffType(IniDiffType.Equal)).KeyName);

         IniDiffItemCollection deleted = diff.FilterByIniDiffType(IniDiffType.Delete);
         // Deletes come in ini1's order and have an empty Value2; adds have an empty Value1.
         Assert.Equal(new[] { "deleted", "k" }, new[] { deleted[0].KeyName, deleted[1].KeyName });
         Assert.Equal("", deleted[1].Value2);

         IniDiffItemCollection added = diff.FilterByIniDiffType(IniDiffType.Add);
         Assert.Equal(new[] { "S.added", "New.n" }, new[] { added[0].SectionName + "." + added[0].KeyName, added[1].SectionName + "." + added[1].KeyName });
         Assert.Equal("", added[0].Value1);
      }

      [Fact]
      public void QuickSetAndQueryKey()
      {
         string file = FilePath("quick.ini");
         // Creates the file on first use; the second call overwrites the value.
         IniFile.QuickSetKey(file, "Main", "Name", "one");
         IniFile.QuickSetKey(file, "Main", "Name", "two");
         IniFile.QuickSetKey(file, "Main", "Other", "three");

         Assert.Equal("two", IniFile.QuickQueryKey(file, "Main", "Name", "default").Value);
         // A missing key or section yields a KeyData with the requested name and the default
         // value, and the missing section is not added to the file.
         KeyData missing = IniFile.QuickQueryKey(file, "Main", "Missing", "default");
         Assert.Equal("Missing", missing.Name);
         Assert.Equal("default", missing.Value);
         Assert.Equal("default", IniFile.QuickQueryKey(file, "NoSection", "Name", "default").Value);
         Assert.False(new IniFile(file).IsSectionExists("NoSection"));
      }

      [Fact]
      public void QuickQuerySectionGivesACopy()
      {
         string file = FilePath("section.ini");
         File.WriteAllText(file, "[A]\nx=1\ny=2\n[B]\nz=3\n");

         SectionData section = IniFile.QuickQuerySection(file, "A");
         Assert.Equal("A", section.Name);
         Assert.Equal(2, section.KeyCount);
         Assert.Equal(2, section["y"].ValueInt32);
         // A missing section gives an empty section, not null.
         Assert.Equal(0, IniFile.QuickQuerySection(file, "Missing").KeyCount);
      }

      /// <summary>
      /// NoInlining keeps the SectionData and IniFile local to this method, so once it returns they
      /// are unreachable and the forced collection below may reclaim them; the test then shows that
      /// the handed-out keys still hold their values.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static KeyCollection HandOutKeys(KeyCollection keys)
      {
         new SectionData("A", keys).ToString();
         IniFile ini = new IniFile();
         ini.LoadByString("[A]\nk=v\n");
         return ini["A"].Keys;
      }

      [Fact]
      public void HandedOutKeysOutliveTheirSectionAndFile()
      {
         KeyCollection keys = new KeyCollection();
         keys.Add(new KeyData("k", "v"));
         KeyCollection file_keys = HandOutKeys(keys);
         GC.Collect();
         GC.WaitForPendingFinalizers();
         Assert.Equal("v", Assert.Single(keys).Value);
         Assert.Equal("v", Assert.Single(file_keys).Value);
      }

      [Fact]
      public void LoadFromFileAndCreateFromFile()
      {
         string missing = FilePath("missing.ini");
         // A missing file gives null from LoadFromFile but an empty IniFile from CreateFromFile.
         Assert.Null(IniFile.LoadFromFile(missing));
         IniFile created = IniFile.CreateFromFile(missing);
         Assert.NotNull(created);
         Assert.Empty(created.Sections);

         string file = FilePath("exists.ini");
         File.WriteAllText(file, "[U]\nk=v\n");
         Assert.Equal("v", IniFile.LoadFromFile(file)["U"]["k"].Value);
         Assert.Equal("v", IniFile.CreateFromFile(file)["U"]["k"].Value);
      }

      [Fact]
      public void LoadsFilesWithEachByteOrderMark()
      {
         // UTF-8, UTF-16 and UTF-32 with a byte order mark, little and big endian; the é checks
         // that the text is decoded correctly, not just read.
         Encoding[] encodings =
         {
            new UTF8Encoding(true),
            new UnicodeEncoding(false, true),
            new UnicodeEncoding(true, true),
            new UTF32Encoding(false, true),
            new UTF32Encoding(true, true),
         };
         foreach (Encoding encoding in encodings)
         {
            string file = FilePath(encoding.WebName + ".ini");
            File.WriteAllText(file, "[U]\r\nk=v\u00e9\r\n", encoding);
            IniFile ini = new IniFile(file);
            Assert.True(ini.IsSectionExists("U"), encoding.WebName);
            Assert.Equal("v\u00e9", ini["U"]["k"].Value);

            // A save keeps the encoding that the load detected.
            ini["U"]["k"].Value = "w";
            ini.Save(file);
            byte[] preamble = encoding.GetPreamble();
            Assert.Equal(preamble, File.ReadAllBytes(file).Take(preamble.Length).ToArray());
         }
      }

      [Fact]
      public void TypedValuesThroughKeyData()
      {
         KeyData key = new KeyData("k", "");
         key.ValueInt32 = -12;
         Assert.Equal(-12, key.ValueInt32);
         key.Value = "bad";
         Assert.Equal(0, key.ValueInt32);

         // Booleans are written as True, and "1" reads as false.
         key.ValueBoolean = true;
         Assert.Equal("True", key.Value);
         key.Value = "1";
         Assert.False(key.ValueBoolean);

         key.ValuePoint = new Point(3, -4);
         Assert.Equal("3,-4", key.Value);
         // Empty items between commas are skipped, so "3,,4" is (3,4); a single number gives
         // Point.Empty.
         key.Value = "3,,4";
         Assert.Equal(new Point(3, 4), key.ValuePoint);
         key.Value = "5";
         Assert.Equal(Point.Empty, key.ValuePoint);

         // Three parts are R,G,B with alpha 255, four are A,R,G,B, and two parts give Color.Empty.
         key.Value = "0,128,0";
         Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), key.ValueColor.ToArgb());
         key.ValueColor = Color.FromArgb(10, 20, 30, 40);
         Assert.Equal("10,20,30,40", key.Value);
         Assert.Equal(Color.FromArgb(10, 20, 30, 40).ToArgb(), key.ValueColor.ToArgb());
         key.Value = "1,2";
         Assert.Equal(Color.Empty, key.ValueColor);

         key.ValueInt32Array = new[] { 1, 2, 3 };
         // Integer arrays are written with a trailing comma, and empty text reads as an empty
         // array.
         Assert.Equal("1,2,3,", key.Value);
         Assert.Equal(new[] { 1, 2, 3 }, key.ValueInt32Array);
         key.Value = "";
         Assert.Empty(key.ValueInt32Array);

         // Items are trimmed and empty ones are dropped.
         key.Value = " a , b ,,";
         Assert.Equal(new[] { "a", "b" }, key.ValueStringArray);

         key.Value = "1,2,3";
         // An odd trailing number is ignored, leaving one point.
         Assert.Equal(new[] { new PointF(1, 2) }, key.ValuePointFArray);

         // A culture with a comma as decimal separator puts no extra commas in the text.
         CultureInfo culture = CultureInfo.CurrentCulture;
         try
         {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            key.ValuePointF = new PointF(1.5f, -2.25f);
            Assert.Equal("1.5,-2.25", key.Value);
            Assert.Equal(new PointF(1.5f, -2.25f), key.ValuePointF);
            key.ValueDoubleArray = new[] { 0.5, 3 };
            Assert.Equal(new[] { 0.5, 3 }, key.ValueDoubleArray);
         }
         finally
         {
            CultureInfo.CurrentCulture = culture;
         }

         key.ValueString = "line1\r\nline2";
         // ValueString stores CR and LF as backslash-r and backslash-n and restores them on read;
         // null marks the key invalid.
         Assert.Equal("line1\\r\\nline2", key.Value);
         Assert.Equal("line1\r\nline2", key.ValueString);
         key.ValueString = null;
         Assert.False(key.Valid);
      }

      [Fact]
      public void EditSectionsAndKeysThenSaveWithAndWithoutSpaces()
      {
         IniFile ini = new IniFile();
         // Names are trimmed, so "  A  " and "A" are one section, and a blank name adds nothing.
         ini.AddSection("  A  ");
         ini.AddSection("A");
         ini.AddSection(" ");
         Assert.Single(ini.Sections);
         ini["A"].AddKey("x", "1");
         // A repeated key name overwrites the value, leaving x = 2.
         ini["A"].AddKey("x", "2");
         ini["A"].AddKey("y", "3");
         ini["A"].AddKey("empty", "");
         ini["B"].AddKey("z", "4");
         ini.AddSection("Unused");
         ini.RemoveKey("A", "y");
         ini.RemoveSection("B");
         // Removing a missing section or key does nothing.
         ini.RemoveSection("NotThere");
         ini.RemoveKey("Ghost", "k");

         string file = FilePath("edit.ini");
         Assert.True(ini.Save(file));
         // Keys with empty values aren't written but empty sections are; each section ends with a
         // blank line and lines end in CRLF; the default save puts spaces around =, and false
         // leaves them out.
         Assert.Equal("[A]\r\nx = 2\r\n\r\n[Unused]\r\n\r\n", File.ReadAllText(file));
         Assert.True(ini.Save(file, false));
         Assert.Equal("[A]\r\nx=2\r\n\r\n[Unused]\r\n\r\n", File.ReadAllText(file));
      }
   }
}
