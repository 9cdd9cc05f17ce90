/*
 * Per-user client settings are stored as an XML string: window placement, font, colours, theme,
 * flash options, printer, saved combo searches and selected columns. MakeXmlString and ToString
 * turn a profile into XML with XmlSerializer, and ReadXmlString turns such a string back into a
 * profile. Both catch every exception, so callers get an empty string or a default profile instead
 * of an error. Field initializers supply the defaults, which a deserialized profile keeps for any
 * element missing from the XML.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

using EldaNix.Common;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// Defines a roaming profile for a user
	/// </summary>
	[Serializable]
	public class RoamingProfile
	{
		#region ToString() methods

		/// <summary>
		/// Serializes into a memory stream, rewinds it to the start and reads it back as text;
		/// without the Seek, the reader would start at the end and return nothing. Any failure
		/// yields an empty string.
		/// </summary>
		public static string MakeXmlString( RoamingProfile profile )
		{
			XmlSerializer	xmlSerial	= new XmlSerializer( typeof( RoamingProfile ) );
			MemoryStream	stream		= null;
			StreamReader	streamReader= null;

			try
			{
				xmlSerial.UnknownNode		+= new XmlNodeEventHandler(XmlSerializer_UnknownNode);
				xmlSerial.UnknownElement	+= new XmlElementEventHandler(XmlSerializer_UnknownElement);
				xmlSerial.UnknownAttribute	+= new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);

				stream = new MemoryStream();
				xmlSerial.Serialize( stream, profile );
				if( stream.Length > 0 )
				{
					stream.Seek( 0, SeekOrigin.Begin );
					streamReader = new StreamReader( stream );

					return streamReader.ReadToEnd();
				}
			}
			catch( Exception )
			{
			}
			finally
			{
				if( stream != null )
				{
					stream.Close();
					stream.Dispose();
				}

				if( streamReader != null )
				{
					streamReader.Close();
					streamReader.Dispose();
				}
			}

			return "";
		}


		/// <summary>
		/// A null string makes Encoding.UTF8.GetBytes throw and malformed XML makes Deserialize
		/// throw; both are caught. An empty string skips deserializing. In each of these cases the
		/// result is a new profile with default settings.
		/// </summary>
		public static RoamingProfile ReadXmlString( string xmlData )
		{
			XmlSerializer xmlSerial = new XmlSerializer( typeof( RoamingProfile ) );
			MemoryStream stream		= null;

			try
			{
				xmlSerial.UnknownNode		+= new XmlNodeEventHandler( XmlSerializer_UnknownNode );
				xmlSerial.UnknownElement	+= new XmlElementEventHandler( XmlSerializer_UnknownElement );
				xmlSerial.UnknownAttribute	+= new XmlAttributeEventHandler( XmlSerializer_UnknownAttribute );

				stream = new MemoryStream( Encoding.UTF8.GetBytes( xmlData ) );
				if( stream != null && stream.Length > 0 )
				{
					stream.Seek( 0, SeekOrigin.Begin );
					return (RoamingProfile) xmlSerial.Deserialize( stream );
				}
			}
			catch( Exception )
			{
			}
			finally
			{
				if( stream != null )
				{
					stream.Close();
					stream.Dispose();
				}
			}

			return new RoamingProfile();
		}

		/// <summary>
		/// These three handlers are empty and are attached in both directions, so unknown
		/// attributes, elements or nodes in the XML are skipped while the rest of the profile still
		/// loads.
		/// </summary>
		internal static void XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
		}

		internal static void XmlSerializer_UnknownElement(object sender, XmlElementEventArgs e)
		{
		}

		internal static void XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
		}



		/// <summary>
		/// converts object to string (xml representation).
		/// </summary>
		/// <returns>xml string.</returns>
		public override string ToString()
		{
			string xmlData = RoamingProfile.MakeXmlString( this );
			if( !String.IsNullOrEmpty( xmlData ) )
				return xmlData;

			return "";
		}

		#endregion


		public bool UseMachineSettingsAsDefault
		{
			set { useMachineSettingsAsDefault = value; }
			get { return useMachineSettingsAsDefault; }
		}

		public int WindowPositionX
		{
			get { return windowPosX; }
			set { windowPosX = value; }
		}

		public int WindowPositionY
		{
			get { return windowPosY; }
			set { windowPosY = value; }
		}

		public int WindowWidth
		{
			get { return windowWidth; }
			set { windowWidth = value; }
		}

		public int WindowHeight
		{
			get { return windowHeight; }
			set { windowHeight = value; }
		}

		public string FontName
		{
			get { return fontName; }
			set { fontName = value; }
		}

		public int FontSize
		{
			get { return fontSize; }
			set { fontSize = value; }
		}

		public int SearchResultRowSelectionDelay
		{
			get { return searchResultRowSelectionDelay; }
			set { searchResultRowSelectionDelay = value; }
		}

		public string FlashIdentifier
		{
			get { return flashIdentifier; }
			set { flashIdentifier = value; }
		}

		public bool UseDownFlash
		{
			get { return useDownFlash; }
			set { useDownFlash = value; }
		}

		public bool TakeFocusOnSearch
		{
			get { return takeFocusOnSearch; }
			set { takeFocusOnSearch = value; }
		}

		public int BaseColor
		{
			get { return this.iBaseColor; }
			set { this.iBaseColor = value; }
		}

		public string BaseThemeName
		{
			get { return strBaseThemeName; }
			set { strBaseThemeName = value; }
		}

		public string VisitPrinter
		{
			get { return strVisitPrinter; }
			set { strVisitPrinter = value; }
		}

		/// <summary>
		/// The getter returns a copy, so editing the returned array changes nothing. The setter
		/// ignores null and appends to the list rather than replacing it, so each assignment adds
		/// to what is already there. XmlSerializer sets the array on a new object, which starts
		/// with an empty list.
		/// </summary>
		public SearchCriteria[] ComboSearches
		{
			get { return comboSearches.ToArray(); }
			set
			{
				if( value != null )
					comboSearches.AddRange( value );
			}
		}

		/// <summary>
		/// Behaves like ComboSearches: reading returns a copy, and writing appends the given names.
		/// </summary>
		public string[] SelectedColumns
		{
			get { return selectedColumns.ToArray(); }
			set
			{
				if( value != null )
					selectedColumns.AddRange( value );
			}
		}


		#region Members

		private int		searchResultRowSelectionDelay;
		private bool	useDownFlash;
		private int		windowPosX				= 10;
		private int		windowPosY				= 10;
		private int		windowWidth				= 640;
		private int		windowHeight			= 550;
		private string	fontName				= "Verdana";
		private int		fontSize				= 10;
		/// <summary>
		/// Stores the colour as a packed ARGB integer rather than as a Color, so it is written as a
		/// plain int.
		/// </summary>
		private int		iBaseColor				= Color.LightBlue.ToArgb();
		private string	strBaseThemeName		= "Blue";
		private bool	useMachineSettingsAsDefault = true;
		private string	flashIdentifier			= "00";
		private bool	takeFocusOnSearch		= true;

		private List<SearchCriteria> comboSearches = new List<SearchCriteria>();
		private string	strVisitPrinter			= String.Empty;
		private List<string>	selectedColumns = new List<string>();

		#endregion
	}
}
