using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Windows.Forms.PAM
{
	/// <summary>
	/// Defines the base PAM page type.
	/// </summary>
	public class BasicPamPage : PanelEx, IPage
    {
		private bool				_isActive = false;
        private string              _title = "Basic PAM Page";
        private IPageContainer      _pageContainer = null;

        public event EventHandler   OnTitleChanged = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public BasicPamPage()
        {
            // Fills its parent and scrolls when its content outgrows the visible area.
            this.Dock               = DockStyle.Fill;
            this.AutoScroll         = true;
            this.Padding            = new Padding(0, 0, 0, 0);
            this.BackColor          = SystemColors.ControlLight;
        }

		/// <summary>
		/// Raises OnTitleChanged on every refresh, even when the title has not changed.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			if(OnTitleChanged != null) OnTitleChanged(this, EventArgs.Empty);
		}

		#region IPage Members and supporting operations
		/// <summary>
        /// Gets or sets the title property of the page.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Compared before assigning. String != compares text, so setting the same title
                // again raises no event.
                bool titleChanged = (_title != value);
                _title = value;
                if(titleChanged)
                {
                    if(OnTitleChanged != null) OnTitleChanged(this, EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Gets or sets the icon.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get
			{
				// Always null, and the setter discards its value, so Activated always passes a
				// null icon to the container.
				return null;
			}
			set
			{
				// n/a
			}
		}

		/// <summary>
        /// Gets or sets the page container.
        /// </summary>
        public IPageContainer PageContainer
        {
            get
            {
                return _pageContainer;
            }
            set
            {
                _pageContainer = value;
            }
        }
        
		/// <summary>
		/// Gets a boolean value indicating whether or not the page is current and active.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
		}

		/// <summary>
		/// Called when the user navigates to (activates) this page.
		/// </summary>
		public void Activated()
		{
			_isActive = true;
			// Without a container only the active flag changes and the title is not passed on.
			if(_pageContainer != null) _pageContainer.SetTitleInformation(_title, this.Icon);
		}

		/// <summary>
		/// Start of a transaction for activating this page
		/// </summary>
		public void BeginActivate()
		{
			this.SuspendLayout();
		}

		/// <summary>
		/// End the activation transaction for this page.
		/// </summary>
		public void EndActivate()
		{
			this.ResumeLayout(true);
			_isActive = true;
		}

		/// <summary>
		/// Called just prior to the user navigating away from this page.
		/// </summary>
		public void BeginDeActivate()
		{
			this.SuspendLayout();
		}

		/// <summary>
		/// Ends a transaction begun in BeginDeActivate. Do not call
		/// within a BeginDeActivate/EndDeActivate transaction.
		/// </summary>
		public void EndDeActivate()
		{
			// Passing true runs any layout deferred since the matching SuspendLayout.
			this.ResumeLayout(true);
			_isActive = false;
		}

		/// <summary>
		/// Called after the user has navigated away from this page.
		/// </summary>
		public void DeActivated()
		{
			// Resumes layout and clears the active flag exactly as EndDeActivate does.
			this.ResumeLayout(true);
			_isActive = false;
		}
		#endregion
    }
}
