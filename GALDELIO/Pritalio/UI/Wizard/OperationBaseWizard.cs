/*
 * Keeps an array of section descriptors, each tagged with a chapter, and moves between chapters in
 * the order those sections appear in the array. The enable and select helpers first raise events
 * so the UI updates its controls, then write the same state into the array. The array must be
 * assigned through theSectionsAsArrayList before any lookup. The button pressed must be recorded
 * through ClickButtonChanged before SetChapter, so that SetChapter knows which way to skip
 * chapters that have no enabled section. Chapter selections are saved to and restored from
 * colon-separated option strings, and a separate list built from option strings records which
 * sections exist.
 */
#region $Header:: Using                                                        $

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Device;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common; 
using GALDELIO.CPro2DBase.UI; 

#endregion

#region $Header:: namespace                                                    $

namespace GALDELIO.Pritalio.UI.Wizard
{
	#region $Header:: class OperationBaseWizard                                    $

	public partial class OperationBaseWizard : GALDELIO.Core.UI.Common.OperationController
	{
		public OperationBaseWizard(int theOperationID)
			: base(theOperationID)
		{
			// Both chapters start at ChapterID.None, so if SetChapter finds no enabled chapter
			// before any chapter has been set, its fallback result is None.
			myActualChapter = ChapterID.None;
			myLastChapter = ChapterID.None;
			// Starts empty; only AddOptionViaString fills it and ClearOptionsViaString empties it,
			// and isSectionExisting and GetFirstExistingSection search it.
			myExistingSections = new System.Collections.Generic.List<SectionDescriptor>();
		}

		public static string WizardConfigGroup
		{
			get
			{
				PreferencesController prefs = UILogicController.PreferencesController;
				// Reads integer preference 1000 with a null first argument; zero or negative
				// results become 1, so 0 gives "Machine_1" and 3 gives "Machine_3".
				int index = prefs.GetIntegerValue(null, 1000);
				if (index <= 0)
				{
					index = 1;
				}
				return MachineConfigPrefix + index;
			}
		}

		/// <summary>
		/// Sentinel for an unknown section; GetSectionID and its callers compare against the
		/// literal 2000 rather than this constant, so the two must stay equal.
		/// </summary>
		private const int InvalidSectionID = 2000;
		private static string MachineConfigPrefix = "Machine_";
		protected ChapterID myActualChapter;
		protected ButtonID myClickButton;
		/// <summary>
		/// The helpers look up a descriptor's Id through GetSectionID and then use that Id as an
		/// index into this array, so each entry's Id must equal its position.
		/// </summary>
		private SectionDescriptor[] mySections;
		/// <summary>
		/// Ends up holding the chapter of the last descriptor after the section list is assigned.
		/// </summary>
		private ChapterID myLastChapter;
		private int mySectionCount;
		private System.Collections.Generic.IList<SectionDescriptor> myExistingSections;

		#region ********************** public and protected  methods ************************

		#region $Header:: public               Date       Author  Description     $

		/// <summary>
		/// Camera operations and the listed operation IDs are accepted alongside this wizard; every
		/// other ID is decided by the base class.
		/// </summary>
		public override bool IsValid(int theOtherOperationID)
		{
			if (OperationCamera.IsCameraOperation(theOtherOperationID))
				return true;

			switch (theOtherOperationID)
			{
				case (int)GALDELIO.Core.UI.OperationID.Delete:
				case (int)OperationID.MeasureMillingWidth:
				case (int)OperationID.ToolMagazinAsignment:
				case (int)OperationID.Placement:
				case (int)OperationID.MaterialParameters:
				case (int)OperationID.Alignment:
				case (int)OperationID.ReadTopography:
				case (int)OperationID.ServiceArea:
				case (int)OperationID.MeasureDispenserOffset:
				case (int)OperationID.DispenseToolpath:
				case (int)OperationID.MaterialPlacement:
					return true;
			}

			return base.IsValid(theOtherOperationID);
		}

		#endregion


		#region $Header:: protected            Date       Author  Description     $

		protected ChapterID SetChapter(ChapterID theChapter)
		{
			// While the requested chapter has no enabled section, steps one chapter in the
			// direction of the last button. Example: chapters A, B, C, with B disabled, current A,
			// Next pressed, B requested: GetNextChapter(B) gives C, C is enabled, and C is
			// returned.
			while (!isChapterExisting(theChapter))
			{
				ButtonID aBtn = myClickButton;

				if(aBtn == ButtonID.Next)
					theChapter = GetNextChapter(theChapter);
				else if(aBtn == ButtonID.Previous)
					theChapter = GetPrevChapter(theChapter);
				else
					theChapter = myActualChapter;

				// Reaching the end of the list (None) or coming back to the current chapter stops
				// the search and keeps the current chapter.
				if ((theChapter == ChapterID.None) || (theChapter == myActualChapter))
				{
					theChapter = myActualChapter;
					break;
				}
			}

			myActualChapter = theChapter;
			// Resetting the button means a later call without a new click falls back to the
			// current chapter instead of skipping again.
			myClickButton = ButtonID.None;

			return theChapter;
		}


		public void ClickButtonChanged(object sender, IdAndBoolEventArgs theArgs)
		{
			// The event ID is cast straight to ButtonID, so the sender must use ButtonID values.
			myClickButton = (ButtonID)theArgs.ID;
		}


		public event EventHandler<GuiEventArgs> ChangeControlValue;
		public event EventHandler<IdAndBoolEventArgs> ChangeControlShape;
		public event EventHandler<IdAndBoolEventArgs> SendDisableSection;
		public event EventHandler<UserDataEventArgs> SendSetTimer;
		public event EventHandler<IdAndReturnEventArgs> SendMessage;

		protected int ShowMessage(MessageID theID)
		{
			IdAndReturnEventArgs anERA = new IdAndReturnEventArgs((int)theID);

			// Invoked without a null check, so a handler must be subscribed; the handler writes
			// its answer into Return, which is read back after the call.
			SendMessage(new Object(), anERA);

			return anERA.Return;
		}


		protected ChapterID GetNextChapter(ChapterID theChapter)
		{
			int i;
			int j;

			// If the chapter is not found, i ends at mySectionCount and the result is None.
			for (i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter == theChapter)
					break;
			}

			// Returns the chapter of the first later descriptor with a different chapter, which
			// relies on each chapter's sections sitting together in the array; for chapters [A, A,
			// B, C], GetNextChapter(A) gives B.
			for (j = i; j < mySectionCount; j++)
			{
				if(mySections[j].chapter != theChapter)
					return mySections[j].chapter;
			}

			return ChapterID.None;
		}


		protected ChapterID GetPrevChapter(ChapterID theChapter)
		{
			int i, j;

			for (i = 0; i < mySectionCount; i++)
				if (mySections[i].chapter == theChapter)
					break;

			if (i < mySections.Length)
			{
				// Scans backward from the chapter's first descriptor; for [A, A, B, C],
				// GetPrevChapter(C) starts at index 3 and returns B, while GetPrevChapter(A)
				// returns None.
				for (j = i; j >= 0; j--)
				{
					if(mySections[j].chapter != theChapter)
						return mySections[j].chapter;
				}
			}

			return ChapterID.None;
		}


		/// <summary>
		/// True when any section of the chapter is set.
		/// </summary>
		protected bool isItemSelected(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter) continue;

				if (mySections[i].isSet) return true;
			}

			return false;
		}

		/// <summary>
		/// A chapter counts as existing only when at least one of its sections is enabled;
		/// SetChapter relies on this test.
		/// </summary>
		protected bool isChapterExisting(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter) continue;

				if (mySections[i].isEnabled) return true;
			}

			return false;
		}


		/// <summary>
		/// Only the first descriptor with that section is checked; an unknown section reads as not
		/// selected.
		/// </summary>
		protected bool isSectionSelected(SectionID theSection)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].section != theSection) continue;

				return mySections[i].isSet;
			}

			return false;
		}


		protected double GetSectionValue(SectionID theSection)
		{
			double aReturnValue = 0;

			// Walks the whole array rather than the first mySectionCount entries; an unknown
			// section yields 0.
			foreach(SectionDescriptor aSD in mySections)
			{
				if (aSD.section != theSection) continue;

				aReturnValue = aSD.Value;
				break;
			}

			return aReturnValue;
		}


		protected bool isSectionEnabled(SectionID theSection)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].section != theSection) continue;

				return mySections[i].isEnabled;
			}

			return false;
		}


		protected bool isSectionExisting(SectionID theSection)
		{
			bool aReturnValue = false;

			// Searches myExistingSections, not mySections, so the result reflects the strings
			// passed to AddOptionViaString.
			foreach(SectionDescriptor aSD in myExistingSections)
			{
				if (aSD.section != theSection) continue;

				aReturnValue = true;
			}

			return aReturnValue;
		}


		protected SectionID GetFirstSelectedSection(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter) continue;
				if (!mySections[i].isSet) continue;

				return mySections[i].section;
			}

			return SectionID.None;
		}


		protected SectionID GetFirstEnabledSection(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (!mySections[i].isEnabled) continue;
				if (mySections[i].chapter != theChapter) continue;

				return mySections[i].section;
			}

			return SectionID.None;
		}


		protected SectionID GetFirstExistingSection(ChapterID theChapter)
		{
			SectionID aReturnValue = SectionID.None;

			foreach(SectionDescriptor aSD in myExistingSections)
			{
				if(aSD.chapter == theChapter)
				{
					aReturnValue = aSD.section;
					break;
				}
			}

			return aReturnValue;
		}


		protected void EnableSection(SectionID theSection, bool theState)
		{
			// Does nothing without a subscriber, for an unknown section, or for None; it only
			// raises the event and leaves the stored isEnabled flag unchanged.
			if (SendDisableSection != null)
			{
				int aSecId = GetSectionID(theSection);

				if (aSecId == 2000) return;

				if (theSection == SectionID.None) return;

				SendDisableSection(new Object(), new IdAndBoolEventArgs(aSecId, theState));
			}
		}


		protected void EnableSelection(SectionID theSection, bool theState)
		{
			int anId;

			anId = GetSectionID(theSection);

			if (anId == 2000) return;

			if(theSection == SectionID.None) return;

			// Disabling also clears the control through ChangeControlValue with NaN and resets
			// isSet and Value; enabling sets Value to 1 and leaves isSet as it was.
			ChangeControlShape(new Object(), new IdAndBoolEventArgs(anId, theState));

			mySections[anId].isEnabled = theState;

			if (!theState)
			{
				ChangeControlValue(new Object(), new GuiEventArgs(anId, false, Double.NaN));
				mySections[anId].isSet = false;
				mySections[anId].Value = 0;
			}
			else
				mySections[anId].Value = 1;
		}


		protected void SetSelection(SectionID theSection, bool theState)
		{
			// Passes the value 1 for true and 0 for false.
			if(theState)
			{
				SetSelection(theSection, theState, 1);
				return;
			}
			
			SetSelection(theSection, theState, 0);
		}


		protected void EnableAndSetSelection(SectionID theSection, bool theState)
		{
			if(theState)
			{
				EnableAndSetSelection(theSection, theState, 1);
				return;
			}
			
			EnableAndSetSelection(theSection, theState, 0);
		}


		protected void SetSelection(SectionID theSection, bool theState, double theValue)
		{
			int anId;

			anId = GetSectionID(theSection);

			if (anId == 2000) return;

			// Raises the value event, then mirrors the state and value into the array; the enabled
			// flag is untouched.
			ChangeControlValue(new Object(), new GuiEventArgs(anId, theState, theValue));

			mySections[anId].isSet = theState;
			mySections[anId].Value = theValue;
		}


		protected void EnableAndSetSelection(SectionID theSection, bool theState, double theValue)
		{
			int anId;

			anId = GetSectionID(theSection);

			if (anId == 2000) return;

			// Enabled and set flags both take theState, and both the shape and the value of the
			// control are updated.
			ChangeControlShape(new Object(), new IdAndBoolEventArgs(anId, theState));
			ChangeControlValue(new Object(), new GuiEventArgs(anId, theState, theValue));

			mySections[anId].isEnabled = theState;
			mySections[anId].isSet = theState;
			mySections[anId].Value = theValue;
		}


		protected void EnableAndSetTimer(SectionID theSection, int theSeconds)
		{
			int anId = GetSectionID(theSection);

			if (anId == 2000) return;

			// The sign chooses the case: a positive count sends that many seconds and enables and
			// sets the section; zero or a negative count sends the absolute value and disables it,
			// so -5 sends 5.
			if (theSeconds > 0)
			{
				SendSetTimer(new Object(), new UserDataEventArgs(anId, theSeconds));

				EnableAndSetSelection(theSection, true);
			}
			else
			{
				SendSetTimer(new Object(), new UserDataEventArgs(anId, -theSeconds));

				EnableAndSetSelection(theSection, false);
			}
		}


        /// <summary>
        /// Änderung nach Sections Id (und nicht SectionID)
        /// </summary>
        /// <param name="theID">Id</param>
		protected void ChangeSectionById(int theID, bool theState, double theValue)
		{
			// Matches on the Id field, changes every matching descriptor, and raises no events, so
			// the UI controls are not updated.
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].Id != theID)
					continue;

				mySections[i].isSet = theState;
				mySections[i].Value = theValue;
			}
		}


		protected void DisableChapter(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter)
					continue;

				// Each section goes through EnableSelection, so its control is disabled and its
				// value cleared.
				EnableSelection(mySections[i].section, false);
			}
		}


		protected void DisableNoneAvailableTools(ChapterID theChapter)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter)
					continue;

				// Sections listed in myExistingSections keep their current state; only the others
				// are disabled.
				if (isSectionExisting(mySections[i].section))
					continue;

				EnableSelection(mySections[i].section, false);
			}
		}

		private int GetSectionID(SectionID theSection)
		{
			for (int i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].section != theSection)
					continue;

				return mySections[i].Id;
			}

			return 2000;
		}

		protected SectionID GetSectionIdByIndex(int theIndex)
		{
			// An out-of-range index gives UNDEFINED, which differs from None.
			if (theIndex < 0 || theIndex >= mySectionCount)
				return SectionID.UNDEFINED;

			return mySections[theIndex].section;
		}

		#endregion

		protected string GetOptionString(ChapterID theChapter)
		{
			string retval = "";
			int i;

			for (i = 0; i < mySectionCount; i++)
			{
				if (mySections[i].chapter != theChapter)
					continue;

				if (!mySections[i].isSet)
					continue;

				// Each set section adds its enum name, a numbered one also adds WZ_OPTION_NUMERIC
				// and its value, then a colon. Example: a set plain section followed by a numbered
				// one holding 2.5 gives the first name, a colon, the second name,
				// WZ_OPTION_NUMERIC and 2.5. The trailing colon is trimmed, and no set sections
				// gives an empty string.
				retval += mySections[i].section.ToString();

				if(mySections[i].Type == SectionType.Numbered)
				{
					retval += Constants.WZ_OPTION_NUMERIC +
					            mySections[i].Value;
				}

				retval += ':';
			}

			return retval.TrimEnd(':');
		}


		protected void SetOptionViaString(ChapterID theChapter, string theOptions)
		{
			string[] anOptionArray;
			int i;

			// Clears every section of the chapter first, so a null string leaves the chapter with
			// nothing selected.
			for (i = 0; i < mySections.Length; i++)
			{
				if (mySections[i].chapter != theChapter)
					continue;

				SetSelection(mySections[i].section, false, 0);
			}

			if (theOptions == null)
				return;

			anOptionArray = theOptions.Split(':');

			foreach (string aPartialString in anOptionArray)
			{
				string[] aSplitString;
				SectionID aTempSectionDescriptor;
				double aTempValue;

				// The part before '=' is the section name; only a numbered section with exactly
				// two parts takes the part after as its value, and every other entry uses 1.
				aSplitString = aPartialString.Split('=');

				int anIndicatorLength = aSplitString.GetLength(0);
                    
				if (anIndicatorLength <= 0)
					continue;

				if (aSplitString[0] == string.Empty)
					continue;

				aTempValue = 1;

				aTempSectionDescriptor = ParseSectionIDs(aSplitString[0]);

				if (aTempSectionDescriptor == SectionID.UNDEFINED)
					continue;

				// A parsed name missing from mySections makes GetSectionID return 2000; such
				// entries are skipped.
				int aSecId = GetSectionID(aTempSectionDescriptor);

				if (aSecId == 2000)
					continue;

				if (mySections[aSecId].Type == SectionType.Numbered &&
					anIndicatorLength == 2)
				{
					// Double.Parse throws on text that is not a number, which ends the processing
					// of the remaining entries.
					aTempValue = Double.Parse(aSplitString[1].Trim());
				}

				// Each recognized entry is enabled as well as selected.
				EnableAndSetSelection(aTempSectionDescriptor, true, aTempValue);
			}
		}


		protected void AddOptionViaString(ChapterID theChapter, string theOptions)
		{
			string[] anOptionArray;
			SectionDescriptor aNewSection;

			if(string.IsNullOrEmpty(theOptions))
				return;
            
			anOptionArray = theOptions.Split(':');

			foreach (string aSubString in anOptionArray)
			{
				if(aSubString.Trim() == "")
					continue;

				// Each non-blank entry becomes a set, not-enabled descriptor whose Id is its
				// position in myExistingSections; the whole entry is parsed without splitting at
				// '=', and names that cannot be parsed are stored as UNDEFINED.
				aNewSection = new SectionDescriptor();

				aNewSection.chapter = theChapter;
				aNewSection.Id = myExistingSections.Count;
				aNewSection.isSet = true;
				aNewSection.isEnabled = false;
				aNewSection.Name = "";

				aNewSection.section = ParseSectionIDs(aSubString);

				myExistingSections.Add(aNewSection);
			}
		}

		
		protected void ClearOptionsViaString()
		{
			myExistingSections.Clear();
		}

		protected SectionID ParseSectionIDs(string theSection)
		{
			string S;
			SectionID aReturnValue;

			// Replaces the WZ_OPTION_* constants with single-letter enum names before parsing; any
			// other text passes through unchanged.
			switch (theSection)
			{
				case Constants.WZ_OPTION_FALSE:
				{
				theSection = "A";
					break;
				}

				case Constants.WZ_OPTION_TRUE:
				{
					theSection = "B";
					break;
				}

				case Constants.WZ_OPTION_MILLING:
				{
					theSection = "N";
					break;
				}

				case Constants.WZ_OPTION_INV_MILLING:
				{
					theSection = "J";
					break;
				}

				case Constants.WZ_OPTION_VISION:
				{
					theSection = "O";
					break;
				}

				default:
				{
					break;
				}
			}

			S = theSection.Trim();
            
            aReturnValue = SectionID.UNDEFINED;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text; any failure is
                // swallowed, so the result stays UNDEFINED.
                aReturnValue = (SectionID)Enum.Parse(typeof(SectionID), S);
            }
            catch { 
                }
            return aReturnValue;
		}

		#endregion

		#region $Header:: public               Date       Author  Description     $

		public System.Collections.ArrayList theSectionsAsArrayList
		{
			set
			{
				// Replaces the previous array with the entries cast to SectionDescriptor, and sets
				// the count afterwards.
				int aNumberOfItems = value.Count;
				int i;

				mySections = new SectionDescriptor[aNumberOfItems];

				for (i = 0; i < aNumberOfItems; i++)
				{
					mySections[i] = (SectionDescriptor)value[i];
					myLastChapter = mySections[i].chapter;
				}

				mySectionCount = aNumberOfItems;
			}
			get
			{
				// Returns a new ArrayList on each read, which is empty before any assignment.
				return mySections == null ? new System.Collections.ArrayList() : new System.Collections.ArrayList(mySections);
			}
		}

        #endregion

		#region WizClass callbacks

		/// <summary>
		/// The operation lifecycle overrides do nothing at this level.
		/// </summary>
		protected override void startOperation() { }

		protected override void stopOperation() { }

		protected override void abortOperation() { }

		protected override void commitOperation() { }

		protected override void resumeOperation() { }

		protected override void suspendOperation() { }

		#endregion

	}

	#endregion
}

#endregion
