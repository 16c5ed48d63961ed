using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Load and save follow functions only support easy data type : int,double and string.
    /// The class don't support enum dictionary. (CProOBSF-874)
    /// </summary>
    public class SettingsDialog
    {
        /// <summary>
        /// Interface of prefrence
        /// </summary>
        public PreferencesController myPref;
        private string dividerForStringList;

        /// <summary>
        /// Constructor of SettingsDialog
        /// </summary>
        public SettingsDialog()
        {
            // Every instance shares the application-wide preferences controller, and every read
            // and write passes null as its first argument.
            myPref = GALDELIO.Core.UI.UILogicController.PreferencesController;

            // This divider joins and splits string lists. Lists that are already stored can only
            // be read back while this exact text stays the same.
            dividerForStringList = "/!$_US_$!\\";
        }

        /// <summary>
        /// Load default setting for unsaved value.
        /// </summary>
        /// <returns></returns>
        public int LoadDefaultSetting()
        {
            // A key that was never saved loads as 0. Callers cannot tell this apart from a stored
            // 0 unless they call IsValueFound.
            return default(int);
        }

        /// <summary>
        /// Load default setting for unsaved value.
        /// </summary>
        /// <returns></returns>
        public double LoadDefaultSettingDouble()
        {
            return default(double);
        }

        /// <summary>
        /// Load default setting for unsaved value.
        /// </summary>
        /// <returns></returns>
        public bool LoadDefaultSettingBool()
        {
            return default(bool);
        }

        /// <summary>
        /// Load default setting for unsaved value.
        /// </summary>
        /// <returns></returns>
        public string LoadDefaultSettingString()
        {
            // Gives an empty string rather than null for a missing key.
            return string.Empty;
        }

        /// <summary>
        /// Save with this method if you need to load prefrence
        /// </summary>
        /// <param name="aPara"></param>
        /// <param name="aValue"></param>
        public bool SaveSetting(int aPara, int aValue)
        {
            // The value is written when the key is missing or the stored value differs. The return
            // value tells the caller whether anything was written.
            if (!IsValueFound(aPara) || myPref.GetIntegerValue(null, aPara) != aValue)
            {
                myPref.SetValue(null, aPara, aValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Save with this method if you need to load prefrence
        /// </summary>
        /// <param name="aPara"></param>
        /// <param name="aValue"></param>
        public bool SaveSetting(int aPara, double aValue)
        {
            // Doubles are compared with exact equality, so any tiny difference counts as a change
            // and causes a write.
            if (!IsValueFound(aPara) || myPref.GetDoubleValue(null, aPara) != aValue)
            {
                myPref.SetValue(null, aPara, aValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Save with this method if you need to load prefrence
        /// </summary>
        /// <param name="aPara"></param>
        /// <param name="aValue"></param>
        public bool SaveSetting(int aPara, bool aValue)
        {
            if (!IsValueFound(aPara) || myPref.GetBoolValue(null, aPara) != aValue)
            {
                myPref.SetValue(null, aPara, aValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Save with this method if you need to load prefrence
        /// </summary>
        /// <param name="aPara"></param>
        /// <param name="aValue"></param>
        public bool SaveSetting(int aPara, string aValue)
        {
            // String comparison is ordinal and case-sensitive, so a change in case alone causes a
            // write.
            if (!IsValueFound(aPara) || myPref.GetStringValue(null, aPara) != aValue)
            {
                myPref.SetValue(null, aPara, aValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Save with this method if you need to load prefrence
        /// </summary>
        /// <param name="aPara"> The para as key.</param>
        /// <param name="aValueList"> The saved value as a list of string. The function will handle the saving operation.</param>
        public bool SaveSetting(int aPara, List<string> aValueList)
        {
            StringBuilder saveStr = new StringBuilder();
            // A null list is saved the same way as an empty list: as an empty string.
            if (aValueList != null)
            {
                foreach (string s in aValueList)
                {
                    // An item that itself contains the divider text will split into two items when
                    // loaded back.
                    saveStr.Append(s);
                    saveStr.Append(dividerForStringList);
                }
            }
                                 
            // The list is compared in its joined form, so the same items in the same order count
            // as unchanged and are not written again.
            if (!IsValueFound(aPara) || myPref.GetStringValue(null, aPara) != saveStr.ToString())
            {
                myPref.SetValue(null, aPara, saveStr.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Load previous setting or pre-defined default setting.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public int LoadSetting(int aPara)
        {
            // Checking for the key first means a missing key returns the default from
            // LoadDefaultSetting instead of asking the store for it.
            if (IsValueFound(aPara))
            {
                return myPref.GetIntegerValue(null, aPara);
            }
            return this.LoadDefaultSetting();
        }

        /// <summary>
        /// Load previous setting or pre-defined default setting.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public double LoadSettingDouble(int aPara)
        {
            if (IsValueFound(aPara))
            {
                return myPref.GetDoubleValue(null, aPara);
            }
            return this.LoadDefaultSettingDouble();
        }

        /// <summary>
        /// Load previous setting or pre-defined default setting.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public bool LoadSettingBool(int aPara)
        {
            if (IsValueFound(aPara))
            {
                return myPref.GetBoolValue(null, aPara);
            }
            return this.LoadDefaultSettingBool();
        }

        /// <summary>
        /// Load previous setting or pre-defined default setting.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public string LoadSettingString(int aPara)
        {
            if (IsValueFound(aPara))
            {
                return myPref.GetStringValue(null, aPara);
            }
            return this.LoadDefaultSettingString();
        }

        /// <summary>
        /// Load previous setting of string list in privous saved by SaveSetting.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public List<string> LoadSettingStringList(int aPara)
        {
            // Reads the stored text without checking IsValueFound first, so there is no
            // default-value path here, unlike the other loaders.
            string loadStr = myPref.GetStringValue(null, aPara);
            // SaveSetting appends the divider after every item, including the last, so the split
            // always yields one extra empty entry at the end. For ["a","b"] the stored text is a +
            // divider + b + divider, which splits into "a", "b", "". StringSplitOptions.None also
            // keeps empty items in the middle of the list.
            string[] strSplited = loadStr.Split(new string[] { dividerForStringList }, StringSplitOptions.None);

            List<string> loadedList = new List<string>(strSplited);
            if (loadedList.Count > 0 && loadedList[loadedList.Count - 1].Length == 0)
            {
                loadedList.RemoveAt(loadedList.Count - 1);
            }
            return loadedList;
        }

        /// <summary>
        /// Return the parameter of dialog setting is found or not.
        /// </summary>
        /// <param name="aPara"></param>
        /// <returns></returns>
        public bool IsValueFound(int aPara)
        {
            return myPref.IsValueFound(null, aPara);
        }

        #region Setting keys of the operations' last dialog values

        /// <summary>Preference keys under which contour routing keeps its last dialog values (a block of its own above the other preference ids).</summary>
        public static class Settings
        {
            public const int cContourRoutingSavedEnd = 61000;
            public const int cContourRoutingFillFieldsEnd = 61001;
            public const int cContourRoutingIsUseStartDrillEnd = 61002;
            public const int cContourRoutingSourceObjectEnd = 61003;
            public const int cBreakOutTabPositionEnd = 61004;
            public const int cContourRoutingDistanceEnd = 61005;
            public const int cContourRoutingIsInsideEnd = 61006;
            public const int cContourRoutingOptFillEnd = 61007;
            public const int cContourRoutingToleranceEnd = 61008;
            public const int cContourRoutingToolsend = 61009;
            // Insulation's last dialog values.
            public const int cInsulateChipFeed = 61100;
            public const int cInsulateCreateMarginPass = 61101;
            public const int cInsulateDisableFillUnusedBoardMaterial = 61102;
            public const int cInsulateDrillspeeds = 61103;
            public const int cInsulateEngravsChipFeedBoostEnabled = 61104;
            public const int cInsulateExpandInsulatedLayers = 61105;
            public const int cInsulateInsulationWidth = 61106;
            public const int cInsulateIsolationOffsetEnabled = 61107;
            public const int cInsulateIsolationOffsetWidth = 61108;
            public const int cInsulateIsolationPasses = 61109;
            public const int cInsulateNoOfIdleCuts = 61110;
            public const int cInsulatePreferedLayer = 61111;
            public const int cInsulateSelectedTools = 61112;
            public const int cInsulateShowTravelLines = 61113;
            public const int cInsulateShowVelocities = 61114;
            public const int cInsulateToolZOffset = 61115;
        }

        #endregion
    }
}
