using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE.Controls.CallQueue
{
	/// <summary>
	/// This enum is used for the controls inside the call queue list
	/// </summary>
	public enum CallQueueTargets
	{
		/// <summary>
		/// <para>Thsi value specifies a none control inside the call queue related list</para>
		/// <para>This value can be ignored if you are using the library</para>
		/// </summary>
		None,
		/// <summary>
		/// <para>This value specifies the left button in the active call queue</para>
		/// </summary>
		Left,
		/// <summary>
		/// <para>This value specifies the right button in the active call queue</para>
		/// </summary>
		Right,
		/// <summary>
		/// <para>This value specifies the held button</para>
		/// </summary>
		Held
	}

	/// <summary>
	/// <para>Classes that implement this interface are common ington the following node classes</para>
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="CallQueueDisplay"/> class</description>
	/// </item>
	/// <item>
	/// <description><see cref="CallQueueItem"/> class</description>
	/// </item>
	/// <item>
	/// <description><see cref="CallQueueDock"/> class</description>
	/// </item>
	/// </list>
	/// </summary>
	public interface ICallQueueBase : IColorProfile
	{
		/// <summary>
		/// <para>Adds a call queue item</para>
		/// </summary>
		/// <param name="item">
		/// <para>CallQueueItem object</para>
		/// <para>This param cannot be null</para>
		/// </param>
		void AddItem(CallQueueItem item);

		/// <summary>
		/// <para>Adds a call queue item in the specified position</para>
		/// </summary>
		/// <param name="item">
		/// <para>CallQueueItem object</para>
		/// <para>This param cannot be null</para>
		/// </param>
		/// <param name="position">
		/// <para>Target position</para>
		/// </param>
		void AddItem(CallQueueItem item, int position);

		/// <summary>
		/// <para>Checks whether the queue contains the item passed in the <paramref name="item"/> param</para>
		/// </summary>
		/// <param name="item">
		/// <para>Target item</para>
		/// </param>
		/// <returns>
		/// <para>True if the item exists, false otherwise</para>
		/// </returns>
		bool ContainsItem(CallQueueItem item);

		/// <summary>
		/// <para>Removes the selected item</para>
		/// </summary>
		/// <param name="item">Target element</param>
		void RemoveItem(CallQueueItem item);

		/// <summary>
		/// <para>Removes an item in the given position</para>
		/// </summary>
		/// <param name="index">Target position</param>
		void RemoveItemAt(int index);

		/// <summary>
		/// <para>Clears all items in the list</para>
		/// </summary>
		void ClearItems();
	}
}
