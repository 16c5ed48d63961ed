/*
 * Gives derived UI customization classes shared helpers over a preferences controller, an
 * operation tracker and a customized control, all passed to the constructor. Global settings live
 * in one MainDelimeter-separated string stored under the value 56 with a null first argument;
 * changeGlobaSettings rewrites one slot of it and getGlobalSetting parses one slot back as an
 * integer. The connection helpers bind ToolStripItems to the tracker according to their
 * CommandBinding, and the DisconnectFromTracker overloads undo that recursively through drop-down
 * children.
 */
namespace GALDELIO.Core.UI.Common
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using System.Drawing;
   using GALDELIO.Core.UI.Common.CoreResources;
   using GALDELIO.Core.IContracts;

   public class UICustomazationBase
   {
      public enum SymbolScaling { Small, Middle, Big };

      /// <summary>
      /// MainDelimeter separates the slots of the global settings string, while SecondaryDelimeter
      /// separates the operation mode numbers inside an OperationMode parameter.
      /// </summary>
      public const char MainDelimeter      = '|';
      public const char SecondaryDelimeter = '/';
      public static string CurrentLayoutName;
      public static string Separator;

      // Index numbers for settings
      protected const int GSIndex_ShowTooltips              = 0;           
      /// <summary>
      /// Slot positions within the global settings string, passed as theIndex to
      /// changeGlobaSettings and getGlobalSetting.
      /// </summary>
      protected const int GSIndex_Scaling                   = 1;
      protected const int GSIndex_ButtonStyle               = 2;
      protected const int GSIndex_ShowShortCutKeysOnTooltips = 3;
            
      private PreferencesController myPreferencesController;
      protected PreferencesController PrefController {get { return myPreferencesController;} }

      private OperationTracker myTracker;
      protected OperationTracker Tracker {get { return myTracker;} }

      private string myErrorMessage;
      public string ErrorMessage {get { return myErrorMessage;}  protected set { myErrorMessage = value;} }

      private Control myCustomizedForm;
      public Control CustomizedForm
      {
         get { return myCustomizedForm;}
         set 
         {            
            myCustomizedForm = value;
         }
      }

      public UICustomazationBase(PreferencesController thePrefController, OperationTracker theTracker, Control theForm)
      {
         this.myPreferencesController = thePrefController;
         this.myTracker               = theTracker;
         // Starts as an empty string rather than null, so readers can test it without a null
         // check.
         this.myErrorMessage          = String.Empty;
         this.CustomizedForm          = theForm;
      }

      #region images
      /// <summary>
      /// Maps scaling 0, 1 and 2 to square sizes of 16, 24 and 32. Any other value is written back
      /// through the ref parameter as Middle, so a caller passing 5 ends up holding 1 and gets
      /// 24x24.
      /// </summary>
      protected Size getSymbolSize(ref int theSymbolScaling)
      {
         // Defalt size is for middle-size
         Size[] aSymbolSize =
         {
            new Size (16,16),
            new Size (24,24),
            new Size (32,32)
         };

         if(theSymbolScaling < 0 || theSymbolScaling > 2)
            theSymbolScaling = ( int ) SymbolScaling.Middle;

         return aSymbolSize[theSymbolScaling];
      }
      #endregion images
      
      #region Preferences 
      /// <summary>
      /// Returns false without writing anything when no settings string is stored. Otherwise the
      /// value is always written back, but the result is true only when the slot's old text
      /// differed from theNewValue.
      /// </summary>
      protected bool changeGlobaSettings(int theIndex, string theNewValue)
      {
         bool aChangedFlag = false;
         if (!PrefController.IsValueFound(null, 56))
            return aChangedFlag;

         string aSettings = PrefController.GetStringValue(null, 56);
         int aNumOfItems = aSettings.Split(MainDelimeter).Length;

         if (aNumOfItems <= theIndex)
         {  
            // Pads with empty slots so that theIndex exists. For example, "1|0" has 2 items, and
            // index 3 appends 3 - 2 + 1 = 2 delimiters, giving "1|0||" with 4 items.
            aSettings += new string(MainDelimeter, (theIndex - aNumOfItems + 1));              
         }

         string[] aSettingsArray = aSettings.Split( MainDelimeter );
         if (aSettingsArray == null || aSettingsArray.Length <= theIndex)
            return aChangedFlag;

         if (aSettingsArray[theIndex] != theNewValue)
         {
            aChangedFlag = true;
         }
         aSettingsArray[theIndex] = theNewValue;      

         // Rebuilds the string by appending a delimiter after every item. The trailing delimiter
         // is then removed, so the slot count is kept.
         aSettings = String.Empty;
         foreach (string aItem in aSettingsArray)
         {
            aSettings += aItem;
            aSettings += MainDelimeter;
         }

         if (!String.IsNullOrEmpty(aSettings))
            aSettings = aSettings.Remove(aSettings.Length - 1, 1);

         PrefController.SetValue(null, 56, aSettings);
         return aChangedFlag;
      }



      /// <summary>
      /// Returns -1 when no settings string is stored, when the slot lies beyond the last one, or
      /// when the slot's text is not an integer. An empty padded slot therefore also reads as -1,
      /// the same as a stored "-1".
      /// </summary>
      protected int getGlobalSetting(int theIndex)
      {
         
         if (!PrefController.IsValueFound(null, 56))
            return -1;
         string myPref = PrefController.GetStringValue(null, 56);

         string[] myPreferencesArray = myPref.Split(UICustomazationBase.MainDelimeter);

         if (myPreferencesArray == null || myPreferencesArray.Length <= theIndex)
            return -1;

         string myItem    = myPreferencesArray[theIndex];
         int    myResult  = -1;
         
         if (int.TryParse(myItem, out myResult))
         {
            return myResult;
         }

         return -1;
      }
      #endregion Preferences

      #region Connection connectItemToOperation
      /// <summary>Connects an item that is not a toggle.</summary>
      protected void connectItemToOperation(ToolStripItem theItem, CommandBinding theCommandBinding, int theOperationID, String theParameter)
      {
         connectItemToOperation(theItem, theCommandBinding, theOperationID, theParameter, false);
      }

      protected void connectItemToOperation(ToolStripItem theItem, CommandBinding theCommandBinding, int theOperationID, String theParameter, bool aIsToggle)
      {
         // The parameter goes into Tag before any tracker call, so the bindings that read their
         // parameter from Tag find it there.
         theItem.Tag = theParameter;

         switch (theCommandBinding)
         {
            case CommandBinding.None:
               {
                  myTracker.ConnectObjectToOperationID(theOperationID, theItem, aIsToggle);
                  return;
               }
            case CommandBinding.Command:
            // The items the menus build themselves (a toolbar's entry in the View menu) hand their parameter on alike.
            case CommandBinding.ParameterTyped:
               {
                  myTracker.ConnectObjectToOperationIDParameterInTag(theOperationID, theItem, aIsToggle);
                  return;
               }
            case CommandBinding.Document:
               {
                  myTracker.ConnectObjectToOperationIDParameterInTag(theOperationID, theItem, aIsToggle);
                  // For Document bindings, Tag is replaced with the item's Text only after the
                  // tracker connection is made.
                  theItem.Tag = theItem.Text;
                  return;
               }
            case CommandBinding.OperationMode:
               {
                  // An empty parameter leaves the item with no connection. A parameter such as
                  // "3/7" binds the item to operation modes 3 and 7. Empty pieces are dropped, and
                  // pieces that are not numbers are skipped.
                  if (String.IsNullOrEmpty(theParameter))
                     return;

                  String[] aParameterArray = theParameter.Split(new char[] { SecondaryDelimeter }, StringSplitOptions.RemoveEmptyEntries);         
                  int      anOpNumber;
                  foreach (string aParam in aParameterArray)
                  {
                     if (Int32.TryParse(aParam, out anOpNumber))
                     {
                        myTracker.ConnectObjectToOperationMode(anOpNumber, theOperationID, theItem);                        
                     }
                  }
                  return;
               }
            case CommandBinding.DropDown:
               {
                  myTracker.ConnectObjectAsDropDownItem(theOperationID, theItem);
                  return;
               }
            case CommandBinding.RecentFiles:
               {
                  int aFileIndex;
                  // The parameter must parse as the recent file index; otherwise the item stays
                  // unconnected.
                  if (Int32.TryParse(theParameter, out aFileIndex))
                  {
                     myTracker.ConnectObjectAsRecentFileItem(aFileIndex, theItem);
                  }
                  return;
               }
            default:
               {
                  return;
               }
         }
      }
      #endregion Connection

      /// <summary>
      /// A null item or a null command yields false. For OperationMode bindings, the answer comes
      /// only from comparing the parsed Parameter with theOperation, and OperationIDValue is not
      /// consulted. All other bindings compare OperationIDValue.
      /// </summary>
      protected bool isConnectedToOperation(MenuItemGaldelio theItem, int theOperation)
      {         
         if (theItem != null)
         {
            CommandGaldelio act = theItem.CommandValue;            
            int aNumber;

            if (act == null)
               return false;
            
            switch (act.CommandBindingValue)
            {
               case  CommandBinding.OperationMode:
                  {
                     if (Int32.TryParse( act.Parameter, out aNumber))
                        return (aNumber == theOperation);
                     return false;
                  }
            }

            if ( act.OperationIDValue == theOperation)
               return true;
         }

         return false;
      }

      #region Menu Creation for customized System

      #region Disconnect Menu
      /// <summary>
      /// Works depth first, so every drop-down child is disconnected before its parent. Items
      /// without drop-downs are removed directly.
      /// </summary>
      public void DisconnectFromTracker(ToolStripItem theItem)
      {        
         if (theItem == null)
            return;

         if(theItem is ToolStripDropDownItem && ((ToolStripDropDownItem)theItem).DropDownItems != null)
         {
            foreach (ToolStripItem aDropDown in ((ToolStripDropDownItem)theItem).DropDownItems)
            {
               DisconnectFromTracker(aDropDown);
            }
         }     
         Tracker.RemoveConnectionObjectToOperationID(theItem);            
      }

      /// <summary>
      /// Uses the same recursion as the overload above, but removes only each item's connection to
      /// theOperationID.
      /// </summary>
      public void DisconnectFromTracker(ToolStripItem theItem, int theOperationID)
      {
         if (theItem == null)
            return;

         if (theItem is ToolStripDropDownItem && ((ToolStripDropDownItem)theItem).DropDownItems != null)
         {
            foreach (ToolStripItem aDropDown in ((ToolStripDropDownItem)theItem).DropDownItems)
            {
               DisconnectFromTracker(aDropDown, theOperationID);
            }
         }

         Tracker.RemoveConnectionObjectToOperationID(theOperationID, theItem);
      }

      #endregion Disconnect Menu
      #endregion Menu Preference
   }
}
