/*
 * Saves and restores the active tool's state in the machine's flash counters, and decides at
 * restore time whether to trust those counters, the restore file or the XML held in machine
 * memory. Each value is packed into an unsigned counter: 0 is reserved for "not set", and real
 * values get a +1 or +10 offset plus fixed scaling. GetToolInfo drives the restore: ReadInfo
 * checks the Checksum counter and decodes the rest, getToolInfoFromXmlInMachine is the fallback,
 * and checkClampState finally brings the clamp into a safe state. WriteInfo is the reverse path,
 * writing the tool exchange's restore configuration counter by counter.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage {
  internal class ToolInfoIO_SMCU4 {
    protected const uint OffsetStoringToolHolder = 1 * 256 * 256 * 256;
    protected const uint OffsetStoringToolType = 1 * 256 * 256;
    protected const uint OffsetStoringAdjustedWidth = 1 * 256 * 256;
    /// <summary>
    /// Shifts the adjusted height up by 100 before it is scaled by 1000, so negative heights still
    /// give a positive counter value.
    /// </summary>
    protected const double OffsetConvertingAdjustedHeightPositive = 100.0;

    /// <summary>
    /// Controller through which all flash, file, axis and pen access goes; WriteInfo returns
    /// APERR_NOT_YET_INITIALIZED when it is null.
    /// </summary>
    private GALDELIO.Machines.Pritalio.Machine.PritalioController m_Pritalio;
    internal GALDELIO.Machines.Pritalio.Machine.PritalioController Pritalio {
      set { m_Pritalio = value; }
      get { return m_Pritalio; }
    }

    //+ ----------------------------------------------------------------------------------------
    //+ Function:     ToolInfoIO_SMCU4
    //+ Description:  Construktor
    //+ Creation:     19.02.2011
    //+ Modification: 
    //+               
    //+ Parameters:   thePritalio                         !  i   ! Direct reference to the object where it should be created 
    //+ ----------------------------------------------------------------------------------------
    internal ToolInfoIO_SMCU4(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio) {
      m_Pritalio = thePritalio;
    }

    //+----------------------------------------------------------------------------------------
    //+ Funktion:     ReadInfo
    //+ Beschreibung:  Liest die Werkzeugdaten und die Restorewahrscheinlichkeit aus dem Hardwarecounter wieder aus
    //+ Erstellung:   22.02.2011
    //+ Modifikation: 
    //+ Parameter:    theConfiguration                    !    o!                                  !
    //+               isDataFound                         !out ! true, falls existierende Daten?   !
    //+ Rückgabe :    Resultat                                                      
    //+----------------------------------------------------------------------------------------
    internal GALDELIO.Core.Client.IContracts.Enumerations.Result ReadInfo(out RestoreConfiguration theConfiguration, out bool isDataFound) {
      uint aValue;

      // The Checksum counter is read first, and the other counters are decoded only when it holds
      // a nonzero value.
      var aResult = m_Pritalio.FlashMemory.GetCounter(Counters.Checksum, out aValue);
      if(aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK){
        isDataFound = false;
        theConfiguration = null;
        return aResult;
      }
      
      // A zero checksum means nothing was stored: success is returned with no configuration and
      // isDataFound false, which sends GetToolInfo to the XML and restore-file fallback.
      if (aValue == 0) {
        isDataFound = false;  //Kein Daten in Flash
        theConfiguration = null;
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;        
      }

      // The checksum is copied onto the decoded configuration so GetToolInfo can compare it with
      // the two LifeTimeCounter_SMCU4 constants or with the restore file.
      aResult = readToolInfoFromCounter(out theConfiguration, out isDataFound);
      if (theConfiguration != null) {
        theConfiguration.Checksum = aValue;
      }

      return aResult;
    } //funktion ReadInfo

    //+----------------------------------------------------------------------------------------
    //+ Funktion:      GetToolInfo
    //+ Beschreibung:  wenn vorhanden aus dem Speicher holen, wenn nicht zurück erzwingen
    //+ Erstellung:    05.02.2007
    //+ Modifikation:
    //+ Parameter:     theConfiguration                    !    o!   ! Klasse holt die Konfigurations-Info Werten.   !
    //+ Rückgabe :     Resultat
    //+----------------------------------------------------------------------------------------
    internal GALDELIO.Core.Client.IContracts.Enumerations.Result GetToolInfo(ref RestoreConfiguration theConfiguration) {
      try {
        string aRestoreFileName = m_Pritalio.ToolController.RestoreFileName;

        // AddPathInformation takes the name by reference, so File.Exists and readRestoreFile below
        // work on the adjusted path.
        m_Pritalio.AddPathInformation(ref aRestoreFileName);

        bool isDataFound;

        // Three outcomes are handled: a failed flash read, a successful read with no usable data,
        // and data with a nonzero checksum that still has to be judged.
        var aResultFirstCall = ReadInfo(out theConfiguration, out isDataFound);
        if (aResultFirstCall != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK){
          // After a failed counter read, whatever the XML or the file yields is marked unsafe. The
          // string "----deleted-----" is then written to machine memory, and the controller's
          // exchange state and restore config are updated from it before the fallback's own result
          // is checked.
          var aResultSecondCall = getToolInfoFromXmlInMachine(ref theConfiguration, aRestoreFileName, ref isDataFound);
          if (theConfiguration != null) {
            //invalid ==> make not trustable in the future
            markAsUnsafe(ref theConfiguration);
            //update flash counter
            m_Pritalio.FlashMemory.WriteRestoreInformationToMachineMemory("----deleted-----");
            m_Pritalio.ToolController.ToolExchangeState = theConfiguration.ToolExchangeState;
            m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
          }
          if (aResultSecondCall != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
              return aResultSecondCall;
        }else if((!isDataFound) || (theConfiguration == null) || (theConfiguration.Checksum == 0)){
          //there is no true information (neither in machine nor in file)
          var aResultSecondCall = getToolInfoFromXmlInMachine(ref theConfiguration, aRestoreFileName, ref isDataFound);
          if (aResultSecondCall == GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) {
            //update flash counter
            m_Pritalio.FlashMemory.WriteRestoreInformationToMachineMemory("----deleted-----");
            m_Pritalio.ToolController.ToolExchangeState = theConfiguration.ToolExchangeState;
            m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
          }
          if (aResultSecondCall != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
            return aResultSecondCall;
        }else{
          // A checksum matching either LifeTimeCounter_SMCU4 constant means the counter values are
          // used as they are, without opening the restore file.
          if( ((System.UInt64)theConfiguration.Checksum == Auxiliaries.LifeTimeCounting.LifeTimeCounter_SMCU4.ChecksumAllOk) ||
              ((System.UInt64)theConfiguration.Checksum == Auxiliaries.LifeTimeCounting.LifeTimeCounter_SMCU4.ChecksumToolInfoOnly)){
                //in this case the stored values can be trusted in every case
                theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Counter;
          }else{
            //checksum is for checking the consistency to the restorefile
            RestoreConfiguration aCopyOfTheConfiguration;
            // Any other checksum ties the counters to the restore file: the file must read
            // successfully and carry the same checksum before its contents are used.
            bool aResult = RestoreConfiguration.readRestoreFile(aRestoreFileName, m_Pritalio, out aCopyOfTheConfiguration);
            if ((!aResult) || (aCopyOfTheConfiguration == null) || (aCopyOfTheConfiguration.Checksum != theConfiguration.Checksum)) {
              markAsUnsafe(ref theConfiguration);

              // On an auto-tool-exchange Pritalio_SMCU4 the state is forced to
              // InMagazineWithClampClosed, so checkClampState runs CreateSafeStateForClamp and
              // clears the tool data.
              if (m_Pritalio.HasAutoToolExchange && 
                 (m_Pritalio is GALDELIO.Machines.Pritalio.Machine.Pritalio_SMCU4))
              {
                theConfiguration.ToolExchangeState = GALDELIO.Machines.Pritalio.ToolExchangeState.InMagazineWithClampClosed;
              }
              theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.CounterWithIncorrectChecksum;
            } else {
              //trust the restore file
              theConfiguration = aCopyOfTheConfiguration;
              theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.FileWithCorrectChecksum;
            }
          }
        }

        // Every path that did not return early ends here, so a null configuration becomes
        // APERR_RESTORE_TOOL_POSITION and the clamp is checked after each restore.
        return checkClampState(theConfiguration);
      } catch (System.Exception e) {
        // Any exception is shown to the user through the main form and reported as
        // APERR_RESTORE_TOOL_POSITION instead of propagating.
        m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, e);
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_RESTORE_TOOL_POSITION;
      }
    }//funktion GetToolInfo

    //+----------------------------------------------------------------------------------------
    //+ Funktion:      checkClampState
    //+ Beschreibung:
    //+ Erstellung:    19.08.2013
    //+ Modifikation:
    //+ Parameter:     theConfiguration                    !    o - Info from flash or variable !
    //+ Rückgabe:      Resultat
    //+----------------------------------------------------------------------------------------
    private GALDELIO.Core.Client.IContracts.Enumerations.Result checkClampState(RestoreConfiguration theConfiguration) {
      // Without a configuration the clamp state cannot be judged, so this counts as a failed
      // restore.
      if (theConfiguration == null)
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_RESTORE_TOOL_POSITION;

      // Only auto-tool-exchange machines of type Pritalio_SMCU4 get clamp handling; all others
      // succeed with the configuration unchanged.
      if ((!m_Pritalio.HasAutoToolExchange) ||
          (!(m_Pritalio is GALDELIO.Machines.Pritalio.Machine.Pritalio_SMCU4)))
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;

      if (theConfiguration.ToolExchangeState==ToolExchangeState.InMagazineWithClampClosed){
        // With the clamp closed in the magazine, success of CreateSafeStateForClamp clears the
        // tool data (id 0, type UNKNOWN, no adjusted height), sets SAFE and saves. On failure
        // nothing is changed and an error is returned.
        var aResult=m_Pritalio.CreateSafeStateForClamp();
        if (aResult==GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK){
          theConfiguration.ToolExchangeState=ToolExchangeState.SAFE;
          theConfiguration.ActiveToolAdjustedHeight=0;
          theConfiguration.ActiveToolAdjustedHeightSpecified=false;
          theConfiguration.ActiveToolId=0;
          theConfiguration.ToolType=PritalioToolType.UNKNOWN;
          m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
          return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
        }
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_RESTORE_TOOL_POSITION;
      }else if (theConfiguration.ToolExchangeState==ToolExchangeState.InMagazineWithClampOpen){
        // With the clamp open, a Z axis reference move must succeed before the state becomes SAFE
        // and is saved; the move's result is returned either way.
        var aResult=m_Pritalio.ZAxis.MoveToReference();
        if (aResult==GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK){
          theConfiguration.ToolExchangeState=ToolExchangeState.SAFE;
          m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
        }
        return aResult;   //if it fails, i.e., COM port not open --OK
      }
      // Any other exchange state needs no action.
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }

    //+----------------------------------------------------------------------------------------
    //+ Funktion:      markAsUnsafe
    //+ Beschreibung:
    //+ Erstellung:    19.08.2013
    //+ Modifikation:
    //+ Parameter:     theConfiguration                    !    o   ! Klasse holt die Konfigurations-Info Werten. !
    //+----------------------------------------------------------------------------------------
    private void markAsUnsafe(ref RestoreConfiguration theConfiguration) {
      // Sets the adjustment values to the same sentinels readAdjustInfo gives for a zero counter
      // (-1.0 for distance, width and depth, -9999.0 for the offset) and drops the adjusted
      // height. Tool id, type and exchange state are left as they are.
      theConfiguration.TypeOfRestoring=RestoreConfiguration.RestoredFrom.Unknown;
      theConfiguration.ActiveToolAdjustedHeightSpecified=false;
      theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = -1.0;
      theConfiguration.CurrentAdjustedWidth_mm = -1.0;
      theConfiguration.CurrentAdjustedDepth_mm = -1.0;
      theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = -9999.0;
    }

    //+----------------------------------------------------------------------------------------
    //+ Funktion:     WriteInfo
    //+ Beschreibung:  Schreibt die Restoreinfo in den Hardwarecounter
    //+ Erstellung:    05.02.2007
    //+ Modifikation:
    //+ Rückgabe :     Resultat
    //+----------------------------------------------------------------------------------------
    internal GALDELIO.Core.Client.IContracts.Enumerations.Result WriteInfo() {
      // Returns before any counter is touched if no controller is set.
      if (m_Pritalio == null) 
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_NOT_YET_INITIALIZED;

      RestoreConfiguration aToolConfigurationToStore;
      // The tool exchange's current restore configuration is the source; if it cannot be fetched,
      // nothing is written.
      var aResult = m_Pritalio.ToolController.ToolExchange.GetRestoreConfig(out aToolConfigurationToStore);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = writeToolInfoToCounter(aToolConfigurationToStore);
      // The restore config is saved only after every counter write succeeded.
      if (aResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
      
      return aResult;
    }

    //+----------------------------------------------------------------------------------------
    //+ Funktion:       writeToolInfoToCounter
    //+ Beschreibung:   writes the info to the flash counters
    //+ Erstellung:     16.02.2011
    //+ Modifikation:   
    //+ Parameter:      theConfiguration                    !    o! Klasse für die Konfigurations-Infowerten !   
    //+ Rückgabe :      Resultat
    //+ -----------------------------------------------------------------------------------------
    private GALDELIO.Core.Client.IContracts.Enumerations.Result writeToolInfoToCounter(RestoreConfiguration theConfiguration) {
      // Counters are written in a fixed order and writing stops at the first failure; counters
      // already written keep their new values.
      var aResult = writeToolHolderTypeInfo(theConfiguration);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = writeAdjustInfo(theConfiguration);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = writeAdjustedHeight(theConfiguration);
      return aResult;
    }//funktion writeToolInfoToCounter

    //+----------------------------------------------------------------------------------------
    //+ Funktion:     readToolInfoFromCounter
    //+ Beschreibung: liest die Infos aus dem Mikrochip aus 
    //+ Erstellung:   16.02.2011
    //+ Modifikation:
    //+ Parameter:    theConfiguration                    !  o !                                  !
    //+               isDataFound                         !out !                                  !  
    //+ Rückgabe :    Resultat
    //+----------------------------------------------------------------------------------------
    private GALDELIO.Core.Client.IContracts.Enumerations.Result readToolInfoFromCounter(out RestoreConfiguration theConfiguration, out bool isDataFound) {
      // A fresh configuration is filled by three readers in turn. Any failure discards it and
      // reports no data, so callers get either a fully read configuration or null.
      theConfiguration = new RestoreConfiguration();
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult;

      aResult = readToolHolderType(ref theConfiguration);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) {
        isDataFound = false;
        theConfiguration = null;
        return aResult;
      }

      aResult = readAdjustInfo(ref theConfiguration);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) {
        isDataFound = false;
        theConfiguration = null;
        return aResult;
      }

      aResult = readAdjustedHeightInfo(ref theConfiguration);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) {
        isDataFound = false;
        theConfiguration = null;
        return aResult;
      }


      isDataFound = true;
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }//funktion readToolInfoFromCounter

    private GALDELIO.Core.Client.IContracts.Enumerations.Result writeAdjustedHeight(RestoreConfiguration theConfiguration) {
      uint newValue;
      double offsetConvertingAdjustedHeightValue;
      // A null configuration or an unspecified height stores 0. Otherwise the value is 1 +
      // (uint)(1000 * (100 + height)); for example, a height of 2.5 gives 1 + 102500 = 102501.
      if ((theConfiguration != null) && (theConfiguration.ActiveToolAdjustedHeightSpecified)) {
        
        offsetConvertingAdjustedHeightValue = 1000.0 * (OffsetConvertingAdjustedHeightPositive + theConfiguration.ActiveToolAdjustedHeight);
        newValue = 1 + (uint)offsetConvertingAdjustedHeightValue;
      } else {
        newValue = 0;
      }

      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.FlashMemory.SetCounter(Counters.AdjustedHeight, newValue);
      if (aResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_FWP_WRONG_VALUE) // no very nice, but probaly no other system to find out the stored value
        aResult = m_Pritalio.FlashMemory.SetCounter(Counters.AdjustedHeight, 0);  //if versionnumber ist not set ==> try set to zero

      // When the retry ran, its result is returned, so storing 0 in place of the height still
      // counts as success.
      return aResult;
    }

    private GALDELIO.Core.Client.IContracts.Enumerations.Result readAdjustedHeightInfo(ref  RestoreConfiguration theConfiguration) {
      uint aValue;
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.FlashMemory.GetCounter(Counters.AdjustedHeight, out aValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;
      // 0 means no height was stored and clears the specified flag. Any other value v decodes as
      // 0.001 * (v - 1) - 100, so 102501 gives 2.5.
      if (aValue == 0) {
        theConfiguration.ActiveToolAdjustedHeight = 0;
        theConfiguration.ActiveToolAdjustedHeightSpecified = false;
      } else {
        theConfiguration.ActiveToolAdjustedHeight = 0.001 * (aValue - 1) - OffsetConvertingAdjustedHeightPositive;
      }

      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }

    private GALDELIO.Core.Client.IContracts.Enumerations.Result writeAdjustInfo(RestoreConfiguration theConfiguration) {
      uint newDistanceValue = 0;
      uint newWidthValue = 0;
      uint newHeightValue = 0;
      uint newOffsetValue = 0;

      if (theConfiguration != null) {
        // Each value is written only when its ShouldSerialize method returns true; otherwise its
        // counter gets 0. Distance is stored as 1 + (uint)(10 * mm), width as 1 + (uint)(10000 *
        // mm), depth as 1 + (uint)(1000 * mm). The cast truncates, so a distance of 12.34 stores
        // 124 and reads back as 12.3.
        if ( theConfiguration.ShouldSerializeLastDistanceUsedForMillingDepthAdjustment_mm() )
          newDistanceValue = 1 + (uint)(10.0 * theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm);

        if (theConfiguration.ShouldSerializeCurrentAdjustedWidth_mm())
          newWidthValue = 1 + (uint)(10000.0 * theConfiguration.CurrentAdjustedWidth_mm);

        if (theConfiguration.ShouldSerializeCurrentAdjustedDepth_mm())
          newHeightValue = 1 + (uint)(1000.0 * theConfiguration.CurrentAdjustedDepth_mm);

        // The +250 shift keeps offsets down to -250 mm positive before the cast: -1.5 mm becomes 1
        // + 10000 * 248.5 = 2485001.
        if (theConfiguration.ShouldSerializeLastOffsetUsedForMillingDepthAdjustment_mm())
          newOffsetValue = 1 + (uint)(10000.0 * (theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm + 250.0));
      }


      //------- write counter ---------------------------
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult;

      // Write order is width, offset, depth, distance, stopping at the first failed counter.
      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastAdjustedWidth, newWidthValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.UsedOffsetOnRamp, newOffsetValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastAdjustedDepth, newHeightValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastUsedDistance, newDistanceValue);
      return aResult;
    }

    private GALDELIO.Core.Client.IContracts.Enumerations.Result readAdjustInfo(ref RestoreConfiguration theConfiguration) {
      uint distanceValue;

      // All four counters are read before the configuration is touched, so a failed read leaves it
      // unchanged.
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastUsedDistance, out distanceValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      uint widthValue;
      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastAdjustedWidth, out widthValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      uint heightValue;
      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastAdjustedDepth, out heightValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      uint offsetValue;
      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.UsedOffsetOnRamp, out offsetValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      // Each 0 becomes the same sentinel markAsUnsafe uses. Other values v reverse the write
      // scaling, so an offset counter of 2485001 gives 2485000 * 0.0001 - 250 = -1.5.
      if (distanceValue == 0)
        theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = -1.0;
      else
        theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = (distanceValue - 1) * 0.1;

      if (widthValue == 0)
        theConfiguration.CurrentAdjustedWidth_mm = -1.0;
      else
        theConfiguration.CurrentAdjustedWidth_mm = (widthValue - 1) * 0.0001;

      if (heightValue == 0)
        theConfiguration.CurrentAdjustedDepth_mm = -1.0;
      else
        theConfiguration.CurrentAdjustedDepth_mm = (heightValue - 1) * 0.001;

      if (offsetValue == 0)
        theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = -9999.0;
      else
        theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = (offsetValue - 1) * 0.0001 + -250.0;

      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }

    private GALDELIO.Core.Client.IContracts.Enumerations.Result writeToolHolderTypeInfo(RestoreConfiguration theConfiguration) {
      uint newHolderValue, newTypeValue, newStateValue;

      // Without a configuration the holder and state counters get 0 and the type counter 10, which
      // readToolHolderType decodes as tool id -1 and type value 0.
      if (theConfiguration==null){
        newHolderValue=0;
        newTypeValue=10;
        newStateValue=0;
      }else{
        // Tool ids are stored +1 and clamped at 0, so id -1 or lower stores 0 and id 3 stores 4.
        // The type is stored +10, and the exchange state as its plain enum value.
        newHolderValue = (uint)System.Math.Max(0, theConfiguration.ActiveToolId +1); 
        newTypeValue = 10 + (uint)theConfiguration.ToolType;
        newStateValue = (uint)theConfiguration.ToolExchangeState;
      }
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolHolder, newHolderValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolType, newTypeValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolExchangeState, newStateValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      // The depth limiter state comes from the pen, not the configuration: ON is stored as 2, OFF
      // as 1 and any other state as 0.
      uint aAdjustmentStateValue = 0;
      if (m_Pritalio.Pen.IsDepthLimiterMounted == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.TRIPLESTATE_ON)
        aAdjustmentStateValue = 2;
      else if (m_Pritalio.Pen.IsDepthLimiterMounted == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.TRIPLESTATE_OFF)
        aAdjustmentStateValue = 1;

      aResult = m_Pritalio.FlashMemory.SetCounter(Counters.DepthLimiterState, aAdjustmentStateValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }

    private GALDELIO.Core.Client.IContracts.Enumerations.Result readToolHolderType(ref RestoreConfiguration theConfiguration) {
      uint newStateValue;
      uint holderValue;
      uint typeValue;
      uint depthLimiterState;

      // Exchange state, holder, type and limiter counters are all read before anything is changed.
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolExchangeState, out newStateValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolHolder, out holderValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolType, out typeValue);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      aResult = m_Pritalio.FlashMemory.GetCounter(Counters.DepthLimiterState, out depthLimiterState);
      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK)
        return aResult;

      // For a pen that does not support removing the depth limiter, the counter is ignored and
      // state 1 (OFF) is used.
      if (!m_Pritalio.Pen.SupportsRemovingDepthLimiter)
        depthLimiterState = 1;

      // Unlike the other values, the limiter state is written straight to the pen as a side effect
      // of reading; 0 or any unknown value becomes TRIPLESTATE_INVALID.
      switch (depthLimiterState) {
        case 1:
          m_Pritalio.Pen.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.TRIPLESTATE_OFF;
          break;
        case 2:
          m_Pritalio.Pen.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.TRIPLESTATE_ON;
          break;
        default:
          m_Pritalio.Pen.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.TRIPLESTATE_INVALID;
          break;
      }

      // Reverses the write offsets: holder 0 gives tool id -1, holder 4 gives id 3, and type 10
      // gives type value 0.
      theConfiguration.ActiveToolId = -1 + (int)holderValue;
      theConfiguration.ToolType = (GALDELIO.Machines.Pritalio.PritalioToolType)(-10 + typeValue);
      theConfiguration.ToolExchangeState = (GALDELIO.Machines.Pritalio.ToolExchangeState)(int)newStateValue;
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
    }

    //+----------------------------------------------------------------------------------------
    //+ Funktion:      getToolInfoFromXmlInMachine
    //+ Beschreibung:
    //+ Erstellung:    28.06.2011
    //+ Modifikation:
    //+ Paramter:      theConfiguration                    !    o ! Klasse holt die Konfigurations-Infowerten !
    //+                 aRestoreFileName                    ! i  !   
    //+ Rückgabe :     Resultat
    //+----------------------------------------------------------------------------------------
    private GALDELIO.Core.Client.IContracts.Enumerations.Result getToolInfoFromXmlInMachine(ref RestoreConfiguration theConfiguration, string aRestoreFileName, ref bool isDataFound) {
      try {
        // The XML in machine memory is read first and overwrites both the configuration and
        // isDataFound passed in; the restore file, if present, then decides what is kept.
        var aResultXml = m_Pritalio.FlashMemory.ReadRestoreInformationFromMachine(out theConfiguration, out isDataFound);

        if (System.IO.File.Exists(aRestoreFileName)) {//nicht "= null" oder nicht "Empty" sondern so, sonst evtl. ObjectDisposedException
          RestoreConfiguration aRestoreConfigurationFromFile;
          bool aResultXmlFile
            = RestoreConfiguration.readRestoreFile(aRestoreFileName, m_Pritalio, out aRestoreConfigurationFromFile);

          // If neither source gave a configuration, a blank one in InMagazineWithClampClosed is
          // made, so on an auto-tool-exchange SMCU4 machine checkClampState drives the clamp safe
          // and clears the tool data.
          if ((!aResultXmlFile) && (theConfiguration == null)) {
            //no idea what to do ==> to tell to user that something is wrong
            theConfiguration = new RestoreConfiguration();
            theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
            theConfiguration.ActiveToolAdjustedHeightSpecified=false;
            theConfiguration.ToolExchangeState = GALDELIO.Machines.Pritalio.ToolExchangeState.InMagazineWithClampClosed;
          } else if (aRestoreConfigurationFromFile != null) {
            //prefer Info from File
            if (m_Pritalio.PritalioSettings.MemoryAddressForToolState == -2) {
              // With MemoryAddressForToolState equal to -2, the file's configuration is taken
              // without looking at the machine-memory result.
              theConfiguration = aRestoreConfigurationFromFile;
              theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.File;
            } else if ((aResultXml != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) ||
                         (!isDataFound)) {
              // When machine memory failed or held nothing, the file's configuration is used, but
              // its adjusted height is not trusted.
              theConfiguration = aRestoreConfigurationFromFile;
              theConfiguration.ActiveToolAdjustedHeightSpecified=false;
              theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.File;
            } else {
              // When both sources have data, the machine-memory configuration is kept; it changes
              // only when the file says InMagazineWithClampClosed, and is then tagged Flash.
              if (aRestoreConfigurationFromFile.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed) {
                theConfiguration.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
                theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Flash;
              }
            }
          } else if ((aResultXml != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) ||
                       (!isDataFound)) {
            // If the file exists but gave no configuration and the machine-memory read failed or
            // was empty, the height is dropped and the result is tagged Unknown.
            theConfiguration.ActiveToolAdjustedHeightSpecified=false;
            theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
          }
        } else if ((aResultXml != GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK) ||
                   (!isDataFound)) {
          // With no restore file, a failed or empty machine-memory read gives a configuration
          // tagged Unknown; it is created in InMagazineWithClampClosed if none came back.
          if (theConfiguration == null) {
            theConfiguration = new RestoreConfiguration();
            theConfiguration.ToolExchangeState = GALDELIO.Machines.Pritalio.ToolExchangeState.InMagazineWithClampClosed;
          }
          theConfiguration.ActiveToolAdjustedHeightSpecified=false;
          theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
        }

        // Every handled path reports success here, even when the result is tagged Unknown; only an
        // exception returns APERR_RESTORE_TOOL_POSITION.
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.RESULT_OK;
      } catch (System.Exception e) {
        m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, e);
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.APERR_RESTORE_TOOL_POSITION;
      }
    }//funktion getToolInfoFromXmlInMachine

  }//class ToolInfoIO_SMCU4
}//namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
