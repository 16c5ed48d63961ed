/*
 * Shows required tools as "amount of name" rows in an owner-drawn list box. Setting either
 * ToolsNeeded or ToolsNeededAmount rebuilds the rows, so callers may set them in any order; the
 * list stays empty until both are set and have equal counts. Each row is then painted as a white
 * bordered cell with black text.
 */
namespace GALDELIO.Pritalio.UI {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// Form for showing required tools
    /// </summary>
    public partial class FormToolsRequired : OperationView {               
        private IList<ToolDescriptorObject> myToolsNeeded;
        /// <summary>
        /// Paired with myToolsNeeded by position: the amount at index i belongs to the tool at
        /// index i.
        /// </summary>
        private IList<int> myToolsNeededAmount;
        private StringFormat aFormat;
        private float[] myTabStops;

        public FormToolsRequired() {
            InitializeComponent();
            aFormat = new StringFormat();
            myTabStops = new float[5];
            myLiBoxReqTools.DrawItem += myLiBoxReqTools_DrawItem;
        }

        public IList<ToolDescriptorObject> ToolsNeeded {
            get { return myToolsNeeded; } 
            set { 
                myToolsNeeded = value;
                this.fillReqToolsControl();
            } 
        }
        
        public IList<int> ToolsNeededAmount {
            get { return myToolsNeededAmount; } 
            set { 
                myToolsNeededAmount = value;
                this.fillReqToolsControl();
            } 
        }

        ///<summary>Fill the listbox with missing tools details</summary>         
        private void fillReqToolsControl() {
            // Clearing first means a null or mismatched pair leaves the list empty instead of
            // showing stale rows.
            myLiBoxReqTools.Items.Clear();

            if ((this.myToolsNeeded == null) || (this.myToolsNeededAmount == null)) {
                return;            
            }
                        
            if (myToolsNeeded.Count != myToolsNeededAmount.Count) {
                return;
            }
                        
            int i = 0;
            foreach (ToolDescriptorObject td in myToolsNeeded) {            
                // For example, amount 3 at the same index as a tool named "Drill" gives the row "3
                // of Drill".
                myLiBoxReqTools.Items.Add(myToolsNeededAmount[i] + " of " + td.Name);                
                i++;
            }
        } 
        
        void myLiBoxReqTools_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();

            DrawMode dm = myLiBoxReqTools.DrawMode;
            Brush brush;
            
            if (dm == DrawMode.Normal) {
                return;
            }
            
            // A negative index comes with no item to draw, so only the background is painted.
            if (e.Index < 0) {
                brush = null;
                return;
            } 
            
            brush = new SolidBrush(Color.White);            
            e.Graphics.FillRectangle(brush, e.Bounds);            
            e.Graphics.DrawRectangle(SystemPens.WindowText, e.Bounds);
            
            // SetTabStops takes the first offset separately from the remaining tab widths.
            aFormat.SetTabStops(myTabStops[0], new float[]{myTabStops[1], myTabStops[2], myTabStops[3], myTabStops[4]});
        
            e.Graphics.DrawString(myLiBoxReqTools.Items[e.Index].ToString(), myLiBoxReqTools.Font, new SolidBrush(Color.Black), e.Bounds.X, e.Bounds.Y, aFormat);
        }
    }       
}
