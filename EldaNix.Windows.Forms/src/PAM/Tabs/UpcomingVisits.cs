/*
 * A tab that shows visits in a details-view ListViewEx with five columns: first name, last name,
 * company, expected arrival and expected departure. Header texts are set through properties.
 * Callers fill the rows through the implicit conversion to ListView; the tab itself only clears
 * them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class UpcomingVisits<T> : TabBase<T>
        where T : class
    {
        ListViewEx visitList = null;
        ColumnHeader colFirstName = null;
        ColumnHeader colLastName = null;
        ColumnHeader colCompany = null;
        ColumnHeader colExpectedArrival = null;
        ColumnHeader colExpectedDeparture = null;

        public UpcomingVisits()
        {
            this.AutoScroll = true;
            this.Dock = DockStyle.Fill;
            this.Padding = new Padding(0, 0, 0, 0);
            this.BackColor = Color.White;
            InitControls();
        }

        private void InitControls()
        {
            #region VISIT LIST
            // Sorting is None, so rows keep the order they were added. Headers are not clickable,
            // so the order cannot be changed by clicking a header.
            visitList = new ListViewEx();
            visitList.Dock = DockStyle.Fill;
            visitList.View = View.Details;            
            visitList.ShowGroups = true;
            visitList.ShowItemToolTips = true;
            visitList.Sorting = SortOrder.None;
            visitList.FullRowSelect = true;
            visitList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            visitList.LabelEdit = false;

            colFirstName = new ColumnHeader();
            colLastName = new ColumnHeader();
            colCompany = new ColumnHeader();
            colExpectedArrival = new ColumnHeader();
            colExpectedDeparture = new ColumnHeader();

            // Column order is fixed here, so each row's subitems must follow the same order.
            visitList.Columns.AddRange(new ColumnHeader[] {
                                        colFirstName, colLastName, colCompany, colExpectedArrival, colExpectedDeparture
                                        
            });

            this.Controls.Add(visitList);
            #endregion
        }

        /// <summary>
        /// Removes the rows only; columns and their texts stay.
        /// </summary>
        public void ClearItems()
        {
            visitList.Items.Clear();
        }

        #region OPERATORS

        /// <summary>
        /// Lets a caller pass the tab wherever a ListView is expected and fill the inner list
        /// directly. Controls are built first if the list does not exist yet.
        /// </summary>
        public static implicit operator ListView(UpcomingVisits<T> visitTab) 
        {
            if (visitTab.visitList == null)
                visitTab.InitControls();
            return visitTab.visitList;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Each of these properties reads or writes the header text of one column created in
        /// InitControls.
        /// </summary>
        public string FirstNameColumnText
        {
            get { return colFirstName.Text; }
            set { colFirstName.Text = value; }
        }

        public string LastNameColumnText
        {
            get { return colLastName.Text; }
            set { colLastName.Text = value; }
        }

        public string CompanyColumnText
        {
            get { return colCompany.Text; }
            set { colCompany.Text = value; }
        }

        public string ExpectedArrivalColumnText
        {
            get { return colExpectedArrival.Text; }
            set { colExpectedArrival.Text = value; }
        }

        public string ExpectedDepartureColumnText
        {
            get { return colExpectedDeparture.Text; }
            set { colExpectedDeparture.Text = value; }
        }

        #endregion

    }
}
