/*
 * Builds a new machine Settings object from a copy of the current one by parsing a Boardmaster ini
 * file and then a key=value mch file over it, and separately checks and repairs such settings
 * against defaults. SyncCurrentSettingsWithBMFile finds both files and walks the ini's [table],
 * [record] and [value] blocks into readTable, setTableValue and setValue. readMCH then feeds the
 * same setValue, so a later mch entry overwrites an ini entry for the same setting. setValue
 * routes by record to setMachineValue or setToolboxValue, which convert text with
 * Machine2D.FormatProvider and wrap any failure in a FormatException. The static tool holder
 * fields are reset at the start of each sync, filled during parsing and read at its end by
 * setInterpolatedToolholderPositions, while ValidateSettings is a separate public step that swaps
 * unusable positions and frames for defaults and, with a Pritalio present, derives the absolute
 * working areas.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// This class reads the Boardmaster settings files and the machine file (*.mch)
    /// into the settings of the machine and validates the result.
    /// </summary>
    public class BoardmasterSettingsConverter
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BoardmasterSettingsConverter()
        {
            
        }
        #endregion
        
        #region Constants
        //--------------------------------------------
        //               CONSTANTS
        //--------------------------------------------
        private static readonly string H100mchFile = "hardware.mch";
        /// <summary>
        /// X60 and H100 (which VIRTUAL also uses) default to the same file name; it only gains a
        /// directory through Pritalio.AddPathInformation.
        /// </summary>
        private static readonly string X60mchFile = "hardware.mch"; 
        
        // Ref Hole Height
        private static double RefHoleDepth_mm = 4.5;
        
        // The following constants are used for correctly placing the tool holder spaces in the absence of a mch "toolholder" table section:
        private static Point2D m_ToolHolder1 = new Point2D(-1.0, -1.0);
        /// <summary>
        /// Together with m_ToolHolder1 and m_ToolHolderCount this is static state shared by the
        /// parse helpers: reset at the start of every sync, written by setToolboxValue and
        /// setMachineValue, and read once at the end.
        /// </summary>
        private static Point2D m_ToolHolderMax = new Point2D(-1.0, -1.0);
        /// <summary>
        /// -1 means no toolholdercount was read, which makes the interpolation return without
        /// changes.
        /// </summary>
        private static int m_ToolHolderCount = -1;
        #endregion

        /// <summary>
        /// Spreads theHolderCount magazine spots evenly along the straight line from thePos1 to
        /// thePosMax when the ini tool holder table did not define them all. Spot 1 gets thePos1
        /// and each further spot adds step = (thePosMax - thePos1) / (theHolderCount - 1). With
        /// thePos1 (10, 20), thePosMax (70, 20) and 4 holders, the step is (20, 0), giving X = 10,
        /// 30, 50, 70, so the last spot lands on thePosMax. Spots are 1-based, like the row
        /// numbering in setTableValue.
        /// </summary>
        private static void setInterpolatedToolholderPositions(Point2D thePos1, Point2D thePosMax, int theHolderCount, Settings theNewSettings)
        {
            // The reset value (-1, -1) is not positive, so without toolholderposmin values in the
            // files nothing is interpolated.
            if (!thePos1.AreAllValuesPositive(false))
            {
                return;
            }

            if (!thePosMax.AreAllValuesPositive(false))
            {
                return;
            }

            if (theHolderCount <= 0) // We're not initialised:
            {
                return;
            }

            // A magazine table that already defined spots up to the holder count wins, and its
            // positions are kept as read.
            if (theNewSettings.ToolHolderMagazine.LastDefinedPos >= theHolderCount)
            {
                return;
            }

            theNewSettings.ToolHolderMagazine[1].Position = thePos1;

            Point2D spaceVector1 = (1.0 / (theHolderCount - 1)) * (thePosMax - thePos1);

            // Each spot is built from the one before it, so the loop must run upward from 2.
            for (int i = 2; i <= theHolderCount; i++)
            {
                theNewSettings.ToolHolderMagazine[i].Position = theNewSettings.ToolHolderMagazine[i-1].Position + spaceVector1;
            }
        }

        /// <summary>
        /// Same as the four-argument overload with no custom mch path, so the machine type picks
        /// the mch file name.
        /// </summary>
        public static Settings SyncCurrentSettingsWithBMFile(PritalioTypes theMachineType, string theSettingsDirectory, Settings theCurrentSettings)
        {
            return SyncCurrentSettingsWithBMFile(theMachineType, theSettingsDirectory, null, theCurrentSettings);
        }

        /// <summary>
        /// Creates new settings from the current settings and overwrites them with the values
        /// of the Boardmaster settings file and the machine file.
        /// </summary>
        /// <param name="theMachineType">The machine type</param>
        /// <param name="theSettingsDirectory">The directory where settings are stored.</param>
        /// <param name="theCustomMchFilePath">A machine file to use instead of the default one, or null.</param>
        /// <param name="theCurrentSettings">The current settings</param>
        /// <returns>The new settings, or null for an undefined machine type.</returns>
        public static Settings SyncCurrentSettingsWithBMFile(PritalioTypes theMachineType, string theSettingsDirectory, string theCustomMchFilePath, Settings theCurrentSettings)
        {
            string bmFile = string.Empty;
            string tlsFile = string.Empty;
            string theMchFile = string.Empty;

            // These statics carry values between the parse helpers; resetting them here keeps
            // values of an earlier sync out of this one.
            m_ToolHolder1 = new Point2D(-1.0, -1.0);
            m_ToolHolderMax = new Point2D(-1.0, -1.0);
            m_ToolHolderCount = -1;

            // A custom path is used exactly as given and bypasses AddPathInformation.
            if (theCustomMchFilePath != null)
            {
                theMchFile = theCustomMchFilePath;
            }
            else
            {
                // UNDEFINED and any type not listed leave the name empty; UNDEFINED then returns
                // null in the next switch before the name is used.
                switch (theMachineType)
                {
                    case PritalioTypes.X60:
                        theMchFile = X60mchFile;
                        break;
                    case PritalioTypes.H100:
                    case PritalioTypes.VIRTUAL:
                        theMchFile = H100mchFile;
                        break;
                }

                // The path passed in is only a file name. When a Pritalio is present,
                // AddPathInformation may prepend a directory to it.
                theMchFile = string.Format("{0}", theMchFile);

                // Without a Pritalio the bare file name stays relative and resolves against the
                // process working directory when read.
                if (theCurrentSettings.Pritalio != null)
                {
                    theCurrentSettings.Pritalio.AddPathInformation(ref theMchFile);
                }
            }

            // Directory.GetFiles returns the matching paths in the settings directory and [0]
            // takes the first; where no try surrounds the call, a missing file raises
            // IndexOutOfRangeException to the caller.
            switch (theMachineType)
            {
                case PritalioTypes.UNDEFINED:
                    Console.Error.WriteLine("BoardmasterSettingsConverter: Undefined machine type");
                    return null;
                case PritalioTypes.VIRTUAL:
                    try
                    {
                        // VIRTUAL prefers BM-Virtual.ini; the empty catch turns a missing file
                        // into an empty bmFile, so the next step can fall back.
                        bmFile = Directory.GetFiles(theSettingsDirectory, "BM-Virtual.ini")[0];
                    }
                    catch (Exception)
                    {
                    }

                    if (string.IsNullOrEmpty(bmFile))
                    {
                        bmFile = Directory.GetFiles(theSettingsDirectory, "BM-24.ini")[0];
                    }

                    try
                    {
                        // A missing tool library file is not an error; TLSFile then ends up empty.
                        tlsFile = Directory.GetFiles(theSettingsDirectory, "bm-24.tl")[0];
                    }
                    catch (Exception)
                    {
                        tlsFile = string.Empty;
                    }
                    break;
                case PritalioTypes.H100:
                    bmFile = Directory.GetFiles(theSettingsDirectory, "BM-24.ini")[0];

                    try
                    {
                        tlsFile = Directory.GetFiles(theSettingsDirectory, "bm-24.tl")[0];
                    }
                    catch (Exception)
                    {
                        tlsFile = string.Empty;
                    }
                    break;
                case PritalioTypes.X60:
                    // X60 reads no tool library, so tlsFile stays empty.
                    bmFile = Directory.GetFiles(theSettingsDirectory, "BM-X60.ini")[0];
                    break;
            }

            // Holds the lines of the ini file bmFile; the mch file is read later by readMCH.
            string[] mchLines = File.ReadAllLines(bmFile);

            // Parsing writes into a deep copy, so theCurrentSettings stays untouched and any value
            // missing from both files keeps its current value.
            Settings newSettings = new Settings();
            Settings.DeepCopy(theCurrentSettings, newSettings);

            // Values that appear before the first [record] block go to the machine record.
            string recordName = "machine";

            // A block is a marker line with its name two lines further down and, for values, the
            // value four lines down; stopping at Length - 2 keeps every i + 2 read in range.
            for (int i = 0; i < mchLines.Length - 2; i++)
            {
                string thisLine = mchLines[i];

                if (string.IsNullOrEmpty(thisLine))
                {
                    continue;
                }

                // Markers must start at column 0 here, unlike inside readTable, where lines are
                // trimmed first. readTable leaves i on the [/table] line or past the end, and the
                // loop's i++ moves on from there.
                if (thisLine.StartsWith("[table]"))
                {
                    readTable(mchLines, newSettings, ref i);
                }
                else if (thisLine.StartsWith("[record]"))
                {
                    // The record name keeps its case and trailing text, and setValue matches it by
                    // prefix.
                    recordName = mchLines[i + 2].TrimStart();
                    i = i + 2;
                }
                else if (thisLine.StartsWith("[value]"))
                {
                    // The name is passed untrimmed and matched exactly by the setters' switch
                    // statements, so it only takes effect when it is lowercase with no surrounding
                    // spaces.
                    string parameterName = mchLines[i + 2];
                    string parameterValue = string.Empty;

                    // A value at the very end of the file may be missing; it is then passed as an
                    // empty string.
                    if (i + 4 < mchLines.Length)
                    {
                        parameterValue = mchLines[i + 4];
                    }

                    setValue(newSettings, recordName, parameterName, parameterValue);
                    i = i + 4;
                }
            }

            // Settings made here never take calibration from a file, whatever the copied value
            // was.
            newSettings.Calibration.UseCalibrationFromFile = false;

            newSettings.TLSFile = tlsFile;

            if (!string.IsNullOrEmpty(theMchFile))
            {
                // The mch file is applied after the ini, so for a key present in both, the mch
                // value is the one that remains.
                readMCH(theMachineType, theMchFile, newSettings, theCurrentSettings);
            }

            // Runs last because the holder count and end positions may come from either file,
            // while the magazine table only comes from the ini.
            setInterpolatedToolholderPositions(m_ToolHolder1, m_ToolHolderMax, m_ToolHolderCount, newSettings);

            // The Pritalio reference is shared rather than deep copied, so it stays the current
            // settings' instance.
            newSettings.Pritalio = theCurrentSettings.Pritalio;

            return newSettings;
        }
        
        #region PARSE SUBFUNCTIONS
        
        /// <summary>
        /// Reads a table section of the settings file.
        /// </summary>
        /// <param name="iniLines">The lines of the settings file</param>
        /// <param name="aNewSettings">The new settings</param>
        /// <param name="i">The index of the line that starts the table; afterwards the index of the last line read.</param>
        private static void readTable(string[] iniLines, Settings aNewSettings, ref int i)
        {
            // loop stays false when the file ends before the table name, so nothing is read and i
            // is unchanged.
            bool loop = true;
            // Incremented on each [row], so the first row is 1 and cells before any [row] get row
            // 0.
            int toolTableCounter = 0;
            string toolTableName = string.Empty;

            if (i + 2 >= iniLines.Length)
            {
                loop = false;
            }
            else
            {
                // The table name is kept untrimmed; setTableValue trims it.
                toolTableName = iniLines[i + 2];
                i = i + 2;
            }

            while (loop)
            {
                // Advancing first leaves i on the last line examined, and the caller's for loop
                // then moves past it.
                i = i + 1;

                if (i >= iniLines.Length)
                {
                    loop = false;
                    continue;
                }

                string thisLine = iniLines[i];

                // A table without [/table] consumes the rest of the file.
                if (thisLine.TrimStart().StartsWith("[/table]"))
                {
                    loop = false;
                }
                else if (thisLine.TrimStart().StartsWith("[row]"))
                {
                    toolTableCounter++;
                }
                else if (thisLine.TrimStart().StartsWith("[cell]") && i + 4 < iniLines.Length)
                {
                    string toolTableTableName = iniLines[i + 2];
                    string toolTableTableValue = iniLines[i + 4];

                    setTableValue(aNewSettings, toolTableName, toolTableCounter, toolTableTableName, toolTableTableValue);
                    i = i + 4;
                }
            }
        }
        
        /// <summary>
        /// Sets a value of a table of the settings file.
        /// </summary>
        /// <param name="theNewSettings">The new settings</param>
        /// <param name="theTableName">Name of table.</param>
        /// <param name="theCounter">The row of the table.</param>
        /// <param name="theName">Name of the parameter.</param>
        /// <param name="theValue">The value.</param>
        /// <returns>
        /// Always returns true
        /// </returns>
        private static bool setTableValue(Settings theNewSettings, string theTableName, int theCounter, string theName, string theValue)
        {
            try
            {
                // Prefix match, so any table name beginning with camera counts.
                if (theTableName.TrimStart().StartsWith("camera"))
                {
                    // Only row 4 of the camera table is taken; cells of other rows are ignored.
                    if (theCounter == 4)
                    {
                        string cameraParameter = theName.TrimStart().ToLowerInvariant();

                        if (cameraParameter.StartsWith("offset_x"))
                        {
                            // The offset point is created on demand, so X and Y can arrive in
                            // either order.
                            theNewSettings.Camera.Offset_mm = theNewSettings.Camera.Offset_mm ?? new Point2D(0.0, 0.0);
                            theNewSettings.Camera.Offset_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        }
                        else if (cameraParameter.StartsWith("offset_y"))
                        {
                            theNewSettings.Camera.Offset_mm = theNewSettings.Camera.Offset_mm ?? new Point2D(0.0, 0.0);
                            theNewSettings.Camera.Offset_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        }
                    }
                }
                else if (theTableName.TrimStart().StartsWith("toolholder") || theTableName.TrimStart().StartsWith("toolbox"))
                {
                    // Columns not listed below leave setter null, and the cell is then ignored.
                    Action<string> setter = null;
                    string toolParameter = theName.TrimStart().ToLowerInvariant();

                    if (toolParameter.StartsWith("table_xsource"))
                    {
                        setter = theV =>
                        {
                            // Row n sets magazine spot n, so row 1 lands on spot 1. The
                            // setters run only after the magazine has been created or extended
                            // below, which is why they are deferred as delegates.
                            ToolHolderMagazineSpot spot = theNewSettings.ToolHolderMagazine[theCounter];
                            // A missing position starts at (0, 0), so a row that sets only one
                            // coordinate leaves the other at 0.
                            spot.Position = spot.Position ?? new Point2D(0.0, 0.0);
                            spot.Position.X = Convert.ToDouble(theV, Machine2D.FormatProvider);
                        };
                    }
                    else if (toolParameter.StartsWith("table_ysource"))
                    {
                        setter = theV =>
                        {
                            ToolHolderMagazineSpot spot = theNewSettings.ToolHolderMagazine[theCounter];
                            spot.Position = spot.Position ?? new Point2D(0.0, 0.0);
                            spot.Position.Y = Convert.ToDouble(theV, Machine2D.FormatProvider);
                        };
                    }
                    else if (toolParameter.StartsWith("table_magazine"))
                    {
                        // The tool entry is stored as the raw cell text, untrimmed.
                        setter = theV => theNewSettings.ToolHolderMagazine[theCounter].Tool = theV;
                    }
                    else if (toolParameter.StartsWith("table_val_z"))
                    {
                        setter = theV => theNewSettings.ToolHolderMagazine[theCounter].PresentCycle = Convert.ToDouble(theV, Machine2D.FormatProvider);
                    }
                    else if (toolParameter.StartsWith("table_z_opt_single"))
                    {
                        setter = theV => theNewSettings.ToolHolderMagazine[theCounter].Opt_ZPosition = Convert.ToDouble(theV, Machine2D.FormatProvider);
                    }

                    if (setter != null)
                    {
                        // The magazine is created when the first recognised cell arrives.
                        theNewSettings.ToolHolderMagazine = theNewSettings.ToolHolderMagazine ?? new ToolHolderMagazine();

                        // At most one spot is added per call, so the magazine keeps pace with the
                        // row counter only when every row has at least one recognised column.
                        if (theCounter > theNewSettings.ToolHolderMagazine.Count)
                        {
                            theNewSettings.ToolHolderMagazine.AddMagazineSpot(new ToolHolderMagazineSpot());
                        }

                        setter(theValue);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a bad number, is rethrown as FormatException naming the
                // table, column and value, with the original as inner exception, and it aborts the
                // whole sync.
                string eMessage = String.Format("SetValueInNewFormat of {0}  at {1}  with {2} failed.", (theTableName ?? "[no table name]"), (theName ?? "[no attribute name]"), (theValue ?? "[no value]"));
                throw new FormatException(eMessage, e);
            }
            return true;
        }
        
        /// <summary>
        /// Read the mch file. 
        /// </summary>
        /// <param name="theMachineType">The machine type</param>
        /// <param name="aMchPath">The mchPath</param>
        /// <param name="aNewSettings">The settings that receive the values of the mch file</param>
        /// <param name="theCurrentSettings">The current settings</param>
        /// <returns>
        /// The result of reading the mch file.
        /// </returns>
        private static Result readMCH(PritalioTypes theMachineType, string aMchPath, Settings aNewSettings, Settings theCurrentSettings)
        {
            // A missing file throws an IO exception out of the sync call.
            string[] content = File.ReadAllLines(aMchPath);

            if (content == null)
            {
                return Result.DeviceCommunicationError;
            }

            for (int lineCounter = 0; lineCounter < content.Length; lineCounter++)
            {
                string aLine = content[lineCounter];

                if (string.IsNullOrEmpty(aLine))
                {
                    continue;
                }

                // Comment lines:
                if (aLine.TrimStart().StartsWith(";") || aLine.StartsWith("//"))
                {
                    continue;
                }

                // Only the text before the first '=' and between the first and second '=' is used,
                // so a=b=c gives value b; a line without '=' is skipped.
                string[] pair = aLine.Split('=');

                if (pair.Length < 2)
                {
                    continue;
                }

                // Key and value are lowercased and lose only leading whitespace, so mch text
                // values such as serialnumber and initstring arrive in lowercase.
                string variable = pair[0].TrimStart().ToLowerInvariant();
                string value = pair[1].TrimStart().ToLowerInvariant();

                string record = string.Empty;
                string name = variable;

                // A dotted key such as toolbox.toolchange_main_x gives record toolbox and name
                // toolchange_main_x; a key without a dot keeps an empty record, which setValue
                // routes nowhere.
                string[] variableWithName = variable.Split('.');

                if (variableWithName.Length >= 2)
                {
                    record = variableWithName[0].TrimStart();
                    name = variableWithName[1].TrimStart();
                }

                setValue(aNewSettings, record, name, value);
            }

            return Result.OK;
        }

        /// <summary>
        /// Passes a value to the setter of its record.
        /// </summary>
        /// <param name="aNewSettings">The new settings</param>
        /// <param name="theRecord">The record of the value</param>
        /// <param name="theName">Name of the parameter.</param>
        /// <param name="theValue">The value.</param>
        /// <returns>Always returns true</returns>
        private static bool setValue(Settings aNewSettings, string theRecord, string theName, string theValue)
        {
            // Records are matched by prefix, and any record not listed falls through with no
            // effect.
            if (theRecord.StartsWith("machine"))
            {
                setMachineValue(aNewSettings, theName, theValue);
            }
            else if (theRecord.StartsWith("preview") || theRecord.StartsWith("sensorcalibration"))
            {
                // These records are not taken over.
            }
            else if (theRecord.StartsWith("toolbox"))
            {
                setToolboxValue(aNewSettings, theName, theValue);
            }

            return true;
        }

        /// <summary>
        /// Sets a value of the toolbox record.
        /// </summary>
        private static void setToolboxValue(Settings aNewSettings, string theName, string theValue)
        {
            try
            {
                // Unknown names are ignored. Every value is divided by 1000 before it is stored,
                // so a file value of 125000 becomes 125.0.
                switch (theName)
                {
                    case "toolchange_main_x":
                        // Writes into the point already held by the copied settings rather than
                        // creating a new one.
                        aNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolchange_main_y":
                        aNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolchange_aux_x":
                        aNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolchange_aux_y":
                        aNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolholderposmin_x":
                        // The min and max positions go to the shared static fields, not into the
                        // settings; setInterpolatedToolholderPositions applies them at the end of
                        // the sync.
                        m_ToolHolder1.X = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolholderposmin_y":
                        m_ToolHolder1.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolholderposmax_x":
                        m_ToolHolderMax.X = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                    case "toolholderposmax_y":
                        m_ToolHolderMax.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider) / 1000.0;
                        break;
                }
            }
            catch (Exception e)
            {
                // The wrapped exception carries the failing name and value and stops the whole
                // sync.
                string eMessage = String.Format("setToolboxValue at {0}  with {1} failed.", (theName ?? "[no attribute name]"), (theValue ?? "[no value]"));
                throw new FormatException(eMessage, e);
            }
        }

        /// <summary>
        /// Sets a value of the machine record.
        /// </summary>
        private static void setMachineValue(Settings aNewSettings, string theName, string theValue)
        {
            try
            {
                // Names must match exactly and unknown names are ignored; any conversion error is
                // rethrown as FormatException below.
                switch (theName)
                {
                    case "homepos_x":
                        // The file holds one home position, so it is written into both the vacuum
                        // table and no vacuum table variants.
                        aNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        aNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "homepos_y":
                        aNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        aNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "homepos_z":
                        aNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.Z = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        aNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.Z = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "pausepos_x":
                        aNewSettings.Dimensions.PausePosition_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "pausepos_y":
                        aNewSettings.Dimensions.PausePosition_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "pausepos_z":
                        aNewSettings.Dimensions.PausePosition_mm.Z = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "size_x":
                        // A size makes the soft frame run from 0 to the given value on that axis,
                        // e.g. size_x 300 gives XMin 0 and XMax 300.
                        aNewSettings.Dimensions.SoftFrame_mm.XMin = 0.0;
                        aNewSettings.Dimensions.SoftFrame_mm.XMax = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "size_y":
                        aNewSettings.Dimensions.SoftFrame_mm.YMin = 0.0;
                        aNewSettings.Dimensions.SoftFrame_mm.YMax = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "size_z":
                        aNewSettings.Dimensions.SoftFrame_mm.ZMin = 0.0;
                        aNewSettings.Dimensions.SoftFrame_mm.ZMax = Convert.ToDouble(theValue, Machine2D.FormatProvider);

                        // The table height is ZMax minus the 4.5 mm reference hole depth, so
                        // size_z 90 gives 85.5; a size of 4.5 or less leaves the copied table
                        // height unchanged.
                        if (aNewSettings.Dimensions.SoftFrame_mm.ZMax - RefHoleDepth_mm > 0.0)
                        {
                            aNewSettings.TableHeightLevel_mm = aNewSettings.Dimensions.SoftFrame_mm.ZMax - RefHoleDepth_mm;
                        }

                        aNewSettings.Dimensions.MaxZ2_mm = aNewSettings.Dimensions.SoftFrame_mm.ZMax;
                        break;
                    case "vacuumtable":
                        // Any value starting with true sets the flag, only exactly false clears
                        // it, and any other value keeps the copied setting.
                        if (theValue.TrimStart().StartsWith("true"))
                        {
                            aNewSettings.IsVacuumTableMounted = true;
                        }
                        else if (theValue.TrimStart() == "false")
                        {
                            aNewSettings.IsVacuumTableMounted = false;
                        }
                        break;
                    case "vacuumtable_offtime":
                        aNewSettings.Timing.VacuumTable_SoftSwitchOffTime_s = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "serialnumber":
                        aNewSettings.SerialNumber = theValue;
                        break;
                    case "maxrotation":
                        // This conversion uses the current culture, not Machine2D.FormatProvider;
                        // the same holds for toolholdercount.
                        aNewSettings.MaxRotation_rpm = Convert.ToInt64(theValue);
                        break;
                    case "jumpspeed_xy":
                        aNewSettings.JumpSpeedXY_mm_s = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "jumpspeed_z":
                        aNewSettings.JumpSpeedZ_mm_s = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        // The single Z jump speed is used for both Z axes.
                        aNewSettings.JumpSpeedZ2_mm_s = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "initstring":
                        aNewSettings.InitString = theValue;
                        break;
                    case "depthsensor_x":
                        // The depth sensor settings are created on first use, so the three depth
                        // sensor keys can arrive in any order.
                        if (aNewSettings.ToolDepthSensor == null)
                        {
                            aNewSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
                        }
                        aNewSettings.ToolDepthSensor.SensorPosition_mm.X = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "depthsensor_y":
                        if (aNewSettings.ToolDepthSensor == null)
                        {
                            aNewSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
                        }
                        aNewSettings.ToolDepthSensor.SensorPosition_mm.Y = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "depthsensor_offset":
                        {
                            if (aNewSettings.ToolDepthSensor == null)
                            {
                                aNewSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
                            }

                            // One user offset is applied to both calibration angles and to the
                            // cylindrical Z2 offset.
                            double userOffset = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                            aNewSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm = userOffset;
                            aNewSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm = userOffset;
                            aNewSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm = userOffset;
                        }
                        break;
                    case "toolholdercount":
                        // Stored in the shared static count for the interpolation at the end of
                        // the sync, not in the settings.
                        m_ToolHolderCount = Convert.ToInt32(theValue);
                        break;
                    case "spindlewait":
                        aNewSettings.SpindleSwitchOnWait_ms = Convert.ToDouble(theValue, Machine2D.FormatProvider);
                        break;
                    case "workingarea":
                        {
                            // Expects at least four comma-separated numbers relative to the home
                            // position; validateWorkingArea later turns them into absolute areas.
                            string[] areaValues = theValue.Split(',');

                            if (areaValues.Length >= 4)
                            {
                                List<double> coordinates = new List<double>();
                                bool parsed = true;

                                for (int i = 0; i <= 3; i++)
                                {
                                    double coordinate = 0.0;
                                    // Once one number fails to parse, parsed stays false and no
                                    // later number is added, so the count stays below four and the
                                    // working area keeps its copied value; 0,abc,10,20 adds only
                                    // 0.
                                    parsed = parsed && double.TryParse(areaValues[i], NumberStyles.Any, Machine2D.FormatProvider, out coordinate);

                                    if (parsed)
                                    {
                                        coordinates.Add(coordinate);
                                    }
                                }

                                if (coordinates.Count >= 4)
                                {
                                    // Rect2D receives the numbers in the order first, third,
                                    // second, fourth.
                                    aNewSettings.Dimensions.WorkingArea_RelativeCoords_mm = new Rect2D(coordinates[0], coordinates[2], coordinates[1], coordinates[3]);
                                }
                            }
                        }
                        break;
                    case "camera":
                    case "hascamera":
                        // An empty value or an integer 0 means no camera; any other value,
                        // including 1, gives Undefined rather than True.
                        if (string.IsNullOrEmpty(theValue) || string.IsNullOrEmpty(theValue.TrimStart()))
                        {
                            aNewSettings.Camera.HasCamera = TripleState.False;
                        }
                        else
                        {
                            int cameraValue = -1;

                            if (int.TryParse(theValue, NumberStyles.Any, Machine2D.FormatProvider, out cameraValue) && cameraValue == 0)
                            {
                                aNewSettings.Camera.HasCamera = TripleState.False;
                            }
                            else
                            {
                                aNewSettings.Camera.HasCamera = TripleState.Undefined;
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                string eMessage = String.Format("setMachineValue at {0}  with {1} failed.", (theName ?? "[no attribute name]"), (theValue ?? "[no value]"));
                throw new FormatException(eMessage, e);
            }
        }
        #endregion
        
        #region VALIDATING BOARDMASTER SETTINGS
        /// <summary>
        /// Perform validation of the specific Boardmaster settings, which means that frame
        /// dimensions, positions and working area dimensions need to be checked for their meaning.
        /// Invalid values are replaced by the values of the default settings.
        /// </summary>
        public static bool ValidateSettings(Settings theNewSettings, Settings theDefaultSettings)
        {
            // A null new settings is the only case that returns false; every other path repairs in
            // place and returns true.
            if (theNewSettings == null)
            {
                return false;
            }

            // Home position without vacuum table:
            theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm = theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm ?? new Point3D(-1.0, -1.0, -1.0);
            // A null home position first becomes (-1, -1, -1), which fails the check, so the
            // default is copied; only X and Y are tested, so a negative Z alone is kept, and with
            // no default the value stays as it is.
            if (theDefaultSettings.Dimensions.HomePosition_NoVacuumTable_mm != null &&
                (theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.X < 0.0 || theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.Y < 0.0))
            {
                // The default is deep copied, so later edits of the new settings do not reach the
                // defaults object.
                theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm = (Point3D)theDefaultSettings.Dimensions.HomePosition_NoVacuumTable_mm.DeepCopy();
            }

            // Home position with vacuum table:
            theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm = theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm ?? new Point3D(-1.0, -1.0, -1.0);
            if (theDefaultSettings.Dimensions.HomePosition_WithVacuumTable_mm != null &&
                (theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.X < 0.0 || theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.Y < 0.0))
            {
                theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm = (Point3D)theDefaultSettings.Dimensions.HomePosition_WithVacuumTable_mm.DeepCopy();
            }

            // Camera offset:
            if (theDefaultSettings.Camera.Offset_mm != null && !theNewSettings.Camera.ShouldSerializeOffset_mm())
            {
                // When ShouldSerializeOffset_mm reports the new offset as not worth saving, the
                // default's X and Y are copied into it, creating the point if needed.
                theNewSettings.Camera.Offset_mm = theNewSettings.Camera.Offset_mm ?? new Point2D(0.0, 0.0);
                Point2D.DeepCopyValues(theDefaultSettings.Camera.Offset_mm, theNewSettings.Camera.Offset_mm);
            }

            // Soft frame:
            theNewSettings.Dimensions.SoftFrame_mm = theNewSettings.Dimensions.SoftFrame_mm ?? new Rect3D(-1.0, -1.0, -1.0, -1.0, -1.0, -1.0);
            // A soft frame that fails AreAllValuesPositive or is void is replaced whole by a copy
            // of the default; a null frame gets -1 values first, so it fails the check.
            if (theDefaultSettings.Dimensions.SoftFrame_mm != null &&
                (!theNewSettings.Dimensions.SoftFrame_mm.AreAllValuesPositive() || theNewSettings.Dimensions.SoftFrame_mm.IsVoid()))
            {
                Rect3D tempRect = new Rect3D();
                Rect3D.DeepCopy(theDefaultSettings.Dimensions.SoftFrame_mm, ref tempRect);
                theNewSettings.Dimensions.SoftFrame_mm = tempRect;
            }

            // Pause position:
            theNewSettings.Dimensions.PausePosition_mm = theNewSettings.Dimensions.PausePosition_mm ?? new Point3D(-1.0, -1.0, -1.0);
            // Only X and Y of the pause position are checked; Z is not validated here.
            if (theDefaultSettings.Dimensions.PausePosition_mm != null && !theNewSettings.Dimensions.PausePosition_mm.ToPoint2D().AreAllValuesPositive(true))
            {
                theNewSettings.Dimensions.PausePosition_mm = (Point3D)theDefaultSettings.Dimensions.PausePosition_mm.DeepCopy();
            }

            // Tool exchange positions:
            theNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm = theNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm ?? new Point2D(-1.0, -1.0);
            // Tool exchange points are repaired by copying the default values into the existing
            // object rather than replacing it.
            if (theDefaultSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm != null && !theNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm.AreAllValuesPositive(true))
            {
                Point2D.DeepCopyValues(theDefaultSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm, theNewSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            }

            theNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm = theNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm ?? new Point2D(-1.0, -1.0);
            if (theDefaultSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm != null && !theNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm.AreAllValuesPositive(true))
            {
                Point2D.DeepCopyValues(theDefaultSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm, theNewSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm);
            }

            // Tool depth sensor:
            if (theNewSettings.ToolDepthSensor != null)
            {
                // Only an existing sensor is checked, and a null ToolDepthSensor stays null; a
                // null position gets -1 values, so it takes the default when one exists.
                theNewSettings.ToolDepthSensor.SensorPosition_mm = theNewSettings.ToolDepthSensor.SensorPosition_mm ?? new Point2D(-1.0, -1.0);

                if (theDefaultSettings.ToolDepthSensor != null &&
                    theDefaultSettings.ToolDepthSensor.SensorPosition_mm != null &&
                    !theNewSettings.ToolDepthSensor.SensorPosition_mm.AreAllValuesPositive(true))
                {
                    Point2D.DeepCopyValues(theDefaultSettings.ToolDepthSensor.SensorPosition_mm, theNewSettings.ToolDepthSensor.SensorPosition_mm);
                }
            }

            // Without a Pritalio, the working area, camera availability and magazine checks are
            // skipped, and the relative working area stays set.
            if (theNewSettings.Pritalio == null)
            {
                return true;
            }

            // validateWorkingArea reads the home positions and soft frame, which the steps above
            // have made non-null.
            validateWorkingArea(theNewSettings);

            // A machine without the camera option overrides whatever the files said.
            if (theNewSettings.Pritalio.DefaultCameraAvailability == OptionState.NotAvailable)
            {
                theNewSettings.Camera.HasCamera = TripleState.False;
            }

            if (theNewSettings.ToolHolderMagazine != null)
            {
                theNewSettings.ToolHolderMagazine.CheckValidity(theNewSettings.Pritalio);
            }

            return true;
        } // end ValidateSettings
        
        /// <summary>
        /// Validates and sets the current working area
        /// </summary>
        /// <param name="theNewSettings"></param>
        private static void validateWorkingArea(Settings theNewSettings)
        {
            // Machines with an automatic tool exchange use the relative working area; manual ones
            // use the full soft frame.
            if (theNewSettings.Pritalio.TypeOfToolExchange != ToolExchangeType.MANUAL)
            {
                if (theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm != null)
                {
                    Point2D point2;

                    // The home position matching the mounted table is the origin for the relative
                    // coordinates.
                    if (theNewSettings.IsVacuumTableMounted)
                    {
                        point2 = theNewSettings.Dimensions.HomePosition_WithVacuumTable_mm.ToPoint2D();
                    }
                    else
                    {
                        point2 = theNewSettings.Dimensions.HomePosition_NoVacuumTable_mm.ToPoint2D();
                    }

                    Rect2D newWorkingArea = new Rect2D();
                    // Each edge is home plus relative offset, clamped below at 0 and above at the
                    // soft frame maximum; home X 20 with relative XMin -5 and XMax 300 and a soft
                    // frame XMax of 250 gives XMin 15 and XMax 250.
                    newWorkingArea.XMin = System.Math.Max(0.0, point2.X + theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm.XMin);
                    newWorkingArea.XMax = System.Math.Min(theNewSettings.Dimensions.SoftFrame_mm.XMax, point2.X + theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm.XMax);
                    newWorkingArea.YMin = System.Math.Max(0.0, point2.Y + theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm.YMin);
                    newWorkingArea.YMax = System.Math.Min(theNewSettings.Dimensions.SoftFrame_mm.YMax, point2.Y + theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm.YMax);

                    // Separate copies keep the two areas independent objects.
                    theNewSettings.Dimensions.WorkingArea_NoVacuumTable_mm = newWorkingArea.DeepCopy();
                    theNewSettings.Dimensions.WorkingArea_WithVacuumTable_mm = newWorkingArea.DeepCopy();
                }
            }
            else
            {
                // A void or missing soft frame leaves both working areas as copied.
                if (theNewSettings.Dimensions.SoftFrame_mm != null && !theNewSettings.Dimensions.SoftFrame_mm.IsVoid())
                {
                    theNewSettings.Dimensions.WorkingArea_NoVacuumTable_mm = theNewSettings.Dimensions.SoftFrame_mm.ToRect2D();
                    theNewSettings.Dimensions.WorkingArea_WithVacuumTable_mm = theNewSettings.Dimensions.SoftFrame_mm.ToRect2D();
                }

                // Manual tool exchange machines get no tool depth sensor, discarding any sensor
                // values read from the files.
                theNewSettings.ToolDepthSensor = null;
            }

            // Cleared in both branches, so only the absolute areas remain after validation; a
            // non-manual machine with no relative area read keeps its copied absolute areas.
            theNewSettings.Dimensions.WorkingArea_RelativeCoords_mm = null;
        } // end method
        #endregion
    }
}
