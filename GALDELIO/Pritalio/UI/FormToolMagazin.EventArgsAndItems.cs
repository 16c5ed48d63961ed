using System;
using System.Windows.Forms;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;

using static GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox;
using static GALDELIO.Core.Utility.TranslationController;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Form that visualizes the tool magazin
    /// </summary>
    public partial class FormToolMagazin : global::GALDELIO.Core.UI.Common.OperationView
    {
        /// <summary>
        /// The tool holder event argument
        /// </summary>
        public class ToolHolderEventArgs : global::GALDELIO.Core.IContracts.EventArgs.EventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="theHolder">Current tool holder</param>
            public ToolHolderEventArgs(int theHolder)
            {
                ToolHolder = theHolder;
            }

            /// <summary>
            /// Getter, setter for the tool holder
            /// </summary>
            public int ToolHolder
            {
                get;
                // Set only in the constructor, so the holder number stays fixed for the lifetime
                // of the event argument.
                private set;
            }
        }

        /// <summary>
        /// The selection changed event argument
        /// </summary>
        public class SelectionChangedEventArgs : ToolHolderEventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="theHolder">Current tool holder</param>
            /// <param name="theSelection">The selection</param>
            public SelectionChangedEventArgs(int theHolder, object theSelection)
                : base(theHolder)
            {
                Selection = theSelection;
            }

            /// <summary>
            /// Getter, setter for the selection
            /// </summary>
            public object Selection
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// The new tool event argument
        /// </summary>
        public class NewToolEventArgs : ToolHolderEventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="theHolder">Current tool holder</param>
            /// <param name="theToolClass">The new tool class</param>
            public NewToolEventArgs(int theHolder, ToolClass theToolClass)
                : base(theHolder)
            {
                ToolClass = theToolClass;
            }

            /// <summary>
            /// Getter, setter for new tool class
            /// </summary>
            public ToolClass ToolClass
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// List entry that wraps a tool instance for display in the magazine panel; ToString
        /// supplies the text shown for it.
        /// </summary>
        internal class ToolInstanceItem
        {
            private object myToolInstance;

            /// <summary>
            /// Tool property
            /// </summary>
            public ToolInstance ToolInstance
            {
                // The field is typed object, so this cast throws if anything other than a
                // ToolInstance or null was stored.
                get { return (ToolInstance)myToolInstance; }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="theTool">The current tool</param>
            public ToolInstanceItem(ToolInstance theTool)
            {
                myToolInstance = theTool;
            }

            public override string ToString()
            {
                string txt = string.Empty;
                // An invalid tool instance yields an empty string, so its holder shows as blank
                // text instead of throwing on ToolClass.
                if (ToolInstance.IsValid(ToolInstance))
                {
                    // LifeCycle is a fraction of the tool's service life, so it is scaled to
                    // percent. For example, 0.425 gives 42.5 and shows as "Name (42.5%)", with the
                    // decimal separator taken from the current culture.
                    double ratio = ToolInstance.LifeCycle * 100;
                    // Percentages just under 100 are held at 99.99, so only a life cycle of
                    // exactly 1.0 or more starts out as 100.
                    if (ratio > 99.99 && ratio < 100) ratio = 99.99; // set text=100,00% only if remainder==0.0
                    // The "0.#" format keeps at most one decimal place and drops a trailing zero,
                    // so 50.0 shows as "50%".
                    txt = ToolInstance.ToolClass.Name + @" (" + ratio.ToString(@"0.#") + @"%)";
                }
                return txt;
            }
        }

        internal partial class ToolClassItem
        {
            private object myToolClass;

            /// <summary>
            /// Tool property
            /// </summary>
            public ToolClass ToolClass
            {
                // The field is typed object, so this cast throws if anything other than a
                // ToolClass or null was stored.
                get { return (ToolClass)myToolClass; }
            }
        }
    }
}
