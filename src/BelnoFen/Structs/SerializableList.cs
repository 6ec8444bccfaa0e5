/*
 * Lets a list pass through XmlSerializer by writing each element as an item element wrapping a
 * value element, which an XmlSerializer for T fills. ReadXml reads the same layout back and
 * appends each value in document order.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace BelnoFen.Structs
{
    public class SerializableList<T>
        : List<T>, IXmlSerializable
    {
        public SerializableList() { }

        public SerializableList(IEnumerable<T> collection) : base(collection) { }

        public SerializableList(int capacity) : base(capacity) { }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {

            XmlSerializer Serializer = new XmlSerializer(typeof(T));

            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            // An empty wrapper element has no end tag to consume, so reading stops after stepping
            // past it.
            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("value");
                T value = (T)Serializer.Deserialize(reader);
                reader.ReadEndElement();

                // Values are added after any already in the list, because ReadXml does not clear
                // it first.
                this.Add(value);
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(T));

            foreach (T value in this)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("value");
                Serializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
