using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global

namespace EldaNix.Operator.Interfaces.Keyboard
{
	public sealed class ShortcutAction
	{
		/// <summary>
		/// Serialized as the HighBit attribute. The flag is stored and round-tripped here, but this
		/// type never applies it to key matching.
		/// </summary>
		private bool _check24TBit;
		private Keys _keys;

		/// <summary>
		/// Fields default to empty strings so a parameterless instance never serializes a null
		/// attribute or name.
		/// </summary>
		private string _callbackId = "";
		private string _description = "";
		/// <summary>
		/// Actions are customizable unless a constructor says otherwise. Only customizable actions
		/// reach the XML output.
		/// </summary>
		private bool _isCustomizable = true;
		private string _name = "";

		public ShortcutAction()
		{
		}

		/// <summary>
		/// The short form creates a customizable action without the 24-bit flag and with an empty
		/// description.
		/// </summary>
		public ShortcutAction(Keys k, string callbackID, string name)
			: this(k, callbackID, false, name, "")
		{
		}

		public ShortcutAction(Keys k, string callbackID, bool check24Bit, string name)
			: this(k, callbackID, check24Bit, name, "", true)
		{
		}

		public ShortcutAction(Keys k, string callbackID, bool check24Bit, string name, string description)
			: this(k, callbackID, check24Bit, name, description, true)
		{
		}

		/// <summary>
		/// The full constructor stores the arguments exactly as given. No argument is checked for
		/// null or for duplicate callback IDs.
		/// </summary>
		public ShortcutAction(Keys k, string callbackID, bool check24Bit, string name, string description, bool isCustomizable)
		{
			this._keys = k;
			this._callbackId = callbackID;
			this._name = name;
			this._description = description;
			this._check24TBit = check24Bit;
			this._isCustomizable = isCustomizable;
		}

		/// <summary>
		/// Konvertiert das Array von ShortcutAction-Elementen in XML um. 
		/// </summary>
		/// <param name="owner">Eindeutige ResourceID. die den Benutzer des IMacCHannel_HotkeyEvent Events kennzeichnet (dies ist die "Namensraum" ID, kann aber auch ein beliebiger, eindeutiger String sein, so lange er Ressourcen-Owner kennzeichnet</param>
		/// <param name="shortcuts">ShortcutAction-Array zur Serialisierung (nur anpassbare Elemente werden übernommen)</param>
		/// <returns>XML-Daten</returns>
		public static string ShortcutsToXML(string owner, ShortcutAction[] shortcuts)
		{
			StringBuilder b = new StringBuilder();
			// String values are XML-escaped so quotes, '<' or '&' still produce XML that
			// LoadFromXML can parse.
			b.AppendFormat("<Keyboard.Shortcuts Owner=\"{0}\">{1}", System.Security.SecurityElement.Escape(owner), Environment.NewLine);

			// The "true &&" has no effect, so the filter is just _isCustomizable. A null array
			// throws here.
			foreach (ShortcutAction s in shortcuts.Where(s => true && s._isCustomizable))
			{
				// The description is not written, so the element text carries only the name. bool
				// and Keys go out through ToString(), for example "True" and "Control, F5", which
				// is the form Enum.Parse and bool.TryParse read back.
				b.AppendFormat("<Action CallbackID=\"{0}\" HighBit=\"{1}\" Keys=\"{2}\">{3}</Action>{4}", System.Security.SecurityElement.Escape(s._callbackId), s._check24TBit, s._keys, System.Security.SecurityElement.Escape(s._name), Environment.NewLine);
			}

			b.AppendLine("</Keyboard.Shortcuts>");
			return b.ToString();
		}


		/// <summary>
		/// Lädt ShortcutAction-Elemente aus einem XML-Dokument.
		/// </summary>
		/// <param name="owner">Eindeutige ResourceID. die den Benutzer des IMacCHannel_HotkeyEvent Events kennzeichnet (dies ist die "Namensraum" ID, kann aber auch ein beliebiger, eindeutiger String sein, so lange er Ressourcen-Owner kennzeichnet</param>
		/// <param name="shortcutXmlData">Zu ladende XML-Daten</param>
		/// <returns>Ein gültiges Array wird erstellt, wenn die XML-Daten die Eigene ResourceID als Owner aufweisen, sonst null</returns>
		public static ShortcutAction[] LoadFromXML(string owner, string shortcutXmlData)
		{
			try
			{
				XDocument xdoc = XDocument.Parse(shortcutXmlData);
				// A file written for a different owner is rejected as a whole instead of being
				// merged, so one owner's shortcuts never load under another owner's ID.
				if (xdoc.Root == null || xdoc.Root.Attribute("Owner") == null || xdoc.Root.Attribute("Owner").Value != owner)
				{
					return null;
				}

				// Actions without a CallbackID or with an empty one are dropped before parsing. If
				// nothing is left, the result is null and never an empty array.
				XElement[] actions = xdoc.Root.Elements("Action").Where(c => c.Attribute("CallbackID") != null && c.Attribute("CallbackID").Value.Length > 0).ToArray();
				if (actions.Length == 0)
				{
					return null;
				}

				List<ShortcutAction> retList = new List<ShortcutAction>(actions.Length + 1);
				foreach (XElement xaction in actions)
				{
					// ReSharper disable once PossibleNullReferenceException
					string actionCbId = xaction.Attribute("CallbackID").Value.Trim();
					// Keys and HighBit are required here. A missing attribute throws, the catch
					// below turns it into null, and one bad entry discards the whole file.
					string actionKeysStr = xaction.Attribute("Keys").Value.Trim();
					string actionHighBitStr = xaction.Attribute("HighBit").Value.Trim();
					string actionDescriptionStr = xaction.Value == null ? "" : xaction.Value.Trim();

					// Enum.Parse accepts the comma-separated flag form that Keys.ToString()
					// writes. An unknown key name throws and aborts the whole load.
					Keys actionKeys = (Keys)Enum.Parse(typeof(Keys), actionKeysStr);
					bool actionHighBit;
					// An unreadable HighBit falls back to false instead of failing the load.
					if (!bool.TryParse(actionHighBitStr, out actionHighBit))
					{
						actionHighBit = false;
					}

					// The element text is used for both Name and Description. Any description set
					// before export therefore comes back as the name.
					retList.Add(new ShortcutAction(actionKeys, actionCbId, actionHighBit, actionDescriptionStr, actionDescriptionStr));
				}

				return retList.ToArray();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Exportiert ShortcutAction-Elemente als XML-Datei
		/// </summary>
		/// <param name="filename">Dateiname (kann überschrieben werden)</param>
		/// <param name="owner">Eindeutige ResourceID. die den Benutzer des IMacCHannel_HotkeyEvent Events kennzeichnet (dies ist die "Namensraum" ID, kann aber auch ein beliebiger, eindeutiger String sein, so lange er Ressourcen-Owner kennzeichnet</param>
		/// <param name="shortcuts">ShortcutAction-Array zur Serialisierung; Elemente werden aus dem Array auf XML übertragen</param>
		/// <returns>true bei Erfolg, sonst false</returns>
		public static bool ExportShortcutsToFile(string filename, string owner, ShortcutAction[] shortcuts)
		{
			string xml = ShortcutsToXML(owner, shortcuts);
			// ShortcutsToXML always returns at least the root element, so this branch is never
			// taken for non-null input.
			if (string.IsNullOrEmpty(xml))
			{
				return false;
			}

			FileStream fs = null;
			try
			{
				// The UTF-8 declaration is prepended here. FileMode.Create truncates an existing
				// file with the same name.
				xml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + xml;

				fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
				byte[] buff = Encoding.UTF8.GetBytes(xml);
				fs.Write(buff, 0, buff.Length);
				return true;
			}
			catch (Exception ex)
			{
				// Write failures are only traced, and the caller gets false.
				Trace.WriteLine(ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return false;
		}

		/// <summary>
		/// Importiert ShortcutAction-Elemente aus einer XML-Datei
		/// </summary>
		/// <param name="filename">Dateiname </param>
		/// <param name="owner">Eindeutige ResourceID. die den Benutzer des IMacCHannel_HotkeyEvent Events kennzeichnet (dies ist die "Namensraum" ID, kann aber auch ein beliebiger, eindeutiger String sein, so lange er Ressourcen-Owner kennzeichnet</param>
		/// <param name="shortcuts">Bei Erfolg, ShortcutAction-Array mit den importierten Elementen</param>
		/// <returns>true bei Erfolg, sonst false</returns>
		public static bool ImportShortcutsFromFile(string filename, string owner, out ShortcutAction[] shortcuts)
		{
			shortcuts = null;
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				// Assumes the file fits in an int-sized buffer. A single Read call is relied on to
				// fill the whole buffer.
				fileStream.Seek(0, SeekOrigin.Begin);
				byte[] buffer = new byte[fileStream.Length];
				fileStream.Read(buffer, 0, (int)fileStream.Length);
				// Decoded as UTF-8 to match the export. A byte-order mark, if present, stays in
				// the string and can make XDocument.Parse fail, which gives false.
				string buff = Encoding.UTF8.GetString(buffer);

				shortcuts = LoadFromXML(owner, buff);
				// True only when at least one action was loaded. On failure the out parameter is
				// null.
				return shortcuts != null && shortcuts.Length > 0;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
					fileStream.Dispose();
				}
			}
			return false;
		}


		#region Properties

		/// <summary>
		/// Die für diese Aktion hinterlegten Tastenzuweisungen
		/// </summary>
		public Keys Keys
		{
			// The Keys value may combine modifier flags with a key code.
			get { return _keys; }
			set { _keys = value; }
		}

		/// <summary>
		/// The whole combination, compared with KeyEventArgs.KeyData.
		/// </summary>
		public Keys Key
		{
			get { return _keys; }
		}

		/// <summary>
		/// Only the modifier flags (Shift, Control, Alt) of Keys.
		/// </summary>
		public Keys Modifiers
		{
			get { return _keys & Keys.Modifiers; }
		}

		/// <summary>
		/// Name bzw. Beschreibung der Aktion, die vom NIMacChannel_HotkeyEvent ausgelöst werden soll (beim verarbeiten der Events an den NIMacChannel_HotkeyEvent hier "zurückgeben")
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Beschreibung der Aktion, wird vom NIMacChannel_HotkeyEvent eventuell verwendet, um den Benutzer bei der Zuweisung der Aktionen zu Tastatureingaben zu unterstützen
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// Flag, das zeigt, ob die Tastenkombi 24-Bit ist, oder nur die unteren 16-Bit (.KeysCode) betrachtet werden sollen
		/// </summary>
		public bool Check24tBit
		{
			// The property name differs from the XML attribute name HighBit.
			get { return _check24TBit; }
			set { _check24TBit = value; }
		}

		/// <summary>
		/// ID (eindeutiger Bezeichner) der für HotkeyTriggered-Events von der jeweiligen Anwendung/Dienst zu verwenden ist
		/// </summary>
		public string CallbackID
		{
			get { return _callbackId; }
			set { _callbackId = value; }
		}

		/// <summary>
		/// Flag, das anzeigt, ob diese Aktion vom Benutzer änderbar ist
		/// </summary>
		public bool IsCustomizable
		{
			// Setting this to false removes the action from the next export.
			get { return _isCustomizable; }
			set { _isCustomizable = value; }
		}


		#endregion

	}
}
