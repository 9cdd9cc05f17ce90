using System.Net;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Escapes text for use in hand-built XML attributes and elements.
	/// </summary>
	internal static class XmlString
	{
		/// <summary>
		/// Escapes &amp;, &lt;, &gt;, quotes and apostrophes; null gives an empty string.
		/// </summary>
		public static string HtmlEncode(string s)
		{
			return WebUtility.HtmlEncode(s) ?? string.Empty;
		}
	}
}
