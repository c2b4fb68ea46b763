/*
 * Holds one named INI section as an ordered list of KeyData and writes it out as "[name]",
 * followed by one line per key with a non-empty value. Keys are found by a linear, case-sensitive
 * name search. By default AddKey overwrites the value of an existing key of the same name instead
 * of adding a second one, while the indexer creates any key it cannot find. SectionCollection is
 * the plain list of sections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
namespace evteRo.IniF
{
    public class SectionData
    {
        /// <summary>
        /// Set true by Initial; when false, the section counts as Valid only if some key has a
        /// non-empty value.
        /// </summary>
        private bool m_valid;
        private string m_name;
        private KeyCollection m_keys;

        public string Name
        {
            set { m_name = value; }
            get { return m_name; }
        }

        public bool Valid
        {
            get
            {
                if (m_valid)
                    return true;
                foreach (KeyData item in m_keys)
                {
                    if (item.Valid)
                        return true;
                }
                return false;
            }
        }
        public KeyCollection Keys
        {
            get { return m_keys; }
            set { m_keys = value; }
        }
        public int KeyCount
        {
            get { return m_keys.Count; }
        }

        /// <summary>
        /// Reading a missing key adds it with an empty value, so a lookup can change KeyCount;
        /// IsKeyExists tests without adding. The added key stays out of ToString output until it
        /// gets a value.
        /// </summary>
        public KeyData this[string index]
        {
            get
            {
                return FindKeyData(index);
            }
        }

        private void Initial()
        {
            m_valid = true;
            m_keys = new KeyCollection();
        }
        /// <summary>
        /// Returns the first key whose name matches exactly, by ordinal case-sensitive comparison,
        /// or null.
        /// </summary>
        private KeyData SearchKey(string key_name)
        {
            foreach (KeyData key_data in m_keys)
            {
                if (key_data.Name == key_name)
                    return key_data;
            }
            return null;
        }

        private KeyData FindKeyData(string index)
        {
            KeyData key = SearchKey(index);
            if (key == null)
            {
                key = new KeyData(index, "");
                AddKey(key);
            }
            return key;
        }
        public SectionData()
        {
            Initial();
        }

        public SectionData(string name)
        {
            m_name = name;
            Initial();
        }
        public SectionData(string name,bool valid)
        {
            m_name = name;
            Initial();
            m_valid = valid;
        }
        /// <summary>
        /// Stores the given collection itself, so later changes through either reference show in
        /// both; Initial is not called, so m_valid stays false.
        /// </summary>
        public SectionData(string name, KeyCollection keys)
        {
            m_name = name;
            m_keys = keys;
        }
        /// <summary>
        /// Deep-copies the keys, keeping duplicates, but builds the copy through SectionData(name),
        /// so the copy's m_valid is true even when the source's is false.
        /// </summary>
        public SectionData Clone()
        {
            SectionData section = new SectionData(m_name);
            foreach(KeyData keydata in m_keys)
            {
                section.Keys.Add(keydata.Clone());
            }
            return section;
        }
        /// <summary>
        /// When check_repeat_key is true and a key of that name exists, only the value is copied
        /// onto the existing key and the passed object is not kept. Otherwise the key is appended,
        /// which can leave two keys with the same name.
        /// </summary>
        public void AddKey(KeyData key, bool check_repeat_key)
        {
            KeyData keyold = null;
            if (check_repeat_key)
                keyold = SearchKey(key.Name);
            if (keyold == null)
                m_keys.Add(key);
            else
                keyold.Value = key.Value;
        }
        

        public void AddKey(string key_name,string value)
        {
            KeyData key = new KeyData(key_name, value);
            AddKey(key, true);
        }
        
        public void AddKey(string key_name,string value,bool check_repeat_key)
        {
            KeyData key = new KeyData(key_name, value);
            AddKey(key, check_repeat_key);
        }
        
        public void AddKey(KeyData key)
        {
            AddKey(key, true);
        }
        
        /// <summary>
        /// Removes only the first key with that name.
        /// </summary>
        public void RemoveKey(string key_name)
        {
            KeyData key = SearchKey(key_name);
            if (key != null)
                m_keys.Remove(key);
        }
        
        public void Clear()
        {
            m_keys.Clear();
        }
        
        public bool IsKeyExists(string key_name)
        {
            return (SearchKey(key_name) != null);
        }
        
        /// <summary>
        /// For keys a with value "1" and b with value "", the text is "[name]" CR LF "a = 1" CR LF;
        /// b is skipped as not Valid.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder("[" + m_name + "]\r\n");
            foreach (KeyData key in m_keys)
            {
                if (key.Valid)
                    str.Append(key.ToString() + "\r\n");
            }
            return str.ToString();
        }
        public string ToString(bool apart_equal_sign)
        {
            StringBuilder str = new StringBuilder("[" + m_name + "]\r\n");
            foreach (KeyData key in m_keys)
            {
                if (key.Valid)
                    str.Append(key.ToString(apart_equal_sign) + "\r\n");
            }
            return str.ToString();
        }
    }
    public class SectionCollection:Collection<SectionData>
    {
        public SectionCollection() : base() { }
    }
}
