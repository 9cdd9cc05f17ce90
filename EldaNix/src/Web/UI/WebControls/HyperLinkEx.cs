namespace EldaNix.Web.UI.WebControls
{
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// This class extends the standard System.Web.UI.WebControls.HyperLink
	/// by allowing parameter appending
	/// </summary>
	public class HyperLinkEx : HyperLink
	{
		/// <summary>
		/// Kept only to call UrlEncode when a parameter is added; it is never checked for null,
		/// so a null server fails on the first AddParameter.
		/// </summary>
		private HttpServerUtility server;
		private ArrayList parameters = new ArrayList();

		/// <summary>
		/// Class constructor. Needs a reference to HttpServerUtility in order to access
		/// its UrlEncode
		/// </summary>
		/// <param name="server">HttpServerUtility that allows access to UrlEncode</param>
		public HyperLinkEx(System.Web.HttpServerUtility server)
		{
			this.server = server;
		}

		/// <summary>
		/// Overrides the default rendered. Before the link is rendered it generates new links
		/// with correct query string parameters.
		/// </summary>
		/// <param name="writer">HtmlTextWriter</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// NavigateUrl is appended to on every render, so rendering the same control twice adds
			// the parameters twice.
			if(parameters.Count > 0)
			{
				// it has paramemters, so start generating a new link
				for(int i=0; i<parameters.Count; i++)
				{
					// "?" starts the query string only when NavigateUrl does not hold one yet;
					// otherwise parameters are joined with "&".
					string separator = base.NavigateUrl.IndexOf('?') < 0 ? "?" : "&";
					base.NavigateUrl += separator + parameters[i].ToString();
				}
			}

			base.Render (writer);
		}

		/// <summary>
		/// Appends a new query string parameter to the link.
		/// </summary>
		/// <param name="name">Parameter name</param>
		/// <param name="value">Parameter value</param>
		public void AddParameter(string name, string value)
		{
			// The name and the value are URL-encoded separately, so an "=" or "&" inside
			// them is escaped apart from the separator.
			parameters.Add(server.UrlEncode(name) + "=" + server.UrlEncode(value));
		}
	}
}
