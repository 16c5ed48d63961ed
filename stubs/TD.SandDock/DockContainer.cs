// Stand-in for TD.SandDock (commercial docking-window library): the container docked at an edge (or
// the centre) of the main form and the layout systems that arrange its windows: a split of groups
// (WinForms SplitContainers), a tab group of tool windows and a tab group of documents (TabControls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandDock
{
    public abstract class LayoutSystemBase
    {
        protected LayoutSystemBase(SizeF theWorkingSize) { WorkingSize = theWorkingSize; }

        internal SizeF WorkingSize { get; }
        internal DockContainer Container { get; set; }
        internal Control View { get; set; }

        /// <summary>Builds the WinForms control that shows this layout system.</summary>
        internal abstract Control Build(DockContainer theContainer);

        /// <summary>Collapses what holds no open window; true when something is still shown.</summary>
        internal abstract bool UpdateVisibility();

        internal abstract IEnumerable<ControlLayoutSystem> Groups { get; }
    }

    public class SplitLayoutSystem : LayoutSystemBase
    {
        private readonly Orientation mySplitMode;
        private readonly LayoutSystemBase[] myChildren;
        private readonly List<SplitContainer> mySplits = new List<SplitContainer>();

        public SplitLayoutSystem(SizeF theWorkingSize, Orientation theSplitMode, LayoutSystemBase[] theChildren)
            : base(theWorkingSize)
        {
            mySplitMode = theSplitMode;
            myChildren = theChildren;
        }

        internal override IEnumerable<ControlLayoutSystem> Groups => myChildren.SelectMany(c => c.Groups);

        internal override Control Build(DockContainer theContainer)
        {
            Container = theContainer;
            mySplits.Clear();
            // The children nest right to left: a | (b | (c ...)).
            Control aView = myChildren[myChildren.Length - 1].Build(theContainer);
            for (int i = myChildren.Length - 2; i >= 0; i--)
            {
                SplitContainer aSplit = new SplitContainer { Orientation = mySplitMode, Dock = DockStyle.Fill };
                aSplit.Panel1.Controls.Add(myChildren[i].Build(theContainer));
                aSplit.Panel2.Controls.Add(aView);
                mySplits.Insert(0, aSplit);
                aView = aSplit;
            }
            aView.Dock = DockStyle.Fill;
            View = aView;
            return aView;
        }

        internal override bool UpdateVisibility()
        {
            bool[] aShown = myChildren.Select(c => c.UpdateVisibility()).ToArray();
            bool aRestShown = aShown[aShown.Length - 1];
            for (int i = mySplits.Count - 1; i >= 0; i--)
            {
                mySplits[i].Panel1Collapsed = !aShown[i] && aRestShown;
                mySplits[i].Panel2Collapsed = !aRestShown && aShown[i];
                aRestShown = aRestShown || aShown[i];
            }
            return aRestShown;
        }
    }

    public class ControlLayoutSystem : LayoutSystemBase
    {
        private readonly DockControl[] myControls;
        private readonly DockControl mySelected;
        private TabControl myTabs;
        private bool myIsSelecting;

        public ControlLayoutSystem(SizeF theWorkingSize, DockControl[] theControls, DockControl theSelectedControl)
            : base(theWorkingSize)
        {
            myControls = theControls;
            mySelected = theSelectedControl;
        }

        internal override IEnumerable<ControlLayoutSystem> Groups { get { yield return this; } }

        internal IEnumerable<DockControl> Controls => myControls;

        internal DockControl SelectedControl => myTabs?.SelectedTab?.Controls.OfType<DockControl>().FirstOrDefault();

        internal override Control Build(DockContainer theContainer)
        {
            Container = theContainer;
            myTabs = new TabControl { Dock = DockStyle.Fill, ImageList = new ImageList() };
            myTabs.Alignment = this is DocumentLayoutSystem ? TabAlignment.Top : TabAlignment.Bottom;
            myTabs.Selected += (s, e) =>
            {
                DockControl aControl = SelectedControl;
                if (!myIsSelecting && aControl != null)
                    Container.Manager?.OnDockControlActivated(aControl);
            };
            foreach (DockControl aControl in myControls)
            {
                if (aControl.Parent != null)
                    aControl.Parent.Controls.Remove(aControl);
                TabPage aPage = new TabPage(aControl.Text);
                if (aControl.TabImage != null)
                {
                    myTabs.ImageList.Images.Add(aControl.TabImage);
                    aPage.ImageIndex = myTabs.ImageList.Images.Count - 1;
                }
                aControl.Dock = DockStyle.Fill;
                aControl.TextChanged += (s, e) => aPage.Text = aControl.Text;
                aPage.Controls.Add(aControl);
                aControl.LayoutSystem = this;
                aControl.Page = aPage;
                aControl.Open(WindowOpenMethod.OnScreen);
            }
            if (mySelected != null && mySelected.Page != null)
                Show(mySelected);
            View = myTabs;
            return myTabs;
        }

        /// <summary>Puts the window's tab back (in its place in the group) and selects it.</summary>
        internal void Show(DockControl theControl)
        {
            if (myTabs == null)
                return;
            // Tabs put in, taken out or selected here are no user activation.
            myIsSelecting = true;
            try
            {
                if (!myTabs.TabPages.Contains(theControl.Page))
                {
                    int anIndex = 0;
                    foreach (DockControl aControl in myControls.TakeWhile(c => c != theControl))
                        if (myTabs.TabPages.Contains(aControl.Page))
                            anIndex++;
                    if (theControl.Parent != theControl.Page)
                    {
                        theControl.Dock = DockStyle.Fill;
                        theControl.Page.Controls.Add(theControl);
                    }
                    TabPage aShown = myTabs.SelectedTab;
                    myTabs.TabPages.Insert(anIndex, theControl.Page);
                    // Mono keeps the selected index when a tab is put in at or before it: the new tab then counts
                    // as selected while the page shown stays the old one; selecting that one again puts them in step
                    if (aShown != null && myTabs.SelectedTab != aShown)
                        myTabs.SelectedTab = aShown;
                }
                myTabs.SelectedTab = theControl.Page;
            }
            finally { myIsSelecting = false; }
        }

        internal void Hide(DockControl theControl)
        {
            if (myTabs == null || !myTabs.TabPages.Contains(theControl.Page))
                return;
            myIsSelecting = true;
            try
            {
                TabPage aShown = myTabs.SelectedTab;
                bool isShown = aShown == theControl.Page;
                myTabs.TabPages.Remove(theControl.Page);
                // Mono keeps the selected index when the tab shown is taken out before the last: the next tab then counts
                // as selected while its page stays hidden; selecting none and then that one shows it
                TabPage aNext = isShown ? myTabs.SelectedTab : null;
                if (aNext != null)
                {
                    myTabs.SelectedIndex = -1;
                    myTabs.SelectedTab = aNext;
                }
                // when a tab before the one shown is taken out, an index Mono kept can point past the last tab (painting
                // the tabs then fails): the one shown is selected again
                else if (!isShown && aShown != null && myTabs.SelectedIndex != myTabs.TabPages.IndexOf(aShown))
                    myTabs.SelectedTab = aShown;
            }
            finally { myIsSelecting = false; }
        }

        internal override bool UpdateVisibility()
        {
            bool aShown = myTabs != null && myTabs.TabPages.Count > 0;
            if (myTabs != null)
                myTabs.Visible = aShown;
            return aShown;
        }
    }

    public class DocumentLayoutSystem : ControlLayoutSystem
    {
        public DocumentLayoutSystem(SizeF theWorkingSize, DockControl[] theControls, DockControl theSelectedControl)
            : base(theWorkingSize, theControls, theSelectedControl) { }
    }

    public class DockContainer : ContainerControl
    {
        private SplitLayoutSystem myLayoutSystem;

        public SandDockManager Manager { get; set; }

        /// <summary>Width of a container docked left or right, height of one docked at top or bottom.</summary>
        public int ContentSize
        {
            get { return Dock == DockStyle.Left || Dock == DockStyle.Right ? Width : Height; }
            set { if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = value; else Height = value; }
        }

        /// <summary>Takes the windows of the layout system into its tab groups (open, the selected ones in
        /// front) in place of the container's present content.</summary>
        public SplitLayoutSystem LayoutSystem
        {
            get { return myLayoutSystem; }
            set
            {
                Controls.Clear();
                myLayoutSystem = value;
                if (value == null)
                    return;
                Manager?.Register(this);
                Controls.Add(value.Build(this));
                UpdateVisibility();
            }
        }

        internal IEnumerable<DockControl> DockControls =>
            myLayoutSystem == null ? Enumerable.Empty<DockControl>() : myLayoutSystem.Groups.SelectMany(g => g.Controls);

        /// <summary>An edge container with no open window gives its room to the others.</summary>
        internal void UpdateVisibility()
        {
            if (myLayoutSystem == null || myLayoutSystem.View == null)
                return;
            bool aShown = myLayoutSystem.UpdateVisibility();
            Visible = aShown || Dock == DockStyle.Fill;
        }
    }
}
