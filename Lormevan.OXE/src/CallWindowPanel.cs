/*
 * Backs one panel of a call screen with six labels whose fonts are derived from the parent form's
 * font family and an adjustable base size. The constructor records the form, takes the form's font
 * size in points as the starting base size, creates every label with a single-space placeholder
 * and only then calls UpdateFonts, which dereferences the form and every label. Changing
 * BaseFontSize rebuilds all fonts. Highlight dims or restores all six labels together, and Reset
 * returns the texts, the footer image and the held message to their blank state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Windows.Forms.CallWindow;

internal class CallWindowPanel
{
    private Form parentForm;
    private decimal baseFontSize;

    /// <summary>
    /// Write-only: true gives alpha 255 and false gives alpha 150. The RGB part is always taken
    /// from the header label's current colour, so after any set all six labels share the header's
    /// colour, not their own.
    /// </summary>
    public bool Highlight
    {
        set
        {
            int alpha;
            if (value)
            {
                alpha = 255;
            }
            else
            {
                alpha = 150;
            }

            Color foreColor = Color.FromArgb(alpha, this.headerLabel.ForeColor);
            this.headerLabel.ForeColor = foreColor;
            this.titleLabel.ForeColor = foreColor;
            this.numberLabel.ForeColor = foreColor;
            this.redirectLabel.ForeColor = foreColor;
            this.lastRedirectLabel.ForeColor = foreColor;
            this.footerLabel.ForeColor = foreColor;
        }
    }

    /// <summary>
    /// Every set rebuilds all six label fonts at once through UpdateFonts.
    /// </summary>
    public decimal BaseFontSize
    {
        get 
        { 
            return baseFontSize;
        }
        set
        {
            baseFontSize = value;
            UpdateFonts();
        }
    }

    /// <summary>
    /// Texts go back to the same single-space placeholder the constructor uses, not to an empty
    /// string.
    /// </summary>
    public void Reset()
    {
        currentMessage = null;
        this.footerLabel.Image = null;
        this.headerLabel.Text = " ";
        this.titleLabel.Text = " ";
        this.numberLabel.Text = " ";
        this.redirectLabel.Text = " ";
        this.lastRedirectLabel.Text = " ";
        this.footerLabel.Text = " ";
    }

    /// <summary>
    /// Each label gets a new Font in the parent form's family at the base size plus a fixed offset.
    /// For example, base 9 gives the header 13 bold and the title 12 bold, while number, redirect
    /// and last-redirect get 11 regular and the footer gets 11 italic. An empty label text is first
    /// replaced with a single space.
    /// </summary>
    private void UpdateFonts()
    {
        if (string.IsNullOrEmpty(this.headerLabel.Text))
            this.headerLabel.Text = " ";

        this.headerLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 4, System.Drawing.FontStyle.Bold);

        if (string.IsNullOrEmpty(this.titleLabel.Text))
            this.titleLabel.Text = " ";
        this.titleLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 3, System.Drawing.FontStyle.Bold);

        if (string.IsNullOrEmpty(this.numberLabel.Text))
            this.numberLabel.Text = " ";
        this.numberLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 2, FontStyle.Regular);

        if (string.IsNullOrEmpty(this.redirectLabel.Text))
            this.redirectLabel.Text = " ";
        this.redirectLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 2, FontStyle.Regular);

        if (string.IsNullOrEmpty(this.lastRedirectLabel.Text))
            this.lastRedirectLabel.Text = " ";
        this.lastRedirectLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 2, FontStyle.Regular);

        if (string.IsNullOrEmpty(this.footerLabel.Text))
            this.footerLabel.Text = " ";

        this.footerLabel.Font = new System.Drawing.Font(parentForm.Font.FontFamily, decimal.ToSingle(baseFontSize) + 2, FontStyle.Italic);
    }

    /// <summary>
    /// Cleared to null by Reset.
    /// </summary>
    public Lormevan.OXE.Abca.Abca.AbcaCallHandlingMessage currentMessage = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel headerLabel = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel titleLabel = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel numberLabel = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel redirectLabel = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel lastRedirectLabel = null;
    public EldaNix.Windows.Forms.CallWindow.CallWindowLabel footerLabel = null;

    public string emptyText = string.Empty;

    public bool isDisplayed = false;
    public Image headerImage = null;
    public Image footerImage = null;

    /// <summary>
    /// The parent form must be stored and every label created before UpdateFonts runs, because it
    /// reads the form's font and sets each label's font.
    /// </summary>
    public CallWindowPanel(Form callScreen)
    {
        parentForm = callScreen;
        baseFontSize = Convert.ToDecimal(callScreen.Font.SizeInPoints);

        headerLabel = new CallWindowLabel();
        this.headerLabel.Text = " ";

        titleLabel = new CallWindowLabel();
        this.titleLabel.Text = " ";

        numberLabel = new CallWindowLabel();
        this.numberLabel.Text = " ";

        redirectLabel = new CallWindowLabel();
        this.redirectLabel.Text = " ";

        lastRedirectLabel = new CallWindowLabel();
        this.lastRedirectLabel.Text = " ";

        footerLabel = new CallWindowLabel();
        this.footerLabel.Text = " ";

        UpdateFonts();
    }
}
