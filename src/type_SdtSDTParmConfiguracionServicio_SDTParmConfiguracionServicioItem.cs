/*
 * Holds one item of the session's service settings list: a service code, an option code and that
 * option's value. The attributes map each property to an element in the SureGx-Privado namespace,
 * so XmlSerializer can build one item from each item element that GxObjectCollection finds in the
 * session XML.
 */
namespace GeneXus.Programs {
using System;
using System.Xml.Serialization;
			using GeneXus.Utils;
		using GeneXus.Application;

	/// <summary>
	/// SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem
	/// </summary>
	[XmlRoot(ElementName="SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem", Namespace="SureGx-Privado")]
	[XmlType(TypeName="SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem", Namespace="SureGx-Privado")]
	[Serializable]
	public class SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem : GxUserType
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create items while reading the
		/// XML.
		/// </summary>
		public SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem( )
		{
			/* Constructor for serialization */
		}

		public SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem( IGxContext context ) : this()
		{
		}

		/// <summary>
		/// The value must be whole-number text; anything else makes XmlSerializer throw while
		/// reading the item.
		/// </summary>
		[XmlElement(ElementName="CGTSCRCodSer")]
		public long gxTpr_Cgtscrcodser { get; set; }

		[XmlElement(ElementName="CGTSCRCodOpc")]
		public string gxTpr_Cgtscrcodopc { get; set; } = "";

		/// <summary>
		/// The "" default means an item with no value element reads as an empty string, not null.
		/// </summary>
		[XmlElement(ElementName="CGTSCRValOpc")]
		public string gxTpr_Cgtscrvalopc { get; set; } = "";
	}

}
