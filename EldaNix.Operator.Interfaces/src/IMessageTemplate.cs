using System;
using System.Linq;

namespace EldaNix.Operator.Interfaces
{
	/*
	 * Beschreibt, was von dem TMConfigurator und NIMacChannel_Telephony von MessageTemplates erwartet wird (ITapplicationEx)
	 */ 
    
	/// <summary>
	/// Grundlegende Eigenschaften für ITapplicationEx.MessageTemplates (die Vorlagen für Benutzermails und Benutzer-Nachrichten)
	/// </summary>
	public interface IMessageTemplate
	{
		/// <summary>
		/// Menüeintrag für die Vorlage
		/// </summary>
		string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Betreff der Nachricht (Nachrichten haben kein Betreff, funktionieren aber trotzdem)
		/// </summary>
		string Subject
		{
			get;
			set;
		}

		/// <summary>
		/// Inhalt der Nachricht (mit unix-Zeilenumbrüchen als trenner "\n")
		/// </summary>
		string Body
		{
			get;
			set;
		}

		/// <summary>
		/// Inhalt des Bodys für die ITapplication -Property (gleicher Wert wie Body, aber als XML-String mit einer besonderen encodierung der Zeilenumbrüche)
		/// </summary>
		string BodyForXml
		{
			// Read-only and derived from Body. Setting Body must be reflected here.
			get;
		}

		/// <summary>
		/// Gibt an, ob diese Vorlage als Standardvorlage gelten soll (wird von den Anwendungen NICHT verwendet, ist nur für den TM-Configurator interessant)
		/// </summary>
		bool IsDefault
		{
			get;
			set;
		}

		/// <overloads/>
		/// <summary>
		/// Computes an XML-representation of this item (used by the ITapplicationEx and classes inheriting from SettingsObject)
		/// </summary>
		/// <returns>XML-description of this item</returns>
		new string ToString();
	}
}
