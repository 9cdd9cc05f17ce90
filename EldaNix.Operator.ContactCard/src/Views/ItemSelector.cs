using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    /// <summary>
    /// One row of the card in design mode: a choice for the left item (A) and one for the right
    /// item (B). Both start on the items the layout already places at this column and row.
    /// </summary>
    [DesignerCategory("Code")]
    public class ItemSelector : UserControl, IItemSelector
    {
        private readonly ComboBox _comboA;
        private readonly ComboBox _comboB;

        public ItemSelector()
        {
            _comboA = CreateCombo("comboA");
            _comboB = CreateCombo("comboB");
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            layout.Controls.Add(_comboA, 0, 0);
            layout.Controls.Add(_comboB, 1, 0);
            Controls.Add(layout);
            // The row is sized to the combo plus 8 pixels, enough for the layout's cell margins.
            Height = _comboA.Height + 8;
            Margin = new Padding(1);
            BackColor = ColorProfile.ActiveProfile.ContactCardItemBackColor;
        }

        public ComponentResourceManager Resources { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public List<IContactCardItem> Items
        {
            set
            {
                // A is matched against DetailsPosition.View 0 and B against 1.
                Fill(_comboA, value, 0);
                Fill(_comboB, value, 1);
            }
        }

        public WellKnownSearchType SearchType
        {
            get => GetSearchType(_comboA);
            set => SetSearchType(_comboA, value);
        }

        public WellKnownSearchType SearchTypeB
        {
            get => GetSearchType(_comboB);
            set => SetSearchType(_comboB, value);
        }

        private static ComboBox CreateCombo(string name)
        {
            return new ComboBox { Name = name, Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        }

        /// <summary>
        /// The first entry is empty and leaves the slot unused. An item placed at this column,
        /// row and view is selected.
        /// </summary>
        private void Fill(ComboBox combo, List<IContactCardItem> items, int view)
        {
            // Resources, RowIndex and ColumnIndex must be set before Items. Otherwise the names
            // and texts fall back, and the placement is matched against the wrong cell.
            combo.AccessibleName = Resources?.GetString("ItemSelector.Combo");
            combo.Items.Clear();
            // The blank entry carries None, so an unused slot reads as None.
            combo.Items.Add(new Entry(WellKnownSearchType.None, string.Empty));
            // With a null list only the blank entry remains and nothing is selected. SearchType
            // still returns None.
            if (items == null) return;
            foreach (var item in items)
            {
                combo.Items.Add(new Entry(item.SearchType, GetText(item)));
            }
            // The first item placed at this cell wins.
            var placed = items.FirstOrDefault(x => x.DetailsPosition != null && x.DetailsPosition.Column == ColumnIndex &&
                                                   x.DetailsPosition.Row == RowIndex && x.DetailsPosition.View == view);
            SetSearchType(combo, placed?.SearchType ?? WellKnownSearchType.None);
        }

        private string GetText(IContactCardItem item)
        {
            if (!string.IsNullOrEmpty(item.DisplayAs)) return item.DisplayAs;
            // GetString returns null for a missing key, and the enum name is shown instead.
            return Resources?.GetString("WellKnownSearchType." + item.SearchType) ?? item.SearchType.ToString();
        }

        private static WellKnownSearchType GetSearchType(ComboBox combo)
        {
            return (combo.SelectedItem as Entry)?.SearchType ?? WellKnownSearchType.None;
        }

        private static void SetSearchType(ComboBox combo, WellKnownSearchType searchType)
        {
            // With duplicate search types, the first entry is selected. None always matches the
            // blank entry.
            var entry = combo.Items.OfType<Entry>().FirstOrDefault(x => x.SearchType == searchType);
            // A type not in the list falls back to the blank entry.
            combo.SelectedItem = entry ?? (combo.Items.Count > 0 ? combo.Items[0] : null);
        }

        private class Entry
        {
            public Entry(WellKnownSearchType searchType, string text)
            {
                SearchType = searchType;
                Text = text;
            }

            public WellKnownSearchType SearchType { get; }
            public string Text { get; }
            /// <summary>
            /// The ComboBox has no DisplayMember, so it shows ToString.
            /// </summary>
            public override string ToString() => Text;
        }
    }
}
