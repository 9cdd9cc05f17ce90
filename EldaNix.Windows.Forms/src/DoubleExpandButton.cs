/*
 * Builds a composite control of three DotNetBar buttons placed side by side: two equal-width side
 * buttons with an optional narrow expand button between them. PositionItems works out sizes and
 * positions from the control's current size. It reruns after construction, resize, parent change,
 * Refresh, and any side-button text or visibility change. Callers hear about clicks in two ways.
 * Per-button events subscribe straight to a child's Click, while OnButtonClicked is raised by one
 * shared handler that reports which button was pressed.
 */
using DevComponents.DotNetBar;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms {
	/// <summary>
	/// Carries which button raised OnButtonClicked; the parameterless constructor reports None.
	/// </summary>
	public class DoubleExpandButtonClickedArgs : EventArgs {
		public DoubleExpandButtonType Button;
		public DoubleExpandButtonClickedArgs() : this(DoubleExpandButtonType.None) { }
		public DoubleExpandButtonClickedArgs(DoubleExpandButtonType button) {
			Button = button;
		}
	}

    public class DoubleExpandButton : Control {
		private ButtonX leftButton;
		private ButtonX expandButton;
		private ButtonX rightButton;

		public DoubleExpandButton() {
			leftButton = new ButtonX();
			rightButton = new ButtonX();
			expandButton = new ButtonX();

			leftButton.ColorTable = rightButton.ColorTable = expandButton.ColorTable = eButtonColor.BlueOrb;

			leftButton.AutoSize =
			rightButton.AutoSize =
			expandButton.AutoSize = true;

			leftButton.AutoSizeMode =
			rightButton.AutoSizeMode =
			expandButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;

			leftButton.TextAlignment =
			rightButton.TextAlignment = eButtonTextAlignment.Left;
			expandButton.TextAlignment = eButtonTextAlignment.Center;

			leftButton.Text = "LEFT";
			expandButton.Text = "...";
			rightButton.Text = "RIGHT";

			// All three buttons share one handler, which tells them apart by comparing the sender.
			leftButton.Click += OnActionButtonClicked;
			rightButton.Click += OnActionButtonClicked;
			expandButton.Click += OnActionButtonClicked;

			Controls.AddRange(new Control[] { leftButton, expandButton, rightButton });
			PositionItems();
		}

		/// <summary>
		/// Separator addresses the middle expand button; None or any other value changes nothing.
		/// </summary>
		public void EnableButton(DoubleExpandButtonType button, bool enabled) {
			if (button == DoubleExpandButtonType.None) return;
			if (button == DoubleExpandButtonType.Left) leftButton.Enabled = enabled;
			else if (button == DoubleExpandButtonType.Right) rightButton.Enabled = enabled;
			else if (button == DoubleExpandButtonType.Separator) expandButton.Enabled = enabled;
		}

		/// <summary>
		/// Repositions after the base refresh so the layout matches the control's current size.
		/// </summary>
		public override void Refresh() {
			base.Refresh();
			PositionItems();
		}

		/// <summary>
		/// Keeps a 1-pixel margin: each button is Height - 2 tall, starts near y = 1, and sits 1
		/// pixel to the right of its left neighbour.
		/// </summary>
		private void PositionItems() {
			int width = Width / 2;
			// Example: Width 200 with a 20-pixel expand button gives each side 100 - 12 = 88
			// pixels, so the three buttons and their 1-pixel gaps fit in 199; without it each
			// side gets 98.
			if (expandButton.Visible) width -= expandButton.Width / 2 + 2;
			else width -= 2;

			leftButton.Size = new Size(width, Height - 2);
			rightButton.Size = new Size(width, Height - 2);
			expandButton.Height = Height - 2;

			leftButton.Location = new Point(1, 1);
			if (expandButton.Visible) {
				// Centres the expand button vertically; since its height was just set to Height -
				// 2, this lands at about y = 1.
				expandButton.Location = new Point(1 + leftButton.Location.X + leftButton.Width, Height / 2 - expandButton.Height / 2);
				rightButton.Location = new Point(1 + expandButton.Location.X + expandButton.Width, 1);
			} else {
				// With the expand button hidden, the right button follows the left one directly.
				rightButton.Location = new Point(1 + leftButton.Location.X + leftButton.Width, 1);
			}
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			// The base Control constructor runs before this constructor body creates the buttons,
			// so a size event raised that early finds the fields still null.
			if (leftButton == null) return;
			PositionItems();
		}
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			PositionItems();
		}

		protected override void OnCursorChanged(EventArgs e) {
			base.OnCursorChanged(e);
			if (leftButton == null) return;
			// Each child has its own cursor, so the control's cursor is copied to all three to
			// show it over the whole surface.
			leftButton.Cursor = rightButton.Cursor = expandButton.Cursor = Cursor;
		}

		/// <summary>
		/// Maps the clicked child to its enum value, with the expand button reported as Separator,
		/// and raises OnButtonClicked with this control as sender. Nothing is built when there are
		/// no subscribers.
		/// </summary>
		private void OnActionButtonClicked(object sender, EventArgs e) {
			if (OnButtonClicked == null) return;
			DoubleExpandButtonType click = DoubleExpandButtonType.None;
			if (sender == leftButton) click = DoubleExpandButtonType.Left;
			else if (sender == rightButton) click = DoubleExpandButtonType.Right;
			else if (sender == expandButton) click = DoubleExpandButtonType.Separator;
			OnButtonClicked(this, new DoubleExpandButtonClickedArgs(click));
		}

		#region " Properties "
		public string LeftButtonText {
			get { return leftButton.Text; }
			set {
				leftButton.Text = value;
				PositionItems();
			}
		}
		public object LeftButtonTag {
			get { return leftButton.Tag; }
			set { leftButton.Tag = value; }
		}
		public string RightButtonText {
			get { return rightButton.Text; }
			set {
				rightButton.Text = value;
				PositionItems();
			}
		}
		public object RightButtonTag {
			get { return rightButton.Tag; }
			set { rightButton.Tag = value; }
		}
		/// <summary>
		/// Unlike the side-button text setters, this one does not rerun PositionItems.
		/// </summary>
		public string ExpandButtonText {
			get { return expandButton.Text; }
			set { expandButton.Text = value; }
		}
		public object ExpandButtonTag {
			get { return expandButton.Tag; }
			set { expandButton.Tag = value; }
		}
		public bool ShowExpandButton {
			get { return expandButton.Visible; }
			set {
				expandButton.Visible = value;
				PositionItems();
			}
		}
		#endregion

		#region " Events "
		/// <summary>
		/// These forward subscriptions to the child buttons' Click events, so handlers receive the
		/// ButtonX as sender rather than this control.
		/// </summary>
		public event EventHandler OnLeftButtonClick {
			add { leftButton.Click += value; }
			remove { leftButton.Click -= value; }
		}
		public event EventHandler OnRightButtonClick {
			add { rightButton.Click += value; }
			remove { rightButton.Click -= value; }
		}
		public event EventHandler OnExpandButtonClick {
			add { expandButton.Click += value; }
			remove { expandButton.Click -= value; }
		}

		public event EventHandler<DoubleExpandButtonClickedArgs> OnButtonClicked;
		#endregion
	}
}
