using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common
{
   public class HotKeyController : UICustomazationBase
   {
      private Dictionary<System.Windows.Forms.Keys,EventHandler> myHotKeysMap;
      private static Type aEditorType;

      public HotKeyController(PreferencesController thePrefController, OperationTracker theTracker, Control theForm)
         : base(thePrefController, theTracker, theForm)
      {
         this.myHotKeysMap = new Dictionary<System.Windows.Forms.Keys, EventHandler>();
      }

      public bool RegisterHotKey(System.Windows.Forms.Keys key, EventHandler hotKeyPressed)
      {
         // An existing key keeps its handler; SetNewHandler is the only way to replace it.
         if (!this.myHotKeysMap.ContainsKey(key))
         {
            this.myHotKeysMap[key] = hotKeyPressed;
            return true;
         }
         return false;
      }

      public EventHandler UnregisterHotKey(System.Windows.Forms.Keys key)
      {
         if (this.myHotKeysMap.ContainsKey(key))
         {
            EventHandler theHandler = this.myHotKeysMap[key];
            this.myHotKeysMap.Remove(key);
            return theHandler;
         }
         return null;
      }

      public EventHandler GetHotKeyHandler(System.Windows.Forms.Keys key)
      {
         if (this.myHotKeysMap.ContainsKey(key))
         {
            return this.myHotKeysMap[key];
         }
         return null;
      }

      public bool SetNewHandler(System.Windows.Forms.Keys key, EventHandler theNewHandler)
      {
         if (this.myHotKeysMap.ContainsKey(key))
         {
            this.myHotKeysMap[key] = theNewHandler;
            return true;
         }
         return false;
      }

      public bool TriggerKeys(ref Message msg, Keys theKeys)
      {
         if (this.myHotKeysMap.ContainsKey(theKeys))
         {
            Control focusedControl = Control.FromHandle(msg.HWnd);
            // A handle that maps to no Windows Forms control still fires the hotkey.
            if (focusedControl == null)
            {
               this.myHotKeysMap[theKeys](this, new EventArgs());
               return true;
            }
            else
            {
               // Keys pressed inside a text editor are left for typing; false means the key was
               // not handled.
               if (focusedControl.GetType().IsSubclassOf(aEditorType))
               {
                  return false;
               }
               this.myHotKeysMap[theKeys](this, new EventArgs());
               return true;
            }
         }
         return false;
      }

      static HotKeyController()
      {
         // TextBox's base class, so IsSubclassOf treats every class derived from it as an editor,
         // but not the base class itself.
         HotKeyController.aEditorType = new TextBox().GetType().BaseType;
      }
   }
}
