// Stand-in for the GeneXus runtime (not the real one): string rules, the event log, user types
// and the object collection read from XML, with only the members that the procedure calls.
namespace GeneXus.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
	using GeneXus.Application;

	public static class StringUtil
	{
		// Character values compare as GeneXus compares them: ordinal, trailing blanks ignored.
		public static int StrCmp( string left, string right )
		{
			return string.CompareOrdinal(RTrim(left), RTrim(right));
		}

		public static string Trim( string value )
		{
			return value.Trim(' ');
		}

		public static string RTrim( string value )
		{
			return value.TrimEnd(' ');
		}
	}

	public static class GXUtil
	{
		public static void SaveToEventLog( string source, Exception exception )
		{
			Console.Error.WriteLine(source + ": " + exception);
		}
	}

	public class GxUserType
	{
	}

	public class ObjectCollectionAttribute : Attribute
	{
		public Type ItemType { get; set; }
	}

	public interface IGxCollection
	{
		int Count { get; }
		object Item( int index );
		void FromXml( string xml, string collectionName );
	}

	public class GxObjectCollection : IGxCollection
	{
		private readonly List<object> items = new List<object>();
		private readonly string itemName;
		private readonly string xmlNamespace;
		private readonly XmlSerializer serializer;

		public GxObjectCollection( IGxContext context, string itemName, string xmlNamespace, string className, string assemblyNamespace )
		{
			this.itemName = itemName;
			this.xmlNamespace = xmlNamespace;
			serializer = new XmlSerializer(Type.GetType(assemblyNamespace + "." + className, true), new XmlRootAttribute(itemName) { Namespace = xmlNamespace });
		}

		public int Count => items.Count;

		// Items are numbered from 1.
		public object Item( int index )
		{
			return items[index - 1];
		}

		public void FromXml( string xml, string collectionName )
		{
			if ( string.IsNullOrEmpty(xml) )
				return;
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			foreach ( XmlNode node in document.DocumentElement.ChildNodes )
				if ( node.LocalName == itemName && node.NamespaceURI == xmlNamespace )
					items.Add(serializer.Deserialize(new XmlNodeReader(node)));
		}
	}
}
