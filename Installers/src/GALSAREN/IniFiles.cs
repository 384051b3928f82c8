/*
 * Keeps key-value settings in an INI-style text file by loading the whole file into a list of
 * section-tagged entries, changing that list in memory, and writing the whole file back after each
 * change. ReadList parses the lines, WriteString finds where a key is updated, inserted or
 * appended, and WriteList writes the list out in order. The typed Read and Write methods only
 * convert values and pass through ReadString and WriteString. The fileOpen flag is shared by all
 * of them and, once cleared by a failed parse, is never set again on this object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GALSAREN
{
  public class IniFiles
      {
      /// <summary>
      /// One key-value entry tagged with its section, which is stored in upper case.
      /// </summary>
      private struct DataSeznamu
         {
         private string sectionT,
                        nameT,
                        valueT;
         public string section
            {
            get
               {
               return sectionT;
               }
            set
               {
               sectionT = value;
               }
            }

         public string name
            {
            get
               {
               return nameT;
               }
            set
               {
               nameT = value;
               }
            }

         public string value
            {
            get
               {
               return valueT;
               }
            set
               {
               valueT = value;
               }
            }
         }


      private bool fileOpen;

      /// <summary>
      /// Rebuilt by each ReadList call; WriteString edits it and WriteList writes it, so it
      /// reflects the file only between those calls.
      /// </summary>
      private List<DataSeznamu> seznam;

      private string fileT;


      public string file
         {
         get
            {
            return fileT;
            }
         set
            {
            fileT = value;
            }
         }


      public IniFiles(string file)
         {
         this.file = file;
         // Set to false after any read failure, after which every read returns defaults and every
         // write is ignored.
         fileOpen = true;
         }

      private void ReadList()
         {
         if (fileOpen == false)
            return;

         string[] podatki;
         // DataSeznamu is a struct, so each Add stores a copy; the section set here carries over
         // to every later key until the next header line.
         DataSeznamu podatek = new DataSeznamu();
         podatek.section = "";
         StreamReader plik = null;
         // The list is replaced before the file is opened, so if the open fails the list is left
         // empty.
         seznam = new List<DataSeznamu>();

         try
            {
            plik = new StreamReader(file);

            while (!plik.EndOfStream)
               {
               // Splitting on the first '=' only keeps any later '=' as part of the value.
               podatki = plik.ReadLine().Split(new char[] { '=' }, 2);
               if (podatki.Length == 1)
                  {
                  // Lines without '=' are either section headers or ignored; keys before any
                  // header get an empty section.
                  podatki[0] = podatki[0].Trim();

                  // After trimming, "[Main]" becomes section "MAIN"; every bracket is removed, so
                  // "[a[b]]" gives "AB".
                  if (podatki[0].IndexOf('[') == 0 && podatki[0].LastIndexOf(']') == (podatki[0].Length - 1))
                     {
                     podatek.section = podatki[0].Replace("[", "").Replace("]", "").ToUpper();
                     }
                  }
               else
                  {
                  // Names keep their case as read because matching lowers both sides later;
                  // trimming means "key = a b " stores value "a b".
                  podatek.name = podatki[0].Trim();
                  podatek.value = podatki[1].Trim();
                  seznam.Add(podatek);
                  }
               }
            }
         catch
            {
            // This also covers a failure partway through the file; the partly filled list stays,
            // but the cleared flag stops any further reads or writes.
            fileOpen = false;
            return;
            }
         finally
            {
            if (plik != null)
               plik.Close();
            }
         }

      /// <summary>
      /// Exceptions are not caught here, so a write failure reaches the caller of WriteString,
      /// unlike read failures. StreamWriter(file) overwrites the existing contents.
      /// </summary>
      private void WriteList()
         {
         StreamWriter plik = null;
         try
            {
            plik = new StreamWriter(file);
            // An empty list would throw here; WriteString always adds an entry before calling
            // this.
            string currentSection = seznam[0].section;

            if (seznam[0].section != "")
               plik.WriteLine("[" + seznam[0].section + "]");

            foreach (DataSeznamu zapis in seznam)
               {
               // Entries are written in list order, so a section appearing non-contiguously gets
               // repeated headers.
               if (currentSection != zapis.section)
                  {
                  currentSection = zapis.section;
                  plik.WriteLine("[" + zapis.section + "]");
                  }
               // ReadList trims both sides of the '=', so this spacing does not change values on
               // the next read.
               plik.WriteLine(zapis.name + " = " + zapis.value);
               }
            }
         finally
            {
            if (plik != null)
               plik.Close();
            }
         }

      public void WriteString(string section, string name, string value)
         {
         if (fileOpen == false)
            return;

         // Creating an empty file lets ReadList succeed with no entries; the loop below is then
         // skipped and the key is appended as a new section.
         if (File.Exists(file) == false)
            File.Create(file).Close();

         ReadList();
         if (fileOpen == false)
            return;

         DataSeznamu zapis;
         zapis = new DataSeznamu();
         bool ok = false;

         // Example with entries [A:x, A:y, B:z] and WriteString("a", "w", "1"): index 0 matches
         // section A, index 1 matches too, and index 2 (section B) gets the new entry A:w=1
         // inserted before it.
         for (int a = 0; a < seznam.Count; a++)
            {
            zapis = seznam[a];
            // The matching section block must be contiguous: the first entry after it receives a
            // new key, inserted at that position.
            if (zapis.section == section.ToUpper())
               {
               ok = true;
               }
            else if (ok == true)
               {
               zapis.section = section.ToUpper();
               zapis.name = name;
               zapis.value = value;
               seznam.Insert(a, zapis);
               WriteList();
               return;
               }

            // Key names compare case-insensitively; the first match in the section is updated.
            if ((zapis.name.ToLower() == name.ToLower()) & ok == true)
               {
               // Entries are structs, so the changed copy has to be stored back into the list for
               // the update to take effect.
               zapis = seznam[a];
               zapis.value = value;
               seznam[a] = zapis;
               WriteList();
               return;
               }
            }

         // A new section is appended with the section name as given, not upper-cased; it is
         // upper-cased on the next read.
         zapis.section = section;
         zapis.name = name;
         zapis.value = value;
         seznam.Add(zapis);
         WriteList();
         }

      public void WriteShort(string section, string name, short value)
         {
         WriteString(section, name, value.ToString());
         }

      public void WriteInt(string section, string name, int value)
         {
         WriteString(section, name, value.ToString());
         }

      public void WriteLong(string section, string name, long value)
         {
         WriteString(section, name, value.ToString());
         }

      /// <summary>
      /// bool.ToString gives "True" or "False", which ReadBool accepts because it lower-cases
      /// before comparing.
      /// </summary>
      public void WriteBool(string section, string name, bool value)
         {
         WriteString(section, name, value.ToString());
         }

      /// <summary>
      /// Float and double text follows the current culture here and in ReadFloat and ReadDouble, so
      /// values read back correctly only under a culture with the same decimal separator.
      /// </summary>
      public void WriteFloat(string section, string name, float value)
         {
         WriteString(section, name, value.ToString());
         }

      public void WriteDouble(string section, string name, double value)
         {
         WriteString(section, name, value.ToString());
         }

      /// <summary>
      /// If a key occurs more than once in a section, only the first occurrence is returned.
      /// </summary>
      public string ReadString(string section, string name, string defaultValue)
         {
         if (fileOpen == false)
            return defaultValue;

         if (File.Exists(file) == false)
            return defaultValue;

         ReadList();
         if (fileOpen == false)
            return defaultValue;

         // Reading rereads the whole file on every call.
         foreach (DataSeznamu i in seznam)
            if (i.section == section.ToUpper() && i.name.ToLower() == name.ToLower())
               return i.value;
         return defaultValue;
         }

        /// <summary>
        /// A missing key reaches Convert as "", which throws and returns the default; an
        /// out-of-range value such as "40000" overflows Int16 and also returns the default.
        /// </summary>
        public short ReadShort(string section, string name, short defaultValue)
        {
            string tmp = ReadString(section, name, "");
            try
            {
                return Convert.ToInt16(tmp);
            }
            catch
            {
                return defaultValue;
            }
        }

        public int ReadInt(string section, string name, int defaultValue)
        {
            string tmp = ReadString(section, name, "");
            try
            {
                return Convert.ToInt32(tmp);
            }
            catch
            {
                return defaultValue;
            }
        }

      public long ReadLong(string section, string name, long defaultValue)
         {
         string tmp = ReadString(section, name, "");
         try
            {
            return Convert.ToInt64(tmp);
            }
         catch
            {
            return defaultValue;
            }
         }

      public bool ReadBool(string section, string name, bool defaultValue)
         {
         string tmp = ReadString(section, name, "");
         // Only "true" or "false", in any case, are recognised; anything else returns the default.
         if (tmp.ToLower() == "false")
            return false;
         if (tmp.ToLower() == "true")
            return true;
         return defaultValue;
         }

      public float ReadFloat(string section, string name, float defaultValue)
         {
         string tmp = ReadString(section, name, "");
         try
            {
            return Convert.ToSingle(tmp);
            }
         catch
            {
            return defaultValue;
            }
         }

      public double ReadDouble(string section, string name, double defaultValue)
         {
         string tmp = ReadString(section, name, "");
         try
            {
            return Convert.ToDouble(tmp);
            }
         catch
            {
            return defaultValue;
            }
         }
      }
}
