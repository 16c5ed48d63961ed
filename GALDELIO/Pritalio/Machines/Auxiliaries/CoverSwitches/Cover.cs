/*
 * Decides whether the machine may run an operation by combining a cover check and a pressure
 * check. Each check lets an unreadable state through and is bypassed in development mode. Pressure
 * is cached in m_PressureState: GetPressureState returns the cached value unless a forced read is
 * requested or the state is UNKNOWN. Each successful machine read goes through
 * PressureStateChanged, which fires a pressure event only on a real change. When a check sees a
 * bad state from an unforced read, it reads once more before refusing.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
  [ComVisible(false)]
  public abstract class Cover : Cover2DBase
  {
    protected Cover(PritalioController thePritalio)
        : base(thePritalio)
    {
    }


    /// <summary>
    /// Null when the machine passed to the base is not a PritalioController.
    /// </summary>
    protected PritalioController m_Pritalio { get { return m_Machine as PritalioController; } }

    /// <remarks>
    /// Method for getting pressure state.
    /// </remarks>
    public Result GetPressureState(ref bool isPressureOK, bool theForceReadFromMachine)
    {
      Result anUmsetzStatus;

      // A cached LOW gives false and a cached OK gives true; an UNKNOWN cache always leads to a
      // machine read.
      if (!theForceReadFromMachine && m_PressureState != PressureState.UNKNOWN)
      {                                                                                //bekannten Status zurückgeben, ohne erneut zu lesen
        isPressureOK = (m_PressureState != PressureState.LOW);
        return Result.OK;
      }

      anUmsetzStatus = executeGetPressureState(ref isPressureOK);

      // Results other than OK and ERROR are passed back unchanged and leave the cache as it was.
      switch (anUmsetzStatus)
      {
        case Result.ERROR:
          // Clearing the cache makes the next unforced call read the machine again.
          m_PressureState = PressureState.UNKNOWN;
          break;
        case Result.OK:
          if (isPressureOK != false)
          {
            anUmsetzStatus = PressureStateChanged(PressureState.OK);
          }
          else
          {
            anUmsetzStatus = PressureStateChanged(PressureState.LOW);
          }
          break;
      }
      return anUmsetzStatus;
    }

    /// <remarks>
    /// Signals whether the pressure status has changed.
    /// </remarks>
    internal Result PressureStateChanged(PressureState theState)
    {
      // UNKNOWN is never stored here; the caller gets PRESSURESTABLE_ALREADY_SIGNALLED instead of
      // OK.
      if (theState == PressureState.UNKNOWN)
      {
        return Result.PRESSURESTABLE_ALREADY_SIGNALLED;
      }
      // Repeating the current state fires no event, so listeners see each change only once.
      if (m_PressureState != theState)
      {
        m_PressureState = theState;
        m_Pritalio.EventsAndMessages.firePressureEvent(theState);
      }
      return Result.OK;
    }

    #region Overridden methods from Cover.cs

    /// <remarks>
    /// This method is used to check if the machine is allowed to run an operation.
    /// </remarks>
    public override Result IsOperatonAllowed(bool theForceReadFromMachine)
    {
      Result aResultCover;

      // A forced read still runs both checks in development mode, though each helper then answers
      // OK whatever it reads.
      if (!theForceReadFromMachine && m_Pritalio.ApplicationMode == ApplicationMode.DEVELOPMENT)
      {
        return Result.OK;
      }

      aResultCover = checkCoverAllowed(theForceReadFromMachine);
      // A cover refusal wins over the pressure result; pressure is checked only when the cover
      // result is OK or ERROR.
      if (aResultCover != Result.OK && aResultCover != Result.ERROR)
      {
        return aResultCover;
      }

      var aResultPressure = checkPressureAllowed(theForceReadFromMachine);
      if (aResultPressure != Result.ERROR)
        return aResultPressure;

      return Result.OK;
    }

    /// <remarks>
    /// This method checks if the operation of the system is allowed
    /// in terms of pressure.
    /// </remarks>
    private Result checkPressureAllowed(bool theForceReadFromMachine)
    {
      bool anIsPressureOK = true;
      var aReturnValue = GetPressureState(ref anIsPressureOK, theForceReadFromMachine);

      if (aReturnValue == Result.ERROR)
      {
        return Result.OK;                                                     // wenn Pressure-Status nicht gelesen werden kann, dann laufe so weiter;
      }

      if (aReturnValue != Result.OK)
      {
        if (m_Pritalio.ApplicationMode == ApplicationMode.DEVELOPMENT)
        {
          return Result.OK;
        }
        return aReturnValue;
      }

      if (m_Pritalio.ApplicationMode == ApplicationMode.DEVELOPMENT)
      {
        return Result.OK;
      }

      if (anIsPressureOK)
      {
        return Result.OK;
      }

      // Example: with LOW cached, an unforced call first gets false without touching the machine.
      // If the forced re-read then returns OK with true, OK is stored, the event fires, and the
      // check passes.
      if (!theForceReadFromMachine)
      {
        aReturnValue = GetPressureState(ref anIsPressureOK, true);              //Sicherheitshalber Abfrage noch einmal direkt an der Maschine
        if (aReturnValue != Result.OK && aReturnValue != Result.ERROR)
        {
          return aReturnValue;
        }
      }

      // After a re-read that returned ERROR, the flag holds whatever that read left in it.
      if (!anIsPressureOK)
        return Result.PRESSURE_TOO_LOW;

      return Result.OK;
    }

    /// <remarks>
    /// This method checks if the operation of the system is allowed
    /// in terms of covers.
    /// </remarks>
    private Result checkCoverAllowed(bool theForceReadFromMachine)
    {
      CoverState aCoverState = new CoverState();
      Result aReturnValue;

      aReturnValue = GetCoverState(ref aCoverState, theForceReadFromMachine);

      // As with pressure, an unreadable cover state does not block the operation.
      if (aReturnValue == Result.ERROR)
      {
        return Result.OK;
      }

      if (aReturnValue != Result.OK)
      {
        if (m_Pritalio.ApplicationMode == ApplicationMode.DEVELOPMENT)
        {
          return Result.OK;
        }
        return aReturnValue;
      }

      if (m_Pritalio.ApplicationMode == ApplicationMode.DEVELOPMENT)
      {
        //im Entwicklermodus keine Prüfung
        return Result.OK;
      }

      if (aCoverState == CoverState.OK)
      {
        return Result.OK;
      }

      // While manual positioning is active, a cover that is not OK is tolerated.
      if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.MANUAL_POSITIONING))
      {
        return Result.OK;
      }

      if (!theForceReadFromMachine)
      {
        // Pending window messages are processed around a 5 ms pause before the second read, which
        // is again unforced.
        Application.DoEvents();
        Thread.Sleep(5);
        Application.DoEvents();
        aReturnValue = GetCoverState(ref aCoverState, false);                                  //Sicherheitshalber Abfrage noch einmal!
        if (aReturnValue != Result.OK && aReturnValue != Result.ERROR)
        {
          return aReturnValue;
        }
      }

      if (aCoverState == CoverState.OK)
      {
        return Result.OK;
      }
      // Any cover state other than OK that survives the re-read is reported as an opened front
      // cover.
      return Result.FRONT_COVER_OPENED;
    }
    #endregion
  }
}
