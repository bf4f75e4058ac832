/*
 * Makes a Dictionary readable and writable by XmlSerializer as a list of Item elements, each
 * holding a Key and a Value element whose contents come from XmlSerializer instances built for
 * TKey and TValue. WriteXml emits only the items and leaves the outer element to the caller, while
 * ReadXml consumes the outer element's start and end tags itself.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Serialization
{
    /// <summary>
    /// Représente une collection d'objets accessibles par clé (dictionnaire sérialisable)
    /// </summary>
    /// <typeparam name="TKey">Type de la clé du dictionnaire</typeparam>
    /// <typeparam name="TValue">Type de la valeur attribué à une l'élément d'un dictionnaire</typeparam>
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>, System.Xml.Serialization.IXmlSerializable
    {

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        
        public void ReadXml(System.Xml.XmlReader reader)
        {
            System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

            // The empty flag must be taken before Read moves past the start tag; an empty outer
            // element yields no entries and nothing further is consumed.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Item");
                reader.ReadStartElement("Key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("Value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // Add throws on a key already present, so a file with duplicate keys fails here,
                // and the entries added before it stay in the dictionary.
                this.Add(key, value);
                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next Item or the outer end
                // tag.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
            System.Xml.Serialization.XmlSerializer valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

            // Each key yields Item, Key, the serialized key, then Value and the serialized value,
            // which is the shape ReadXml expects.
            foreach (TKey key in base.Keys)
            {
                writer.WriteStartElement("Item");
                writer.WriteStartElement("Key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();
                writer.WriteStartElement("Value");
                TValue value = base[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
