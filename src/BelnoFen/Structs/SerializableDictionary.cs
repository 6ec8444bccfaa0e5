/*
 * Lets a dictionary pass through XmlSerializer by writing each entry as an item element that holds
 * a key element and a value element. An XmlSerializer for TKey or TValue fills each of those.
 * WriteXml and ReadXml must agree on this layout. The calling serializer writes the wrapper
 * element itself, while ReadXml consumes both its start tag and its end tag.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;




namespace BelnoFen.Structs
{
    [XmlRoot("SerializableDictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Constructors

        public SerializableDictionary() { }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }

        public SerializableDictionary(int capacity) : base(capacity) { }

        public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }

        /// <summary>
        /// Keeps Dictionary's runtime-serialization constructor available to subclasses.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // A self-closing element has no end tag, so once the reader has stepped past it there
            // is nothing more to read.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Entries are added to whatever the dictionary already holds. A key that appears
                // twice, or one already present, makes Add throw.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace between items so the loop test sees either the next item or the
                // wrapper's end tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The element names written here (item, key and value) must match the ones ReadXml
            // expects.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
