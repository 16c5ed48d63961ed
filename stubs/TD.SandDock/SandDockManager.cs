// Stand-in for TD.SandDock (commercial docking-window library): the manager that ties the dock
// containers of one form together, reports which window became active and when the arrangement
// changed, and writes and restores the arrangement (open, floating or closed, front tab, edge sizes)
// as an XML text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TD.SandDock
{
    public class SandDockManager : Component
    {
        private readonly List<DockContainer> myContainers = new List<DockContainer>();

        /// <summary>The form that owns the floating windows.</summary>
        public Form OwnerForm { get; set; }

        public DockControl ActiveControl { get; internal set; }

        public event EventHandler<DockControlEventArgs> DockControlActivated;

        /// <summary>Raised when a window was opened, closed or floated.</summary>
        public event EventHandler LayoutChanged;

        public DockControl[] GetDockControls() => myContainers.SelectMany(c => c.DockControls).ToArray();

        internal void Register(DockContainer theContainer)
        {
            if (!myContainers.Contains(theContainer))
                myContainers.Add(theContainer);
        }

        internal void OnDockControlActivated(DockControl theControl)
        {
            if (theControl == ActiveControl)
                return;
            ActiveControl = theControl;
            DockControlActivated?.Invoke(this, new DockControlEventArgs(theControl));
        }

        internal void OnLayoutChanged() { LayoutChanged?.Invoke(this, EventArgs.Empty); }

        public string GetLayout()
        {
            XElement aLayout = new XElement("layout");
            foreach (DockContainer aContainer in myContainers)
                aLayout.Add(new XElement("container", new XAttribute("dock", aContainer.Dock), new XAttribute("size", aContainer.ContentSize)));
            foreach (DockControl aControl in GetDockControls().Where(c => c.PersistState))
            {
                aLayout.Add(new XElement("window", new XAttribute("guid", aControl.Guid),
                    new XAttribute("state", aControl.DockSituation),
                    new XAttribute("front", aControl.IsOpen && aControl.LayoutSystem.SelectedControl == aControl)));
            }
            return aLayout.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Restores an arrangement written by GetLayout; windows and edges it does not name stay
        /// as they are.</summary>
        public void SetLayout(string theLayout)
        {
            XElement aLayout = XElement.Parse(theLayout);
            foreach (XElement anEdge in aLayout.Elements("container"))
            {
                DockStyle aDock = (DockStyle)Enum.Parse(typeof(DockStyle), (string)anEdge.Attribute("dock"));
                foreach (DockContainer aContainer in myContainers.Where(c => c.Dock == aDock && aDock != DockStyle.Fill))
                    aContainer.ContentSize = (int)anEdge.Attribute("size");
            }
            List<DockControl> aFront = new List<DockControl>();
            foreach (XElement aWindow in aLayout.Elements("window"))
            {
                Guid aGuid = new Guid((string)aWindow.Attribute("guid"));
                DockSituation aState = (DockSituation)Enum.Parse(typeof(DockSituation), (string)aWindow.Attribute("state"));
                foreach (DockControl aControl in GetDockControls().Where(c => c.Guid == aGuid))
                {
                    if (aState == DockSituation.None)
                    {
                        if (aControl.IsOpen)
                            aControl.Close();
                    }
                    else
                    {
                        aControl.Open(aState == DockSituation.Floating ? WindowOpenMethod.OnScreenFloating : WindowOpenMethod.OnScreen);
                        if ((bool)aWindow.Attribute("front"))
                            aFront.Add(aControl);
                    }
                }
            }
            foreach (DockControl aControl in aFront)
                aControl.LayoutSystem.Show(aControl);
        }
    }
}
