using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing.Drawing2D;
using System.Timers;

namespace EldaNix.Windows.Forms.PAM.Specific
{
	public class PresenceItem : System.Windows.Forms.UserControl
	{
		#region Fält
		private LabelX lblDescription;
		private LabelX lblStartDate;
		private LabelX lblEndDate;
		private LabelX lblTitle;
		private LabelX lblStopDate;
		private bool isPresence = false;
		private Color presenceColor = Color.Firebrick;
		private Color backColor2 = Color.White;
		private int presenceBorderSize = 10;
		private float roundedRadius = 5.0F;
		private bool usePopupActions = true;
		private System.Timers.Timer popupTimer = null;
		private System.Timers.Timer waitBeforePopupTimer = null;
		private Panel actionPopupPanel = null;
		private ButtonX editButton = null, deleteButton = null;
		private PresenceColorFadeDirections fadeDirection = PresenceColorFadeDirections.None;
		private System.ComponentModel.IContainer components = null;
		#endregion


		#region Event handling
		public event EventHandler<ActionButtonClickedArgs> OnActionButtonClicked = null;
		public event EventHandler OnTitleClicked = null;
		#endregion


		#region Hjälptyper
		/// <summary>
		/// Pekar ut vilken av action-knapparna som användaren klickade på
		/// </summary>
		public enum ActionButtons : int
		{
			/// <summary>
			/// Only an internal default; it is never passed to OnActionButtonClicked.
			/// </summary>
			None = -1,
			Edit = 1,
			Delete = 2
		}
		#endregion


		public PresenceItem()
		{
			// Double buffering with AllPaintingInWmPaint keeps the full clear-and-fill in OnPaint
			// from flickering, and ResizeRedraw repaints the gradient on every resize.
			SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.UserMouse |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			InitializeComponent();
			// The title is kept to one line so its height stays fixed in the layout. The
			// description may wrap into the extra lines CalculatePositions reserves for it.
			lblTitle.WordWrap = false;
			lblDescription.WordWrap = true;

			// The stop label starts empty and hidden, so it takes no space in the layout until
			// StopDateVisible is set.
			this.lblStopDate.Text = string.Empty;
			this.lblStopDate.Visible = false;
			// The popup is set up after InitializeComponent, since it hooks the labels' mouse
			// events.
			SetupActionPopup();
			CalculatePositions();
		}


		public object Tag2 = null;

		private void SetupActionPopup()
		{
			// Om vi redan har fått vår lilla panel där våra knappar befinner sig, kan vi skita i metoden
			if (this.actionPopupPanel != null) return;

			// Skapa en liten panel där vi lägger till de få verktygsknapparna vi behöver
			this.actionPopupPanel = new Panel();
			this.actionPopupPanel.Location = new Point(4, 4);
			// Placeholder size only; the location and size are recalculated each time the popup is
			// shown.
			this.actionPopupPanel.Size = new Size(this.Width - 4, this.Height - 4);
			this.actionPopupPanel.Dock = DockStyle.None;
			this.actionPopupPanel.BackColor = Color.Transparent;
			this.actionPopupPanel.Visible = false;
			this.actionPopupPanel.MouseEnter += new EventHandler(OnPopupPanelMouseEnter);
			this.actionPopupPanel.MouseLeave += new EventHandler(OnPopupPanelMouseLeave);
			

			// Lägg till panelen till kontrollens underkontroller
			this.Controls.Add(this.actionPopupPanel);

			// Skapa edit-knappen
			this.editButton = new ButtonX();
			this.editButton.Style = eDotNetBarStyle.Office2007;
			this.editButton.ColorTable = eButtonColor.BlueWithBackground;
			this.editButton.Cursor = System.Windows.Forms.Cursors.Hand;
			// The buttons share the panel's enter and leave handlers, so moving between panel and
			// buttons keeps the hide timer stopped, and leaving any of them restarts it.
			this.editButton.MouseEnter += new EventHandler(OnPopupPanelMouseEnter);
			this.editButton.MouseLeave += new EventHandler(OnPopupPanelMouseLeave);
			this.editButton.Click += new EventHandler(OnPopupPanelButtonClicked);
			this.actionPopupPanel.Controls.Add(this.editButton);

			// Skapa delete-knappen
			this.deleteButton = new ButtonX();
			this.deleteButton.Style = eDotNetBarStyle.Office2007;
			this.deleteButton.ColorTable = eButtonColor.BlueWithBackground;
			this.deleteButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.deleteButton.MouseEnter += new EventHandler(OnPopupPanelMouseEnter);
			this.deleteButton.MouseLeave += new EventHandler(OnPopupPanelMouseLeave);
			this.deleteButton.Click += new EventHandler(OnPopupPanelButtonClicked);
			this.actionPopupPanel.Controls.Add(this.deleteButton);
			
			// Registrera lyssnarhändelser för underordnade komponenter
			Control[] all = new Control[] { this.lblDescription, this.lblEndDate, this.lblStartDate, this.lblStopDate };
			// Entering a child label raises MouseLeave on this control, so the labels forward
			// their own enter and leave events to this control's handlers to keep the popup timers
			// consistent. The title is not in this list and keeps only its click handler.
			foreach (Control c in all)
			{
				c.MouseEnter += new EventHandler(OnInternalChildControlMouseEnters);
				c.MouseLeave += new EventHandler(OnInternalChildControlMouseLeaves);
			}
		}


		/// <summary>
		/// Beräknar positionerna för de interna kontrollerna och kontrollens höjd
		/// </summary>
		protected virtual void CalculatePositions()
		{
			// The title is inset by the border on the left only when a fade is drawn. It is inset
			// from the top unless the fade runs TopToBottom, where the inner box starts at y 0.
			SuspendLayout();

			// Uppdatera egenskaper dock
			lblTitle.Location = new Point((fadeDirection != PresenceColorFadeDirections.None ? presenceBorderSize : 0),
				(fadeDirection != PresenceColorFadeDirections.TopToBottom ? presenceBorderSize : 0));
			int x = lblTitle.Location.X;
			int y = lblTitle.Location.Y + lblTitle.Height + 4;
			int height = lblTitle.Height + 4 + (fadeDirection != PresenceColorFadeDirections.None ? presenceBorderSize : 0);
			Control[] all = new Control[] { lblDescription, lblStartDate, lblEndDate, this.lblStopDate };

			// Ordna labelsen för beskrivningen. Den bör vara lite högre än vanliga, platslabels,
			// eftersom datumen också trycks ner på ett ställe. Då vill vi åtminstone synliggöra
			// viss information i beskrivningsfältet. Men bara om vi har plats med det.
			if (!this.lblStartDate.Visible && !this.lblEndDate.Visible)
				lblDescription.Height = (int)(TextRenderer.MeasureText("W", lblDescription.Font).Height * 2.25F);
			else
			{
				// With a date shown, the description gets 1.25 lines, or 2.25 lines when its
				// one-line width exceeds the width inside both borders. With no date shown it
				// always gets 2.25 lines of "W". The casts truncate: a 13 px line gives 16 or 29
				// px.
				Size length = TextRenderer.MeasureText(lblDescription.Text, lblDescription.Font);
				int tmp = (int)(length.Height * 1.25F);
				if (length.Width > (this.Width - presenceBorderSize * 2)) tmp = (int)(length.Height * 2.25F);
				lblDescription.Height = tmp;
			}


			for (int i = 0; i < all.Length; ++i)
			{
				Control c = all[i];
				// Hidden labels are skipped and take no vertical space.
				if (!c.Visible) continue;
				c.Location = new Point(x, y);
				c.Width = this.Width - presenceBorderSize * 2;
				y += c.Height + 4;
				height += c.Height + 4;
			}

			// Example with a fade set, border 10, title 26, description 29, start and end 20: 26 +
			// 4 + 10 = 40, plus 33, 24 and 24 gives 121, plus 4 gives 125. Changing Height raises
			// OnSizeChanged, which runs this method again for an undocked control. The second pass
			// gives the same height, so it settles.
			this.Height = height + 4;
			ResumeLayout(false);
		}


		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (Dock != DockStyle.None) return;
			// Guards against a size change arriving before InitializeComponent has created the
			// labels. Only undocked instances re-run the layout here.
			if (lblTitle == null) return;
			CalculatePositions();
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// Sluta rita om kontrollen är dold
			if (!Visible) return;

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(BackColor);

			// Rita presence
			if (this.fadeDirection != PresenceColorFadeDirections.None)
			{
				// Rita först själva rundefyrkanten
				using (LinearGradientBrush lg = new LinearGradientBrush(this.DisplayRectangle,
					BackColor, presenceColor, this.fadeDirection == PresenceColorFadeDirections.TopToBottom ? 90.0F : -90.0F))
				{
					// The whole client area is filled with a gradient from BackColor to the
					// presence colour, where 90 degrees runs top to bottom and -90 bottom to top.
					// The inner box drawn over it leaves only the border strips visible. The outer
					// radius is one larger than the inner one. With FadeDirection None, only the
					// Clear above paints anything.
					DrawRoundRect(ref g, this.ClientRectangle, roundedRadius > 0 ? roundedRadius + 1 : 0, null, lg);
				}

				// Rita själva innehållet för kontrollen
				RectangleF content = new RectangleF(presenceBorderSize,
					this.fadeDirection == PresenceColorFadeDirections.TopToBottom ? 0 : presenceBorderSize,
					(this.DisplayRectangle.Width - presenceBorderSize * 2),
					(this.Height - (this.fadeDirection == PresenceColorFadeDirections.TopToBottom ? presenceBorderSize : -4.0F)));

				// Om bakgrundsfärg och andrafärg är lika rita inte ut någon gradient
				if (BackColor.ToArgb() == backColor2.ToArgb())
				{
					// Example: width 151 and border 10 give an inner box at x 10, 131 wide. For
					// TopToBottom it starts at y 0 and stops 10 px short of the bottom; otherwise
					// it starts at y 10 and reaches 4 px past the bottom edge.
					using (SolidBrush sb = new SolidBrush(this.BackColor))
					{
						DrawRoundRect(ref g, content,
							roundedRadius > 0 ? roundedRadius : 0, null, sb);
					}
				}
				else
				{
					// Only reached when the ARGB values differ. ToArgb is compared because Color
					// equality also checks names, so Color.White and the same colour built from
					// numbers would otherwise count as different and draw a needless gradient.
					using (LinearGradientBrush lg = new LinearGradientBrush(content,
						BackColor, backColor2, this.fadeDirection == PresenceColorFadeDirections.TopToBottom ? 90.0F : -90.0F))
					{
						DrawRoundRect(ref g, content,
							roundedRadius > 0 ? roundedRadius : 0, null, lg);
					}
				}
			}
		}


		/// <summary>
		/// Every Refresh also re-runs the layout, so setters that call it both repaint and
		/// re-measure.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			CalculatePositions();
		}


		#region Popup hantering
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!usePopupActions) return;
			if (waitBeforePopupTimer == null)
			{
				waitBeforePopupTimer = new System.Timers.Timer(250.0);
				waitBeforePopupTimer.Elapsed += new ElapsedEventHandler(OnWaitBeforePopupTimerElapsed);
			}
			waitBeforePopupTimer.Start();
		}


		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!usePopupActions) return;

            // Leaving before 250 ms have passed cancels the pending popup, so a quick pass over
            // the card never opens it.
            if (this.waitBeforePopupTimer != null)
                waitBeforePopupTimer.Stop();

			if (this.popupTimer == null)
			{
				// The 175 ms grace before hiding lets the pointer move from the card onto the
				// panel or a button, whose MouseEnter stops this timer before it fires.
				this.popupTimer = new System.Timers.Timer(175.0);
				this.popupTimer.Elapsed += new ElapsedEventHandler(OnPopupTimerElapsed);
			}
			this.popupTimer.Start();
		}


		private void OnWaitBeforePopupTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// The timer auto-resets by default. It is stopped first so the popup opens once per
			// hover instead of every 250 ms.
			waitBeforePopupTimer.Stop();

			// System.Timers.Timer raises Elapsed on a thread-pool thread, so showing the popup is
			// marshalled to the UI thread with Invoke; the controls must not be touched directly
			// from here.
			this.Invoke(new Action(InvokeDisplayActionPopup));
		}


		private void InvokeDisplayActionPopup()
		{
			// Every child is sent to the back and the panel is brought to the front last, so the
			// buttons cover the labels while shown.
			foreach (Control c in this.Controls) c.SendToBack();

			// Anpassa och gör synlig
			this.actionPopupPanel.Visible = true;
			this.actionPopupPanel.Location = new Point(4,
				(fadeDirection == PresenceColorFadeDirections.TopToBottom ? 0 : 4));
			this.actionPopupPanel.Size = new Size(this.ClientRectangle.Width - 8,
				this.ClientRectangle.Height - 8);
			// Each button takes half the panel height less margins. Example: a client height of
			// 100 gives a panel 92 high and two buttons (92 - 8) / 2 = 42 high, at y 4 and y 50.
			this.editButton.Size = new Size(actionPopupPanel.Width - 8, (actionPopupPanel.Height - 8) / 2);
			this.editButton.Location = new Point(4, 4);
			this.deleteButton.Size = this.editButton.Size;
			this.deleteButton.Location = new Point(this.editButton.Location.X,
				this.editButton.Location.Y + this.editButton.Height + 4);
			this.actionPopupPanel.BringToFront();

            // A hide that was scheduled while the pointer crossed the labels is cancelled once the
            // popup is shown.
            if (popupTimer != null) popupTimer.Stop();
		}
		
		
		private void OnPopupTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Stoppa timern
			this.popupTimer.Stop();

			// Invoka dit puppen
			this.Invoke(new Action<bool>(InvokePopupDisplay), new object[] { false });
		}


		private void InvokePopupDisplay(bool visible)
		{
			this.actionPopupPanel.Visible = visible;
			// Hiding the popup also releases any mouse capture held by this control.
			if (!visible) this.Capture = false;
		}


		/// <summary>
		/// Anropas när muspekaren kommer in i popup-knappen
		/// </summary>
		private void OnPopupPanelMouseEnter(object sender, EventArgs e)
		{
			if (this.popupTimer != null)
				this.popupTimer.Stop();
		}


		/// <summary>
		/// Anropas när muspekaren lämnar popup-knappen
		/// </summary>
		private void OnPopupPanelMouseLeave(object sender, EventArgs e)
		{
			if (this.popupTimer != null)
				this.popupTimer.Start();
		}


		/// <summary>
		/// Anropas när användaren klickar på någon av popup-knapparna
		/// </summary>
		private void OnPopupPanelButtonClicked(object sender, EventArgs e)
		{
			// No arguments are built when nobody listens. A sender other than the two buttons
			// reports nothing.
			if (OnActionButtonClicked == null) return;
			ActionButtons clicked = ActionButtons.None;

			if (sender == this.editButton) clicked = ActionButtons.Edit;
			else if (sender == this.deleteButton) clicked = ActionButtons.Delete;

			if (clicked == ActionButtons.None) return;
			OnActionButtonClicked(this, new ActionButtonClickedArgs(clicked));
		}


		private void OnTitleLabelClicked(object sender, EventArgs e)
		{
			if (OnTitleClicked == null) return;
			OnTitleClicked(this, e);
		}


		/// <summary>
		/// Anropas när muspekaren har lämnat någon av de interna underordnade kontrollerna i panelen.
		/// Används för att hantera popupen.
		/// </summary>
		private void OnInternalChildControlMouseLeaves(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}


		/// <summary>
		/// Anropas när muspekaren har kommit in i någon av de interna underordnade kontrollerna i panelen.
		/// Används för att hantera popupen.
		/// </summary>
		private void OnInternalChildControlMouseEnters(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		} 
		#endregion


		#region Rita rundat hörn
		/// <summary>
		/// Ritar en box med rundade hörn
		/// </summary>
		/// <param name="g">Grafikobjektet som ska användas</param>
		/// <param name="rc">De x och y-koordinater samt bredd och höjd i FLYTTAL som pennan/pennorna ska använda</param>
		/// <param name="radius">Hur rundat ska hörnet vara? Större värde -> rundare, mindre värde -> kantigare.</param>
		/// <param name="p">Pennan som ska rita ut kanten med</param>
		/// <param name="brush">Eventuell påfyllningspensel</param>
		private void DrawRoundRect(ref Graphics g, RectangleF rc, float radius, Pen p, Brush brush)
		{
			// Vi behöver en Path först
			GraphicsPath gp = new GraphicsPath();

			// Rita linjerna
			gp.AddLine(rc.X + radius, rc.Y, rc.X + rc.Width - (radius * 2), rc.Y);
			// Each corner arc has a diameter of twice the radius. Callers pass 0 for any radius
			// that is not positive.
			gp.AddArc(rc.X + rc.Width - (radius * 2), rc.Y, radius * 2, radius * 2, 270, 90);
			gp.AddLine(rc.X + rc.Width, rc.Y + radius, rc.X + rc.Width, rc.Y + rc.Height - (radius * 2));
			gp.AddArc(rc.X + rc.Width - (radius * 2), rc.Y + rc.Height - (radius * 2), radius * 2, radius * 2, 0, 90);
			gp.AddLine(rc.X + rc.Width - (radius * 2), rc.Y + rc.Height, rc.X + radius, rc.Y + rc.Height);
			gp.AddArc(rc.X, rc.Y + rc.Height - (radius * 2), radius * 2, radius * 2, 90, 90);
			gp.AddLine(rc.X, rc.Y + rc.Height - (radius * 2), rc.X, rc.Y + radius);
			gp.AddArc(rc.X, rc.Y, radius * 2, radius * 2, 180, 90);
			gp.CloseFigure();

			// Rita sedan ut
			Region r = new Region(gp);
			// Every caller in this class passes no pen, so only the fill is drawn.
			if (brush != null) g.FillPath(brush, gp);
			if (p != null && !p.Color.IsEmpty) g.DrawPath(p, gp);

			// Håll efter minnet
			gp.Dispose();
			r.Dispose();
		}
		#endregion


		#region Egenskaper
		/// <summary>
		/// Hämtar/sätter kontrollens titel
		/// </summary>
		public string Title
		{
			get { return this.lblTitle.Text; }
			set { this.lblTitle.Text = value; }
		}

		/// <summary>
		/// Hämta/sätter kontrollens titels typsnitt
		/// </summary>
		public Font TitleFont
		{
			get { return this.lblTitle.Font; }
			set { this.lblTitle.Font = value; }
		}

		/// <summary>
		/// Hämtar/ställer in kontrollens huvudbildobjekt (titelns)
		/// </summary>
		public Image TitleImage
		{
			get { return this.lblTitle.Image; }
			set { this.lblTitle.Image = value; }
		}

		/// <summary>
		/// Hämta/sätter kontrollens titels muspekare
		/// </summary>
		public Cursor TitleCursor
		{
			get { return this.lblTitle.Cursor; }
			set { this.lblTitle.Cursor = value; }
		}

		/// <summary>
		/// Hämtar/sätter kontrollens beskrivning
		/// </summary>
		public string Description
		{
			get { return this.lblDescription.Text; }
			// Refresh re-measures the description height for the new text.
			set { this.lblDescription.Text = value; Refresh(); }
		}

		/// <summary>
		/// Hämta/ställer in kontrollens beskrivningsbildobjekt
		/// </summary>
		public Image DescriptionImage
		{
			get { return this.lblDescription.Image; }
			set { this.lblDescription.Image = value; }
		}

		/// <summary>
		/// Kontrollerar om beskrivningen ska vara synlig eller ej
		/// </summary>
		public bool DescriptionVisible
		{
			get { return this.lblDescription.Visible; }
			set { this.lblDescription.Visible = value; }
		}

		/// <summary>
		/// Hämtar eller sätter kontrollens starttid i presence-fälten
		/// </summary>
		public string StartDate
		{
			get { return this.lblStartDate.Text; }
			set { this.lblStartDate.Text = value; }
		}

		/// <summary>
		/// Hämtar eller sätter kontrollens inställning som bestämmer
		/// om starttiden i presence-lagren ska visas i panelen eller ej.
		/// </summary>
		public bool StartDateVisible
		{
			get { return this.lblStartDate.Visible; }
			// Showing or hiding a date changes the description height rule and the stacking, hence
			// Refresh.
			set { this.lblStartDate.Visible = value; Refresh(); }
		}

		/// <summary>
		/// Hämta/ställer in kontrollens starttidsbildobjekt
		/// </summary>
		public Image StartDateImage
		{
			get { return this.lblStartDate.Image; }
			set { this.lblStartDate.Image = value; }
		}

		/// <summary>
		/// Hämtar eller sätter kontrollens sluttid i presence-fälten
		/// </summary>
		public string EndDate
		{
			get { return this.lblEndDate.Text; }
			set { this.lblEndDate.Text = value; }
		}

		/// <summary>
		/// Hämta/ställer in kontrollens sluttidsbildobjekt
		/// </summary>
		public Image EndDateImage
		{
			get { return this.lblEndDate.Image; }
			set { this.lblEndDate.Image = value; }
		}

		/// <summary>
		/// Hämtar eller sätter kontrollens inställning som bestämmer
		/// om sluttiden i presence-lagren ska visas i panelen eller ej.
		/// </summary>
		public bool EndDateVisible
		{
			get { return this.lblEndDate.Visible; }
			set { this.lblEndDate.Visible = value; Refresh(); }
		}

		/// <summary>
		/// Hämtar eller sätter kontrollens textbaserade stopptid
		/// </summary>
		public string StopDateText
		{
			get { return this.lblStopDate.Text; }
			set { this.lblStopDate.Text = value; }
		}


		/// <summary>
		/// Hämta/ställer in kontrollens textbaserade stopptidsbildobjekt
		/// </summary>
		public Image StopDateImage
		{
			get { return this.lblStopDate.Image; }
			set { this.lblStopDate.Image = value; }
		}


		public bool StopDateVisible
		{
			get { return this.lblStopDate.Visible; }
			set { this.lblStopDate.Visible = value; Refresh(); }
		}
		

		/// <summary>
		/// Hämtar/sätter huruvida kontrollen ska markeras som i presence eller ej.
		/// </summary>
		public bool IsPresence
		{
			get { return this.isPresence; }
			set { this.isPresence = value; }
		}

		/// <summary>
		/// Hämtar/sätter kontrollens presencefärg (används bara om FadeDirection != None)
		/// </summary>
		public Color PresenceColor
		{
			get { return presenceColor; }
			set { presenceColor = value; Refresh(); }
		}

		/// <summary>
		/// Hämtar/sätter kontrollens presence-kantbreddsstorlek
		/// </summary>
		public int PresenceBorderSize
		{
			get { return presenceBorderSize; }
			set { presenceBorderSize = value; Refresh(); }
		}

		/// <summary>
		/// Hämtar/sätter presence-fältets kurvatur
		/// </summary>
		public float RoundedRadius
		{
			get { return roundedRadius; }
			set { roundedRadius = value; Refresh(); }
		}

		/// <summary>
		/// Hämtar eller sätter vilken sida färgen från presence-en ska komma från
		/// </summary>
		public PresenceColorFadeDirections FadeDirection
		{
			get { return fadeDirection; }
			set { fadeDirection = value; this.CalculatePositions(); Refresh(); }
		}

		/// <summary>
		/// Hämta/sätter text för edit-knappen
		/// </summary>
		public string EditActionText
		{
			get { return this.editButton.Text; }
			set { this.editButton.Text = value; }
		}

		/// <summary>
		/// Hämtar/ställer in edit-knappens bildobjekt
		/// </summary>
		public Image EditActionImage
		{
			get { return this.editButton.Image; }
			set { this.editButton.Image = value; }
		}

		/// <summary>
		/// Hämta/sätter text för delete-knappen
		/// </summary>
		public string DeleteActionText
		{
			get { return this.deleteButton.Text; }
			set { this.deleteButton.Text = value; }
		}

		/// <summary>
		/// Hämtar/ställer in delete-knappens bildobjekt
		/// </summary>
		public Image DeleteActionImage
		{
			get { return this.deleteButton.Image; }
			set { this.deleteButton.Image = value; }
		}

		/// <summary>
		/// Kontrollerar huruvda kontrollen ska visa popup-verktyg när användaren för in musen på panelen
		/// </summary>
		public bool UsePopupActions
		{
			get { return this.usePopupActions; }
			set
			{
				this.usePopupActions = value;

				// Koppla ur popupen om det behövs
				if (!this.usePopupActions)
				{
					// Stoppa timern direkt och nolla popupen
					if (this.popupTimer != null)
					{
						// Disabling popups disposes the hide timer and hides the panel at once.
						// The timer is recreated on the next mouse leave after popups are turned
						// back on.
						this.popupTimer.Stop();
						this.popupTimer.Dispose();
						this.popupTimer = null;
					}
					if (actionPopupPanel != null) actionPopupPanel.Visible = false;
				}
			}
		}

		/// <summary>
		/// Ställer in andra bakgrundsfärgen i gradienten, då FadeDirection != None.
		/// Annars ritas detta inte.
		/// </summary>
		public Color BackColor2
		{
			get { return this.backColor2; }
			set { this.backColor2 = value; Refresh(); }
		}
		#endregion


		#region Interna variabler
		#region Stänga resurser
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDescription = new DevComponents.DotNetBar.LabelX();
			this.lblTitle = new DevComponents.DotNetBar.LabelX();
			this.lblEndDate = new DevComponents.DotNetBar.LabelX();
			this.lblStartDate = new DevComponents.DotNetBar.LabelX();
			this.lblStopDate = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblDescription.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.lblDescription.BackgroundStyle.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.EllipsisWord;
			this.lblDescription.BackgroundStyle.WordWrap = true;
			this.lblDescription.Location = new System.Drawing.Point(3, 37);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.PaddingLeft = 5;
			this.lblDescription.Size = new System.Drawing.Size(145, 20);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "Är på klyftan";
			this.lblDescription.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.lblDescription.WordWrap = true;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(3, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.PaddingLeft = 4;
			this.lblTitle.Size = new System.Drawing.Size(145, 26);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "Lunch";
			this.lblTitle.Click += new EventHandler(OnTitleLabelClicked);
			// 
			// lblEndDate
			// 
			this.lblEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEndDate.BackColor = System.Drawing.Color.Transparent;
			this.lblEndDate.Location = new System.Drawing.Point(3, 88);
			this.lblEndDate.Name = "lblEndDate";
			this.lblEndDate.PaddingLeft = 5;
			this.lblEndDate.Size = new System.Drawing.Size(145, 20);
			this.lblEndDate.TabIndex = 1;
			this.lblEndDate.Text = "2009-01-15 11:30";
			// 
			// lblStartDate
			// 
			this.lblStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStartDate.BackColor = System.Drawing.Color.Transparent;
			this.lblStartDate.Location = new System.Drawing.Point(3, 66);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.PaddingLeft = 5;
			this.lblStartDate.Size = new System.Drawing.Size(145, 20);
			this.lblStartDate.TabIndex = 1;
			this.lblStartDate.Text = "2009-01-15 11:30";
			// 
			// lblStopDate
			// 
			this.lblStopDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStopDate.BackColor = System.Drawing.Color.Transparent;
			this.lblStopDate.Location = new System.Drawing.Point(3, 104);
			this.lblStopDate.Name = "lblStopDate";
			this.lblStopDate.PaddingLeft = 5;
			this.lblStopDate.Size = new System.Drawing.Size(145, 20);
			this.lblStopDate.TabIndex = 1;
			this.lblStopDate.Text = "2009-01-15 11:30";
			// 
			// PresenceItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStopDate);
			this.Controls.Add(this.lblEndDate);
			this.Controls.Add(this.lblStartDate);
			this.Controls.Add(this.lblDescription);
			this.Name = "PresenceItem";
			this.Size = new System.Drawing.Size(151, 150);
			this.ResumeLayout(false);
		}
		#endregion 
		#endregion



		#region Hjälptyper
		/// <summary>
		/// Hjälpklass som vi använder när vi skickar in knapparna som klickades!
		/// </summary>
		public class ActionButtonClickedArgs : EventArgs
		{
			public ActionButtons Button;


			public ActionButtonClickedArgs(ActionButtons button)
			{
				Button = button;
			}
		}
		#endregion
	}
}
