using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class SpeechBubble : UserControl
    {
        private DevComponents.DotNetBar.LabelX lblMessage;
        private DevComponents.DotNetBar.SuperTooltip superTooltip;

        // Declare default values.
        private float radius = 4.0f;
        private Color borderColor = Color.LightBlue;
        private float borderSize = 1.0f;
        private float bubblePointSize = 5.0f;

        private System.ComponentModel.IContainer components = null;

        #region Constructors...

        public SpeechBubble()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            Radius = 4;
        }
        #endregion

        #region Overrides...

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Visible)
                return;
            var graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.AntiAlias;

            var rect = new RectangleF(borderSize, borderSize + bubblePointSize, Width - borderSize * 2f,
                Height - (borderSize * 2f + bubblePointSize));

            // Creating graphic path...
            var path = new GraphicsPath();
            path.StartFigure();
            float x = rect.X + radius * 2f;
            path.AddLine(rect.X + radius, rect.Y, x + bubblePointSize, rect.Y);
            path.AddLines(new[]
            {
                new PointF(x + bubblePointSize, rect.Y),
                new PointF(x + bubblePointSize * 3, rect.Y - bubblePointSize),
                new PointF(x + bubblePointSize * 3, rect.Y)
            });
            x += bubblePointSize * 3;
            path.AddLine(x, rect.Y, rect.Width - (radius * 2f + rect.X + radius * 2f), rect.Y);

            path.AddArc(rect.X + rect.Width - radius * 2f, rect.Y, radius * 2f, radius * 2f, 270, 90);
            path.AddLine(rect.X + rect.Width, rect.Y + radius, rect.X + rect.Width, rect.Y + rect.Height - radius * 2);
            path.AddArc(rect.X + rect.Width - radius * 2f, rect.Y + rect.Height - radius * 2f, radius * 2f, radius * 2f,
                0, 90);
            path.AddLine(rect.X + rect.Width - radius * 2, rect.Y + rect.Height, rect.X + radius, rect.Y + rect.Height);
            path.AddArc(rect.X, rect.Y + rect.Height - radius * 2f, radius * 2f, radius * 2f, 90, 90);
            path.AddLine(rect.X, rect.Y + rect.Height - radius * 2, rect.X, rect.Y + radius);
            path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);
            rect.X += radius;

            path.CloseFigure();

            // Draw path...
            graph.Clear(BackColor);

            using (var pen = new Pen(borderColor, borderSize))
                using (var brush = new SolidBrush(BackColor))
                {
                    graph.FillPath(brush, path);
                    graph.DrawPath(pen, path);
                }

            path.Dispose();
        }

        #endregion

        #region appearance properties

        private void SetupTooltip()
        {
            superTooltip.SetSuperTooltip(lblMessage, new DevComponents.DotNetBar.SuperTooltipInfo(string.Empty, string.Empty, lblMessage.Text, null, null, DevComponents.DotNetBar.eTooltipColor.Blue, false, true, new Size(0, 0)));
        }

        public override string Text
        {
            get { return lblMessage.Text; }
            set
            {
                lblMessage.Text = value;
                SetupTooltip();
            }
        }

        public float Radius
        {
            get { return radius; }
            set
            {
                radius = value;
                lblMessage.BackgroundStyle.Padding = (int)(radius * 0.5);
                Refresh();
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Refresh();
            }
        }

        public float BorderSize
        {
            get { return borderSize; }
            set
            {
                borderSize = value;
                Refresh();
            }
        }

        public float BubblePointSize
        {
            get { return bubblePointSize; }
            set
            {
                bubblePointSize = value;
                Refresh();
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new DevComponents.DotNetBar.LabelX();
            this.superTooltip = new DevComponents.DotNetBar.SuperTooltip();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblMessage.BackgroundStyle.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.EllipsisWord;
            this.lblMessage.BackgroundStyle.WordWrap = true;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Location = new System.Drawing.Point(4, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(221, 76);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Micro blog message...";
            this.lblMessage.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.lblMessage.WordWrap = true;
            // 
            // superTooltip
            // 
            this.superTooltip.DelayTooltipHideDuration = 150;
            this.superTooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // SpeechBubble
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblMessage);
            this.Name = "SpeechBubble";
            this.Padding = new Padding(4, 12, 4, 2);
            this.Size = new System.Drawing.Size(229, 90);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
