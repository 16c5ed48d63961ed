/*
 * Drives the enabled, visible and image state of the positioning view's buttons and panels, and
 * keeps its list of process phases. Most enable setters combine the requested value with the block
 * mask in myIsAllEnableChangesBlocked: while a section's flag is set, its controls can still be
 * switched off, or kept on, but not switched on from off. IsManualMoveActive fans out into
 * IsZAllowed and IsPositioningEnabled, which in turn sets IsMouseMoverEnabled. The visibility,
 * IsOperating and IsMouseMoverActive setters marshal their work through InvokeIfRequired, while
 * the other setters touch their controls on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI.Properties;
using TD.SandDock;

namespace GALDELIO.Pritalio.UI
{
  public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
  {
    #region Locking

    /// <summary>
    /// Calls are counted so that nested locks toggle the sections only at the outer edges: with
    /// lock, lock, unlock, the toggle runs once when the counter goes from 0 to 1, and the sections
    /// stay toggled until the last unlock takes it from 1 to 0. Lock and unlock calls must
    /// therefore be balanced.
    /// </summary>
    public void LockPositioningView(Boolean theIsLocked)
    {
      if (theIsLocked)
      {
        myLockStackCounter++;
        if (myLockStackCounter == 1)
        {
          toggleAllSectionsAvailability();
        }
      }
      else
      {
        myLockStackCounter--;
        if (myLockStackCounter == 0)
        {
          toggleAllSectionsAvailability();
        }
      }
    }

    #endregion

    #region Visibility

    public bool IsCameraExistent
    {
      set
      {
        myCameraButton.InvokeIfRequired(new Action(() => myCameraButton.Visible = value));
      }
    }

    public bool IsMillDrillExistent
    {
      set
      {
        myMilDrillButton.InvokeIfRequired(new Action(() => myMilDrillButton.Visible = value));
      }
    }

    public bool IsLaserExistent
    {
      set
      {
        myDispenserOrLaserButton.InvokeIfRequired(new Action(() => myDispenserOrLaserButton.Visible = value));
      }
    }

    /// <summary>
    /// Shares myDispenserOrLaserButton with IsLaserExistent, so whichever of the two setters runs
    /// last decides the button's visibility.
    /// </summary>
    public bool IsDispenseHeadPossible
    {
      set
      {
        myDispenserOrLaserButton.InvokeIfRequired(new Action(() => myDispenserOrLaserButton.Visible = value));
      }
    }
    #endregion

    #region Properties

    public bool IsOperating
    {
      get
      {
        return myIsOperating;
      }
      set
      {
        // The field is assigned inside the marshalled action, together with the button state, so
        // both change on the control's thread.
        myCleanDispenserButton.InvokeIfRequired(new Action(() =>
        {
          myIsOperating = value;
          myCleanDispenserButton.Enabled = !value;
        }));
      }
    }

    public bool IsStartAllowed
    {
      set
      {
        // With Sections.Operating blocked and the button disabled, true leaves it disabled. With
        // the button enabled, true keeps it enabled, and false disables it in either case.
        myProcessAllButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.Operating) != Sections.Operating) || myProcessAllButton.Enabled);
        myProcessFollowingButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.Operating) != Sections.Operating) || myProcessFollowingButton.Enabled);
      }
    }

    public bool IsStopAllowed
    {
      set
      {
        myProcessStopButton.Enabled = value;
      }
    }

    public bool IsManualMoveActive
    {
      get
      {
        return myXYPositioning.Enabled;
      }
      set
      {
        myXYPositioning.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.XY_Positioning) != Sections.XY_Positioning) || myXYPositioning.Enabled);
        // The actions group has no block check, so it always follows the value directly.
        myActionsGroup.Enabled = value;
        IsZAllowed = value;
        IsPositioningEnabled = value;
      }
    }

    public bool IsPositioningEnabled
    {
      get
      {
        return IsMouseMoverEnabled;
      }
      set
      {
        IsMouseMoverEnabled = value;
        myPauseButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.XY_Positioning) != Sections.XY_Positioning) || myPauseButton.Enabled);
        myZeroButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.XY_Positioning) != Sections.XY_Positioning) || myZeroButton.Enabled);
        myHomeButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.XY_Positioning) != Sections.XY_Positioning) || myHomeButton.Enabled);
      }
    }

    public bool IsMouseMoverEnabled
    {
      get
      {
        return myMouseMoveButton.Enabled;
      }
      set
      {
        myMouseMoveButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.XY_Positioning) != Sections.XY_Positioning) || myMouseMoveButton.Enabled);
      }
    }

    public bool IsPenDownAllowed
    {
      set
      {
        myPenDownAllowed = value;
        // The head button also stays off while an operation is running. Disallowing pen-down
        // resets its image to head-up.
        myHeadUpDownButton.Enabled = value && !myIsOperating && (((myIsAllEnableChangesBlocked & Sections.WorkingHeadActions) != Sections.WorkingHeadActions) || myHeadUpDownButton.Enabled);
        if (!value)
        {
          myHeadUpDownButton.ThePushImage = ControlPush.PushImage.HeadMoveUp;
        }
      }
    }

    public Sections IsEnablingBlocked
    {
      set
      {
        myIsAllEnableChangesBlocked = value;
      }
    }

    public bool IsAutoFocusAllowed
    {
      set
      {
        // When Z positioning is disabled, a false value is ignored and the autofocus button keeps
        // its state. Enabling it also needs a connected camera, and a null anywhere in the
        // controller chain compares unequal to true, so the button is disabled.
        if (myZPositioning.Enabled || value)
        {
          myAutoFocusButton.Enabled = value && UILogicController.InstanceRP?.MachineControllerPritalio?.IsCameraConnected == true && ((myIsAllEnableChangesBlocked & Sections.Z_Positioning) != Sections.Z_Positioning || myAutoFocusButton.Enabled);
        }
      }
    }

    public double MaxZStep
    {
      get
      {
        return myMaxZStep;
      }
      set
      {
        myMaxZStep = value;
      }
    }

    public bool IsZAllowed
    {
      get
      {
        return myZPositioning.Enabled;
      }
      set
      {
        myZPositioning.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.Z_Positioning) != Sections.Z_Positioning) || myZPositioning.Enabled);
      }
    }

    public bool IsSpindleAllowed
    {
      set
      {
        // If the spindle button is hidden, nothing is done, not even storing mySpindleAllowed.
        if (mySpindleButton.Visible)
        {
          mySpindleAllowed = value;
          mySpindleButton.Enabled = value && (((myIsAllEnableChangesBlocked & Sections.WorkingHeadActions) != Sections.WorkingHeadActions) || mySpindleButton.Enabled);
        }
      }
    }

    public bool IsSpindleActive
    {
      set
      {
        if (false == value)
        {
          mySpindleButton.ThePushImage = ControlPush.PushImage.SpindleOff;
          return;
        }
        mySpindleButton.ThePushImage = ControlPush.PushImage.SpindleOn;
      }
    }

    public bool IsVacuumActive
    {
      set
      {
        if (false == value)
        {
          myVacuumButton.ThePushImage = ControlPush.PushImage.VacuumOff;
          return;
        }
        myVacuumButton.ThePushImage = ControlPush.PushImage.VacuumOn;
      }
    }

    public bool IsMouseMoverActive
    {
      get
      {
        // Counts both the MoveByMouse and MoveByMousePW images as active, although the setter only
        // ever writes MoveByMouse or MoveByMouseOff.
        return ((myMouseMoveButton.ThePushImage == ControlPush.PushImage.MoveByMouse) || (myMouseMoveButton.ThePushImage == ControlPush.PushImage.MoveByMousePW));
      }
      set
      {
        if (value)
        {
          myMouseMoveButton.InvokeIfRequired(new Action(() => myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMouse));
        }
        else
        {
          myMouseMoveButton.InvokeIfRequired(new Action(() => myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMouseOff));
        }
      }
    }
    #endregion

    #region Process Phase Handling

    public void AddPhase(PhaseDescriptorObject thePhaseObject)
    {
      // Duplicates are rejected through the list's Contains check, except for ID 1002, which may
      // be added any number of times.
      if (!myPhasesBox.Items.Contains(thePhaseObject) || thePhaseObject.ID == 1002)
      {
        myPhasesBox.Items.Add(thePhaseObject);
      }
    }

    public void AddLocalizablePhase(PhaseDescriptorObject thePhaseObject)
    {
      if (!myPhasesBox.Items.Contains(thePhaseObject) || thePhaseObject.ID == 1002)
      {
        // The phase is stored wrapped with its name and this form, and GetSelectedPhase unwraps it
        // again.
        myPhasesBox.Items.Add(new CProTranslatedItem<PhaseDescriptorObject>(thePhaseObject, thePhaseObject.Name, this));
      }
    }

    public void UpdatePhase(PhaseDescriptorObject thePhaseObject)
    {
      // Finds the existing entry through the list's equality check and replaces it with the new
      // instance. If no entry matches, nothing changes.
      int iD = myPhasesBox.Items.IndexOf(thePhaseObject);
      if (iD != -1)
      {
        myPhasesBox.Items[iD] = thePhaseObject;
      }
    }

    public void RemovePhase(int theID)
    {
      // Builds a probe object from the ID alone, so removal depends on how PhaseDescriptorObject
      // equality matches this probe. The loop repeats until no match is left, so every copy is
      // removed, including repeated entries.
      var databaseElement = new PhaseDescriptorObject(theID);
      while (myPhasesBox.Items.Contains(databaseElement))
      {
        myPhasesBox.Items.Remove(databaseElement);
      }
    }

    /// <summary>
    /// Returns the wrapped value for a translated item and the object itself for a plain phase. In
    /// every other case, including no selection, it returns null.
    /// </summary>
    public PhaseDescriptorObject GetSelectedPhase()
    {
      if (myPhasesBox.SelectedObject is CProTranslatedItem<PhaseDescriptorObject>)
      {
        return (myPhasesBox.SelectedObject as CProTranslatedItem<PhaseDescriptorObject>).Value;
      }
      else if (myPhasesBox.SelectedObject != null)
      {
        if (myPhasesBox.SelectedObject is PhaseDescriptorObject)
        {
          return myPhasesBox.SelectedObject as PhaseDescriptorObject;
        }
      }
      return null;
    }
    #endregion
  }
}
