namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// A class to store BLFControl data.
	/// </summary>
	public class BLFControlData
	{
		/// <summary>
		/// Tab alignment options.
		/// </summary>
		public enum TabAlignments
		{
			/// <summary>
			/// Explicit values keep stored numbers stable if the members are reordered.
			/// </summary>
			Top = 0,
			Left = 1,
			Right = 2,
			Bottom = 3
		};

		/// <summary>
		/// Constructor.
		/// </summary>
		public BLFControlData()
		{
			// Defaults: tiles snap to a 20 pixel grid with tabs on top.
			AutoAlignItems = true;
			TabAlignment = TabAlignments.Top;
			GridSize = 20;
		}

		/// <summary>
		/// If auto aligning of tiles is enabled.
		/// </summary>
		public bool AutoAlignItems { get; set; }

		/// <summary>
		/// The <see cref="TabAlignments"/> location for tabs.
		/// </summary>
		public TabAlignments TabAlignment { get; set; }

		/// <summary>
		/// Size in pixels of the aligment grid.
		/// </summary>
		public int GridSize { get; set; }
	}
}
