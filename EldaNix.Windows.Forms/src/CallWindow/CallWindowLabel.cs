/*
 * Wraps a DotNetBar LabelX that fills this top-docked, transparent control and holds its text and
 * image. Text, font and image changes all reach FontConstraint, which sets the height to the
 * taller of the measured text or the image, plus five pixels.
 */
using DevComponents.DotNetBar;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.CallWindow
{
    public class CallWindowLabel : CallWindowItem
    {
        LabelX label;

        public CallWindowLabel()
        {
            label = new LabelX();
            label.Parent = this;
            label.Dock = DockStyle.Fill;
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.TextAlignment = System.Drawing.StringAlignment.Near;
            label.TextLineAlignment = System.Drawing.StringAlignment.Near;
            label.Visible = true;
            label.WordWrap = true;
            // With mnemonics off, an ampersand in the text is shown literally instead of marking
            // an access key.
            label.UseMnemonic = false;

            label.Image = null;
            label.ImagePosition = eImagePosition.Left;

            Dock = DockStyle.Top;
            BackColor = Color.Transparent;
            weight = 1;

            DoubleBuffered = true; 
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FontConstraint();
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Copies the font onto the inner label so the drawn text matches the size measured
            // below.
            label.Font = this.Font;
            FontConstraint();
        }

        void FontConstraint()
        {
            // Uses this control's Text, which reads from the label, so a text 15 px high with a 20
            // px image gives 25, and without the image gives 20.
            Size sz = TextRenderer.MeasureText(this.Text, this.Font);
            if (label != null && label.Image != null)
                this.Height = Math.Max(label.Image.Height, sz.Height) + 5;
            else
                this.Height = sz.Height + 5;
        }

        /// <summary>
        /// Casting a null reference throws, since the operator reads its field.
        /// </summary>
        public static explicit operator LabelX(CallWindowLabel l)
        {
            return l.label;
        }

        public override void ForceUpdate()
        {
            FontConstraint();
        }

        public override string Text
        {
            set
            {
                // The base Text is never set, so OnTextChanged is raised by hand to re-measure the
                // height.
                label.Text = value;
                OnTextChanged(EventArgs.Empty);
            }
            get
            {
                return label.Text;
            }
        }

        public virtual System.Drawing.Image Image
        {
            set 
            {
                label.Image = value;
                FontConstraint();
            }

            get
            {
                return label.Image;
            }
        }


        
    }
}
