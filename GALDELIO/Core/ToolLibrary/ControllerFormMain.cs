/*
 * Base controller that sits between a tool-library dialog and a ToolDataHandler, with subclasses
 * supplying ShowDialog. Most queries and edits forward straight to the handler given to the
 * constructor, and the virtual ones can be overridden to add checks. Copy and paste share a
 * one-slot clipboard, so PasteTask only succeeds after CopyTask has filled it. Saving as a new
 * tool goes through MainForm, which must be assigned before that call. OK requests from the view
 * are relayed to OkBtnRequested subscribers, who can cancel them through the event args.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary
{
    internal abstract class ControllerFormMain
    {

        public abstract DialogResult ShowDialog();

        private AssignedToolpathDelegate myDelegate;

        /// <summary>
        /// The getter never returns null. When nothing was assigned, it hands back a new delegate
        /// over getDefaultValues, which yields 0 for every tool.
        /// </summary>
        public AssignedToolpathDelegate AssignedToolpaths {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (myDelegate == null) {
                    return
				new AssignedToolpathDelegate(getDefaultValues);
                }
                return myDelegate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myDelegate = value;
            }
        }

        private CancelEventHandler myOkBtnRequested;
        /// <summary>
        /// The accessors are Synchronized, so combining and removing handlers lock on the instance.
        /// The event is raised through onOkBtnRequested.
        /// </summary>
        public event CancelEventHandler OkBtnRequested {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
                myOkBtnRequested = (CancelEventHandler)System.Delegate.Combine(myOkBtnRequested, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
                myOkBtnRequested = (CancelEventHandler)System.Delegate.Remove(myOkBtnRequested, value);
            }
        }

        private ToolDataHandler myDataHandler;

        public ToolDataHandler ToolDataHandler {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myDataHandler; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { myDataHandler = value; }
        }

        private FormMain myMainForm;

        public FormMain MainForm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myMainForm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myMainForm = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ControllerFormMain(ToolDataHandler theDataHandler)
        {
            this.ToolDataHandler = theDataHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onOkBtnRequested(object sender, CancelEventArgs e)
        {
            // With no subscribers the field is null, so the request passes through and e.Cancel
            // keeps whatever value the sender gave it.
            if (myOkBtnRequested != null)
            {
                this.myOkBtnRequested(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveAsNewTool(ToolTask theTool)
        {
            return this.MainForm.SaveAsNewTool(theTool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ToolClass> GetAvailableTools()
        {
            // Starts from an empty list so that callers get an empty sequence rather than null
            // when no data handler was supplied.
            IEnumerable<ToolClass> tool_classList = new List<ToolClass>();
            if (this.myDataHandler != null)
            {
                tool_classList = this.ToolDataHandler.GetAvailableToolClasses();
            }
            return tool_classList;
        }

        public UserType UserType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only a true ServiceMode gives Service, and everything else is Normal. Because
                // ServiceMode is virtual, subclasses decide which applies.
                UserType userType = UserType.Normal;
                if (this.ServiceMode)
                {
                    userType = UserType.Service;
                }
                return userType;
            }
        }

        private bool myServiceMode;

        public virtual bool ServiceMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myServiceMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { myServiceMode = value; }
        }

        /// <summary>
        /// These virtual edits forward to the data handler and return its result unchanged. Unlike
        /// GetAvailableTools, they have no guard for a missing handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ToolClass AddTool(string theToolName)
        {
            return this.ToolDataHandler.AddNewToolByName(theToolName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool DisableTool(ToolClass theTool)
        {
            return this.ToolDataHandler.DisableTool(theTool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool DisableTask(ToolTask theTask)
        {
            return this.ToolDataHandler.DisableTask(theTask);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool DeleteTool(ToolClass theTool)
        {
            return this.ToolDataHandler.RemoveTool(theTool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool DeleteTask(ToolTask theTask)
        {
            return this.ToolDataHandler.RemoveTask(theTask);
        }

        /// <summary>
        /// Clipboard for CopyTask and PasteTask. It is protected so that subclasses can read or
        /// reset it.
        /// </summary>
        protected ToolTask myCopiedTask;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CopyTask(ToolTask theTaskToCopy)
        {
            // Keeps a new ToolTask built from the source rather than the passed reference,
            // replacing any earlier copy. The method always reports true.
            this.myCopiedTask = new ToolTask(theTaskToCopy);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool PasteTask(ToolTask theTargetTask)
        {
            // Both the target and the clipboard must pass ToolTask.IsValid. If either check fails,
            // the method returns false before anything is changed or sent to the handler.
            if (!ToolTask.IsValid(theTargetTask))
            {
                return false;
            }
            if (!ToolTask.IsValid(this.myCopiedTask))
            {
                return false;
            }
            // Parameters are written onto the target first, and the handler then stores the
            // changed target, so the paste result is the handler's update result.
            ToolTask.PasteParameters(this.myCopiedTask, theTargetTask);
            return this.ToolDataHandler.UpdateToolTask(theTargetTask);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save()
        {
            return this.ToolDataHandler.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLocalizationResource()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Material> GetAvailableMaterials()
        {
            return this.ToolDataHandler.GetAvailableMaterials();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Material> GetNotAvailableMaterials()
        {
            return this.ToolDataHandler.GetNotAvailableMaterials();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateToolTask(ToolTask theTaskToUpdate)
        {
            // Unlike PasteTask, this discards the handler's result, so callers cannot tell whether
            // the update succeeded.
            this.ToolDataHandler.UpdateToolTask(theTaskToUpdate);
        }

        /// <summary>
        /// Fallback for AssignedToolpaths that ignores its argument and reports 0 for any tool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getDefaultValues(ToolClass theTool)
        {
            return 0;
        }
    }
}
