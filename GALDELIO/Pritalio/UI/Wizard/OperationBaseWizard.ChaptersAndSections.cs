using System;
using System.Collections.Generic;

using GALDELIO.Core.Server;
using GALDELIO.Core.Client;
using GALDELIO.Core.Project;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Server.IPC;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// The base class for all operations on the machine 
    /// (such as Drill, Outline, Milling, UV exposure...)
    /// </summary>
    /// <remarks>
    /// User input in this class is handled on different levels. In generall there is a request from the server handle the user input. 
    /// This request is forwared to the WizardDialog via the UILogicController. Depending on the reply of the client the request gets handled. 
    /// The WizardDialog also has two buttons (Next and Previous) that call functions in the class. 
    /// So we have three ways to change options in this class. 
    /// The events, that are supported by the Wizard are defined in a region. These events are the way to comminucte through the level.
    /// <br />
    /// Warning: When you want to enable a chapter / parameter that was set before, the parameter should have its old value.
    /// </remarks> 
    public class OperationBaseWizard : OperationController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OperationBaseWizard(int theOperationID)
            : base(theOperationID)
        {
            myActualChapter = ChapterID.None;
            myLastChapter = ChapterID.None;
            // The existing-section list must not be null, since isSectionExisting and
            // ClearOptionsViaString use it before any options are added.
            myExistingSections = new System.Collections.Generic.List<SectionDescriptor>();
        }

        /// <summary>
        /// Checks if an other operation is initiated
        /// </summary>
        /// <param name="theOtherOperationID"></param>
        /// <returns></returns>
        /// <remarks>
        /// Fisrt check if the next operation is a camera operation, then check if the operation is compatible.
        /// The base contains this check in the end.
        /// </remarks>
        public override bool IsValid(int theOtherOperationID)
        {
            // Camera operations are always allowed to follow, before any other check.
            if (OperationCamera.IsCameraOperation(theOtherOperationID))
            {
                return true;
            }
            // These operation IDs are always accepted here; all others are decided by the base
            // class.
            switch (theOtherOperationID)
            {
                case 20:
                case 1049:
                case 1051:
                case 1059:
                case 1062:
                case 1120:
                case 1123:
                case 1128:
                case 1129:
                case 1150:
                    return true;
            }
            return base.IsValid(theOtherOperationID);
        }

        /// <summary>
        /// Name of the config group that stores the values of this operation.
        /// </summary>
        public static string WizardConfigGroup
        {
            get
            {
                PreferencesController prefs = UILogicController.PreferencesController;
                // An index of zero or less is treated as 1, so the group name always ends in a
                // positive number, for example "Machine_1".
                int index = prefs.GetIntegerValue(null, 1000);
                if (index <= 0)
                {
                    index = 1;
                }
                return MachineConfigPrefix + index; 
            }
        }

        /// <summary>
        /// Stores the button the user clicked in the WizardDialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="theArgs"></param>
        public void ClickButtonChanged(object sender, IdAndBoolEventArgs theArgs)
        {
            // The stored button gives SetChapter the direction in which it skips chapters that
            // have no enabled section.
            myClickButton = (ButtonID)theArgs.ID;
        }

        #region Events defined

        public event EventHandler<GuiEventArgs> ChangeControlValue;

        public event EventHandler<IdAndBoolEventArgs> ChangeControlShape;

        public event EventHandler<IdAndBoolEventArgs> SendDisableSection;

        public event EventHandler<UserDataEventArgs> SendSetTimer;

        public event EventHandler<IdAndReturnEventArgs> SendMessage;
        #endregion Events
        #region Helper methods for WizardDialog

        /// <summary>
        /// Aks the WizardDialog to show a message box.
        /// </summary>
        /// <param name="theID"></param>
        /// <returns>MessageBoxReturnID</returns>
        protected int ShowMessage(MessageID theID)
        {
            IdAndReturnEventArgs e = new IdAndReturnEventArgs((int)theID);
            // The handler is expected to write the message box result into Return before this call
            // returns.
            SendMessage(new object(), e);
            return e.Return;
        }
        #region Chapter

        /// <summary>
        /// Set the actual chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        protected ChapterID SetChapter(ChapterID theChapter)
        {
            // When the requested chapter has no enabled section, the walk goes in the direction of
            // the last button click, so Next skips forward and Previous skips back over empty
            // chapters.
            while (!isChapterExisting(theChapter))
            {
                switch (myClickButton)
                {
                    case ButtonID.Previous:
                        theChapter = GetPrevChapter(theChapter);
                        break;

                    case ButtonID.Next:
                        theChapter = GetNextChapter(theChapter);
                        break;

                    // Without a Next or Previous click there is no direction to walk, so the
                    // request falls back to the current chapter.
                    default:
                        theChapter = myActualChapter;
                        break;
                }
                // Running off either end of the list, or arriving back at the current chapter,
                // stops the loop; otherwise a list with no enabled chapter ahead would loop
                // forever.
                if (theChapter.Equals(ChapterID.None) || theChapter.Equals(myActualChapter))
                {
                    theChapter = myActualChapter;
                    break;
                }
            }
            // The click is consumed here, so the next SetChapter call without a new button press
            // stays on the current chapter.
            myActualChapter = theChapter;
            myClickButton = ButtonID.None;
            return theChapter;
        }

        /// <summary>
        /// Help to get the next chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        protected ChapterID GetNextChapter(ChapterID theChapter)
        {
            // This finds the first section of the given chapter, then returns the chapter of the
            // first later section that differs. This relies on the sections of one chapter being
            // contiguous in mySections. An unknown chapter leaves i at the end, so None is
            // returned.
            int i = 0;
            for (; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter)
                {
                    break;
                }
            }
            for (int x = i; x < mySectionCount; x++)
            {
                if (mySections[x].chapter != theChapter)
                {
                    return mySections[x].chapter;
                }
            }
            return ChapterID.None;
        }

        /// <summary>
        /// Help to get the previios chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        protected ChapterID GetPrevChapter(ChapterID theChapter)
        {
            int i = 0;
            for (; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter)
                {
                    break;
                }
            }
            // An unknown chapter stops the search here; the backward scan below would otherwise
            // start outside the array.
            if (i >= mySections.Length)
            {
                return ChapterID.None;
            }

            // The scan starts on the first section of this chapter, so any earlier index holds the
            // previous chapter. The first chapter has none before it and yields None.
            for (int x = i; x >= 0; x--)
            {
                if (mySections[x].chapter != theChapter)
                {
                    return mySections[x].chapter;
                }
            }
            return ChapterID.None;
        }

        /// <summary>
        /// Test if the chapter is selected
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns></returns>
        protected bool isItemSelected(ChapterID theChapter)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter && mySections[i].isSet)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Test if the chapter ist existing.
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns></returns>
        /// <remarks>
        /// We check if any of the sections of the chapter are enabled.
        /// </remarks>
        protected bool isChapterExisting(ChapterID theChapter)
        {
            // A chapter counts as existing as long as one of its sections is enabled, whatever the
            // isSet state. SetChapter uses this to decide which chapters can be shown.
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter && mySections[i].isEnabled)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Chapter

        #region Sections
        /// <summary>
        /// If the section is set or not.
        /// </summary>
        /// <param name="theSection"></param>
        /// <returns></returns>
        protected bool isSectionSelected(SectionID theSection)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].section == theSection)
                {
                    return mySections[i].isSet;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the value of a section.
        /// </summary>
        /// <param name="theSection"></param>
        /// <returns></returns>
        protected double GetSectionValue(SectionID theSection)
        {
            // An unknown section reads as 0, the same value a disabled or deselected section
            // holds.
            for (int i = 0; i < mySections.Length; i++)
            {
                if (mySections[i].section == theSection)
                {
                    return mySections[i].Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// If the section is enabled or not.
        /// </summary>
        /// <param name="theSection"></param>
        /// <returns></returns>
        protected bool isSectionEnabled(SectionID theSection)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].section == theSection)
                {
                    return mySections[i].isEnabled;
                }
            }
            return false;
        }

        /// <summary>
        /// Ifthe section is available or not.
        /// </summary>
        /// <param name="theSection"></param>
        /// <returns></returns>
        /// <remarks>
        /// The function uses the existing sections
        /// that are defined by the change notification
        /// with theOptions.
        /// </remarks>
        protected bool isSectionExisting(SectionID theSection)
        {
            // This looks only at the list filled by AddOptionViaString, not at mySections, so it
            // answers what is available rather than what the dialog shows.
            foreach (SectionDescriptor section in myExistingSections)
            {
                if (section.section == theSection)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the first seleceted section of the chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns></returns>
        protected SectionID GetFirstSelectedSection(ChapterID theChapter)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter && mySections[i].isSet)
                {
                    return mySections[i].section;
                }
            }
            return SectionID.None;
        }

        /// <summary>
        /// Get the first enabled section of the chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns></returns>
        protected SectionID GetFirstEnabledSection(ChapterID theChapter)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter && mySections[i].isEnabled)
                {
                    return mySections[i].section;
                }
            }
            return SectionID.None;
        }

        /// <summary>
        /// Get the first existing section of the chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns></returns>
        protected SectionID GetFirstExistingSection(ChapterID theChapter)
        {
            // The order is the order in which AddOptionViaString added the entries, not the order
            // of mySections.
            foreach (SectionDescriptor section in myExistingSections)
            {
                if (section.chapter == theChapter)
                {
                    return section.section;
                }
            }

            return SectionID.None;
        }

        /// <summary>
        /// Enable or disable a single section.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        protected void EnableSection(SectionID theSection, bool theState)
        {
            // The dialog is only told about sections known to mySections. Unlike EnableSelection,
            // the stored enabled, set and value state is left unchanged here.
            int id = GetSectionID(theSection);
            if (id != InvalidSectionID && theSection != SectionID.None && SendDisableSection != null)
            {
                SendDisableSection(new object(), new IdAndBoolEventArgs(id, theState));
            }
        }

        /// <summary>
        /// Enable or disable a single section.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        protected void EnableSelection(SectionID theSection, bool theState)
        {
            // The section's Id is used directly as the index into mySections, so each descriptor's
            // Id must equal its position in the list.
            int id = GetSectionID(theSection);
            if (id != InvalidSectionID && theSection != SectionID.None)
            {
                ChangeControlShape(new object(), new IdAndBoolEventArgs(id, theState));
                mySections[id].isEnabled = theState;
                // A disabled section is also cleared, and the control gets NaN as its value.
                // Re-enabling it sets the value to 1 but leaves isSet false, so the old value is
                // not restored.
                if (!theState)
                {
                    ChangeControlValue(new object(), new GuiEventArgs(id, false, double.NaN));
                    mySections[id].isSet = false;
                    mySections[id].Value = 0;
                }
                else
                {
                    mySections[id].Value = 1;
                }
            }
        }
        /// <summary>
        /// Set a section on or off.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        protected void SetSelection(SectionID theSection, bool theState)
        {
            // The value follows the state: 1.0 for on and 0.0 for off, as used by non-numbered
            // sections.
            if (theState)
            {
                SetSelection(theSection, theState, 1.0);
            }
            else
            {
                SetSelection(theSection, theState, 0.0);
            }
        }

        /// <summary>
        /// Enable and set a single section.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        protected void EnableAndSetSelection(SectionID theSection, bool theState)
        {
            if (theState)
            {
                EnableAndSetSelection(theSection, theState, 1.0);
            }
            else
            {
                EnableAndSetSelection(theSection, theState, 0.0);
            }
        }

        /// <summary>
        /// Set section status and its value.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        /// <param name="theValue"></param>
        protected void SetSelection(SectionID theSection, bool theState, double theValue)
        {
            int id = GetSectionID(theSection);
            if (id != InvalidSectionID)
            {
                // The dialog is told first, then the stored state is updated. The enabled state is
                // not touched, so a disabled section can be set this way.
                ChangeControlValue(new object(), new GuiEventArgs(id, theState, theValue));
                mySections[id].isSet = theState;
                mySections[id].Value = theValue;
            }
        }

        /// <summary>
        /// Enable, set section status and its value.
        /// </summary>
        /// <param name="theSection"></param>
        /// <param name="theState"></param>
        /// <param name="theValue"></param>
        protected void EnableAndSetSelection(SectionID theSection, bool theState, double theValue)
        {
            int id = GetSectionID(theSection);
            if (id != InvalidSectionID)
            {
                // Enabled and set always follow the same flag here, so disabling through this call
                // also deselects the section.
                ChangeControlShape(new object(), new IdAndBoolEventArgs(id, theState));
                ChangeControlValue(new object(), new GuiEventArgs(id, theState, theValue));
                mySections[id].isEnabled = theState;
                mySections[id].isSet = theState;
                mySections[id].Value = theValue;
            }
        }

        /// <summary>
        /// Enable and set the value in the timer box.
        /// </summary>
        /// <param name="theSection"></param>
        protected void EnableAndSetTimer(SectionID theSection, int theSeconds)
        {
            int id = GetSectionID(theSection);
            if (id == InvalidSectionID)
            {
                return;
            }
            // A time of zero or less disables the section. The timer box still receives the
            // magnitude, so -30 shows 30 seconds on a disabled control.
            if (theSeconds <= 0)
            {
                SendSetTimer(new object(), new UserDataEventArgs(id, (-theSeconds)));
                EnableAndSetSelection(theSection, false);
            }
            else
            {
                SendSetTimer(new object(), new UserDataEventArgs(id, theSeconds));
                EnableAndSetSelection(theSection, true);
            }
        }

        /// <summary>
        /// Change the section by its ID.
        /// </summary>
        protected void ChangeSectionById(int theID, bool theState, double theValue)
        {
            // Only the stored state changes here; no event is raised, so the dialog is expected to
            // already show this value. Every section with a matching Id is updated.
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].Id == theID)
                {
                    mySections[i].isSet = theState;
                    mySections[i].Value = theValue;
                }
            }
        }
        #endregion Sections

        #region Support functions for Wizard functions.
        /// <summary>
        /// Disable all available sections on the chapter.
        /// </summary>
        /// <param name="theChapter"></param>
        protected void DisableChapter(ChapterID theChapter)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter)
                {
                    // Each section goes through EnableSelection, so its value and selection are
                    // cleared as well as its enabled state.
                    EnableSelection(mySections[i].section, false);
                }
            }
        }

        /// <summary>
        /// Disable a section if it is not available as a tool.
        /// </summary>
        /// <param name="theChapter"></param>
        protected void DisableNoneAvailableTools(ChapterID theChapter)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter)
                {
                    // A section absent from the existing list is disabled. If the list is empty,
                    // every section of the chapter is disabled.
                    if (!isSectionExisting(mySections[i].section))
                    {
                        EnableSelection(mySections[i].section, false);
                    }
                }
            }
        }

        /// <summary>
        /// Get the ID from a section enum.
        /// </summary>
        /// <param name="theSection"></param>
        private int GetSectionID(SectionID theSection)
        {
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].section.Equals(theSection))
                {
                    return mySections[i].Id;
                }
            }
            return InvalidSectionID;
        }

        /// <summary>
        /// Determines the section from the index we've got from 
        /// the enumeration
        /// </summary>
        /// <param name="theIndex"></param>
        /// <returns></returns>
        protected SectionID GetSectionIdByIndex(int theIndex)
        {
            // Out-of-range indexes return UNDEFINED rather than None, so callers can tell a bad
            // index from an empty selection.
            if (theIndex < 0 || theIndex >= mySectionCount)
            {
                return SectionID.UNDEFINED;
            }
            else
            {
                return mySections[theIndex].section;
            }
        }
        #endregion Support functions.

        #region String input/output

        /// <summary>
        /// Get the selected options and the values of a chapter as a string.
        /// </summary>
        /// <param name="theChapter"></param>
        protected string GetOptionString(ChapterID theChapter)
        {
            string c = "";
            for (int i = 0; i < mySectionCount; i++)
            {
                if (mySections[i].chapter == theChapter && mySections[i].isSet)
                {
                    // Each entry is the section enum name; numbered sections add "=value". For
                    // example "DrillA=0.5:Fast:" is returned as "DrillA=0.5:Fast".
                    c = c + mySections[i].section + (mySections[i].Type == SectionType.Numbered ? "=" + mySections[i].Value : "") + ':';
                }
            }
            // Only the trailing separator is removed. An empty chapter gives an empty string.
            return c.TrimEnd(':');
        }

        /// <summary>
        /// Set the options and the values of the chapter
        /// </summary>
        /// <param name="theChapter"></param>
        /// <param name="theOptions"></param>
        /// <remarks>
        /// The delimiter between sections is an :<br />
        /// The value of numbered section follows the section name with an =.
        /// </remarks>
        protected void SetOptionViaString(ChapterID theChapter, string theOptions)
        {
            // deselect all sections for that chapter.
            for (int i = 0; i < mySections.Length; i++)
            {
                // Every section of the chapter is cleared first, so the string replaces the
                // chapter's selection rather than adding to it. A null string leaves the chapter
                // fully deselected.
                if (mySections[i].chapter == theChapter)
                {
                    SetSelection(mySections[i].section, false, 0);
                }
            }
            if (theOptions != null)
            {
                // "Option1=Value:Option2=Value:"
                string[] strings = theOptions.Split(':');
                foreach (string toparse in strings)
                {
                    // "Option1=Value"
                    string[] options = toparse.Split('=');
                    int splitLength = options.GetLength(0);
                    // Empty parts are skipped, such as those from a trailing ':' or "::".
                    if (splitLength > 0 && options[0] != string.Empty)
                    {
                        // Non-numbered sections, and numbered ones without "=value", are stored
                        // with 1.
                        double myValue = 1;
                        SectionID theSection = ParseSectionIDs(options[0]);
                        if (theSection != SectionID.UNDEFINED && GetSectionID(theSection) != InvalidSectionID)
                        {
                            // get the value if exist.
                            if (mySections[GetSectionID(theSection)].Type == SectionType.Numbered && splitLength == 2)
                            {
                                // The value is parsed with the current culture, so the decimal
                                // separator must match the one GetOptionString wrote with.
                                myValue = double.Parse(options[1].Trim());
                            }
                            // Each listed section is enabled as well as set, so options from the
                            // string become visible even if the chapter had disabled them.
                            this.EnableAndSetSelection(theSection, true, myValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add a list of sections to one chapter, 
        /// that are available but not effect to the 
        /// protocol.
        /// </summary>
        /// <param name="theChapter"></param>
        /// <param name="theOptions"></param>
        protected void AddOptionViaString(ChapterID theChapter, string theOptions)
        {
            if (string.IsNullOrEmpty(theOptions))
            {
                return;
            }
            string[] strings = theOptions.Split(':');
            foreach (string oneString in strings)
            {
                if (oneString.Trim() != "")
                {
                    SectionDescriptor newSection = new SectionDescriptor();
                    newSection.chapter = theChapter;
                    // Ids count up with the list position and are separate from the Ids in
                    // mySections. Repeated names are added again, not merged.
                    newSection.Id = myExistingSections.Count;
                    newSection.isEnabled = false;
                    newSection.isSet = true;
                    newSection.Name = "";
                    // Unknown names are still added, with the section UNDEFINED.
                    newSection.section = ParseSectionIDs(oneString);
                    myExistingSections.Add(newSection);
                }
            }
        }

        /// <summary>
        /// Clear the existsing sections helper.
        /// </summary>
        protected void ClearOptionsViaString()
        {
            // This empties the list of available sections, so until AddOptionViaString is called
            // again, isSectionExisting is false for every section.
            this.myExistingSections.Clear();
        }

        /// <summary>
        /// Parse one section from a string.
        /// </summary>
        /// <param name="theSection"></param>
        protected SectionID ParseSectionIDs(string theSection)
        {
            string trimmedString = theSection.Trim();
            switch (trimmedString)
            {
                // Short material names are mapped to the full SectionID names before parsing, so
                // both spellings are accepted.
                case "FR4FR5":
                    trimmedString = "MaterialFR4FR5";
                    break;
                case "PTFE":
                    trimmedString = "MaterialRO4000";
                    break;
                case "Capton":
                    trimmedString = "MaterialPolyimide";
                    break;
                case "Aluminium":
                    trimmedString = "MaterialAluminium6012";
                    break;
                case "POM":
                    trimmedString = "MaterialPOM";
                    break;
            }

            SectionID id = SectionID.UNDEFINED;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text. Any parse
                // failure leaves the result as UNDEFINED instead of throwing.
                id = (SectionID)Enum.Parse(typeof(SectionID), trimmedString);
            }
            catch
            {
            }
            return id;
        }

        #endregion String input/output

        #endregion Helper methods for WizardDialog

        /// <summary>
        /// The list of all possible sections (fixed) for that chapter
        /// </summary>
        public System.Collections.ArrayList theSectionsAsArrayList
        {
            set
            {
                // The list replaces all sections. myLastChapter ends as the chapter of the last
                // entry, and an empty list leaves it unchanged.
                int i = value.Count;
                mySections = new SectionDescriptor[i];
                for (int x = 0; x < i; x++)
                {
                    mySections[x] = (SectionDescriptor)value[x];
                    myLastChapter = mySections[x].chapter;
                }
                mySectionCount = i;
            }
        }

        private const int InvalidSectionID = 2000;
        private static string MachineConfigPrefix = "Machine_";
        protected ChapterID myActualChapter;
        protected ButtonID myClickButton;
        private SectionDescriptor[] mySections;
        private ChapterID myLastChapter;
        private int mySectionCount;
        private IList<SectionDescriptor> myExistingSections;

        #region operation callbacks
        /// <summary>
        /// Start callback
        /// </summary>
        protected override void startOperation()
        {
            //default: do nothing
        }

        /// <summary>
        /// Stop callback
        /// </summary>
        protected override void stopOperation()
        {
            //default: do nothing
        }

        /// <summary>
        /// Abort callback
        /// </summary>
        protected override void abortOperation()
        {
            //default: do nothing
        }

        /// <summary>
        /// Commit callback
        /// </summary>
        protected override void commitOperation()
        {
            //default: do nothing
        }

        /// <summary>
        /// Resume callback
        /// </summary>
        protected override void resumeOperation()
        {
            //default: do nothing
        }

        /// <summary>
        /// Suspend callback
        /// </summary>
        protected override void suspendOperation()
        {
            //default: do nothing
        }
        #endregion
    }
}
