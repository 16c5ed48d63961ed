/*
 * Converts objects of type Data to and from XML elements through XmlSerializer, using an element
 * name given by the caller. Creating serializers is costly, so GenXmlStandardBase caches them per
 * name in a small least-recently-used store. Because the store is static in a generic class, each
 * closed Data type has its own cache. GenXmlStandard uses the cache for both directions,
 * deserializing an element by its own name and serializing under a requested name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Infrastructure
{
	public class GenXmlStandardBase<Data>
	{
		/// <summary>
		/// Together these form the LRU cache: the dictionary holds the serializers and the list
		/// holds their names, oldest first.
		/// </summary>
		static Dictionary<string, XmlSerializer> m_Serializers = new Dictionary<string, XmlSerializer>();
		static List<string> m_SerializerNames = new List<string>();
		static uint m_SerializerCapacity;
		public static uint SerializerCapacity
		{
			get
			{
				uint nSC = m_SerializerCapacity;
				return nSC;
			}
			set
			{
				m_SerializerCapacity = value;
				// Lowering the capacity evicts the oldest names at once; a value of 0 empties the
				// cache.
				while (SerializerCount > value)
				{
					m_Serializers.Remove(m_SerializerNames[0]);
					m_SerializerNames.RemoveAt(0);
				}
			}
		}

		public static uint SerializerCount
		{
			get
			{
				uint nSC = (uint)m_Serializers.Count;
				return nSC;
			}
		}
		protected GenXmlStandardBase()
		{
		}

		static GenXmlStandardBase()
		{
			// By default only the most recently used name keeps its serializer.
			SerializerCapacity = 1;
		}

		protected XmlSerializer CreateSerializer(string name)
		{
			XmlAttributeOverrides oOverrides = null;
			XmlAttributes oAttributes = null;

			XmlTypeAttribute oTypeAttr = null;
			oTypeAttr = null;

			// When a name differs from the type's own name, the XML type name is overridden with
			// it, so elements named differently from the class map onto Data.
			if (name != typeof(Data).Name)
			{
				oOverrides = new XmlAttributeOverrides();
				oAttributes = new XmlAttributes();

				oTypeAttr = new XmlTypeAttribute();
				oTypeAttr.TypeName = name;
				oTypeAttr.Namespace = null;
				oAttributes.XmlType = oTypeAttr;
				oOverrides.Add(typeof(Data), oAttributes);
			}

			XmlSerializer oXmlSer;
			if (null == oOverrides)
				oXmlSer = new XmlSerializer(typeof(Data));
			else
				oXmlSer = new XmlSerializer(typeof(Data), oOverrides);

			return oXmlSer;
		}

		protected XmlSerializer GetSerializer(string name)
		{
			XmlSerializer oXmlSer = null;
			if (m_Serializers.ContainsKey(name))
			{
				oXmlSer = m_Serializers[name];
				// On a cache hit, the name moves to the end of the list, which marks it as the
				// most recently used.
				m_SerializerNames.Remove(name);
				m_SerializerNames.Add(name);
			}
			else
			{
				oXmlSer = CreateSerializer(name);
				m_Serializers[name] = oXmlSer;

				if (m_SerializerNames.Contains(name))
					m_SerializerNames.Remove(name);
				m_SerializerNames.Add(name);
				// A new entry can push the count one over capacity, so the single oldest entry is
				// evicted.
				if (m_SerializerNames.Count > SerializerCapacity)
				{
					m_Serializers.Remove(m_SerializerNames[0]);
					m_SerializerNames.RemoveAt(0);
				}
			}
			XmlSerializer oSerializer = oXmlSer;
			return oSerializer;
		}
	}

	public class GenXmlStandard<Data> : GenXmlStandardBase<Data>, IGeneratorXmlIn<Data>, IGeneratorXmlOut<Data>
	{
		public virtual Data GetData(XmlElement e)
		{
			StringReader oReader = null;
			oReader = new StringReader(e.OuterXml);
			Data q = (Data)GetSerializer(e.Name).Deserialize(oReader);
			return q;
		}

		public virtual XmlElement GetXml(Data data, XmlDocument doc, string name)
		{
			XmlDocument oXmlDoc = null;
			StringWriter oWriter = null;
			oXmlDoc = null;

			oWriter = new StringWriter();
			GetSerializer(name).Serialize(oWriter, data);

			oXmlDoc = new XmlDocument();
			// The serializer output is parsed into a scratch document, and its root is
			// deep-imported so the returned element belongs to doc.
			oXmlDoc.InnerXml = oWriter.GetStringBuilder().ToString();
			XmlElement ImpElement = (XmlElement)doc.ImportNode(oXmlDoc.DocumentElement, true);
			return ImpElement;
		}
	}
}
