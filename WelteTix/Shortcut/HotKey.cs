/*
 * Holds a hotkey as an enabled flag plus a special key and a letter key, and converts it to and
 * from XML with XmlSerializer. XmlSerializer needs the public parameterless constructor and writes
 * only the public properties.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace WelteTix.Shortcut
{
    [Serializable]
    public class HotKey
    {
        public HotKey() { }

        /// <summary>
        /// Copies the three values through the locked properties; the copy gets its own lock
        /// object.
        /// </summary>
        public HotKey(HotKey hk)
        {
            Enabled = hk.Enabled;
            SpecialKey = hk.SpecialKey;
            LetterKey = hk.LetterKey;
        }
        private bool _Enabled;
        private VirtualKeys _SpecialKey;
        private VirtualKeys _LetterKey;

        /// <summary>
        /// Each getter and setter locks on its own, so reading all three properties is not atomic
        /// as a group.
        /// </summary>
        private object locker = new object();

        public bool Enabled { get { lock (locker) { return _Enabled; } } set { lock (locker) { _Enabled = value; } } }
        public VirtualKeys SpecialKey { get { lock (locker) { return _SpecialKey; } } set { lock (locker) { _SpecialKey = value; } } }
        public VirtualKeys LetterKey { get { lock (locker) { return _LetterKey; } } set { lock (locker) { _LetterKey = value; } } }

        public static HotKey CreateInstance
            (bool enabled, VirtualKeys specialKey, VirtualKeys letterKey)
        {
            // The object initializer assigns through the locked setters.
            return new HotKey
            {
                Enabled = enabled,
                SpecialKey = specialKey,
                LetterKey = letterKey
            };
        }

        /// <summary>
        /// Serializes current HotKey object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public string Serialize()
        {
            StringWriter sw = new StringWriter();
            XmlSerializer ser = new XmlSerializer(this.GetType());
            ser.Serialize(sw, this);
            return sw.ToString();
        }

        /// <summary>
        /// Deserializes an XML document into an HotKey object
        /// </summary>
        /// <param name="xml">string XML value to deserialize</param>
        /// <returns>the deserialized HotKey object</returns>
        public static HotKey Deserialize(string xml)
        {
            StringReader sr = new StringReader(xml);
            XmlSerializer ser = new XmlSerializer(typeof(HotKey));

            // Malformed XML makes XmlSerializer throw InvalidOperationException.
            return (HotKey)ser.Deserialize(sr);
        }
    }
}
