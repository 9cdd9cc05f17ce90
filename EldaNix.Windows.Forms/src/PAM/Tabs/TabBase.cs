/*
 * Base class for the PAM tab controls: a UserControl with an active flag, a tab position,
 * caller-supplied data of type T and an optional DotNetBar TabItem. Every tab starts inactive, not
 * selectable, at position -1 and without data. Setting Text also renames the linked TabItem and
 * makes its tab control lay itself out again, so the caption fits.
 */
using System.Windows.Forms;

using DevComponents.Schedule.Model;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Charts;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public abstract class TabBase<T> : UserControl, IPAMTab<T> where T:class
    {
        protected bool isActive;
        protected int tabPosition;
        protected T customData;

        public bool IsSelectable { get; set; }

        /// <summary>
        /// Stays null until code in this assembly sets it; while it is null, Text changes affect
        /// only this control.
        /// </summary>
        internal TabItem TabItem = null;

        public TabBase()
        {
            IsSelectable = false;
            isActive = false;
            tabPosition = -1;
            customData = default(T);
        }

        public virtual void BecomesActive()
        {
            // Focus is called only on the change from inactive to active; repeated calls return
            // here.
            if (isActive)
                return;

            isActive = true;
            Focus();
        }

        public virtual void Deactivated()
        {
            isActive = false;
        }

        public T CustomData
        {
            get{ return customData;}
            set{ customData = value; }
        }

        public virtual bool IsActive
        {
            get{ return isActive; }
            // Setting IsActive directly skips the Focus call that BecomesActive makes.
            set{ isActive = value; }
        }

        public virtual int TabPosition
        {
            get{ return tabPosition; }
            set{ tabPosition = value; }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

                if(TabItem != null)
                {
                    TabItem.Text = value;

                    if(TabItem.AttachedControl != null)
                    {
                        TabItem.AttachedControl.Refresh();
                        if (TabItem.AttachedControl.Parent != null)
                        {
                            // The attached control's parent is cast to DotNetBar's TabControl, so
                            // a parent of any other type throws InvalidCastException.
                            DevComponents.DotNetBar.TabControl tabControl = ((DevComponents.DotNetBar.TabControl)TabItem.AttachedControl.Parent);
                            tabControl.RecalcLayout();
                            tabControl.Refresh();
                        }
                    }
                }
            }
        }
    }
}
