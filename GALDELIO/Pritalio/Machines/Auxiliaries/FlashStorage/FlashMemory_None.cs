using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    #region Enums ............................................................
    #endregion

    #region Engine Classes ...................................................
    #endregion

    /// <summary>
    /// Represents the flash memory of a machine without flash storage
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FlashMemory_None : FlashMemory
    {
        #region Construction (static + non-static) ...........................

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashMemory_None" /> class.
        /// </summary>
        /// <param name="thePritalio"></param>
        public FlashMemory_None(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        #region Event Handling ...............................................

        #endregion

        #region Implementation of abstract/virtual methods ...................
        /// <summary>
        /// There is no flash state to restore, so the call reports success.
        /// </summary>
        public override Result RestoreState()
        {
            return Result.OK;
        }
        /// <summary>
        /// this ist for debugging only
        /// </summary>
        internal override void WriteDummyDataToMachine()
        {
        }

        /// <summary>
        /// Determines whether a restore information is stored in the flash memory of the machine.
        /// </summary>
        /// <param name="theConfiguration">The restore information as string.</param>
        /// <param name="isDataFound">Indicates wheter data for backup are found on the machine.</param>
        /// <returns>
        /// Always GALDELIO.Core.Client.IContracts.Enumerations.Result.ERR as there is no flash memory
        /// </returns>
        internal override Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out bool isDataFound)
        {
            // The out values are set to null and false before the error is returned, so callers
            // can read them safely.
            theConfiguration = null;
            isDataFound = false;
            return Result.ERR ;
        }

        /// <summary>
        /// Gets the settings from the machine
        /// </summary>
        /// <returns></returns>
        public override Result ReadSettingsFromMachineMemory()
        {
            return Result.ERR;
        }

        /// <summary>
        /// Deletes the settings from the machine
        /// </summary>
        /// <returns></returns>
        internal override Result DeleteSettingsInMachineMemory()
        {
            // Deleting nothing counts as success. Reading and writing, by contrast, report ERR.
            return Result.OK;
        }

        /// <summary>
        /// Writes the restore information to machine memory
        /// </summary>
        /// <param name="theRestoreInformation">The restore information.</param>
        /// <returns></returns>
        public override Result WriteRestoreInformationToMachineMemory(string theRestoreInformation)
        {
            return Result.ERR;
        }

        /// <summary>
        /// Writes the settings to machine memory.
        /// </summary>
        /// <returns></returns>
        public override Result WriteSettingsToMachineMemory()
        {
            return Result.ERR;
        }

        /// <summary>
        /// Tests the file write method.
        /// </summary>
        internal override void TestFileWrite()
        {
            OpenFileDialog theFileDialog = new OpenFileDialog();

            // If the user cancels the dialog, nothing is read or written.
            if (theFileDialog.ShowDialog() != DialogResult.OK)
                return;

            if (string.IsNullOrEmpty(theFileDialog.FileName))
                return;

            StreamWriter theTempFile = null;
            StreamReader theFile = null;
            StreamWriter theOriginalFile = null;

            try
            {
                theFile = new StreamReader(theFileDialog.FileName);

                //Write the lines to a file only if the machine is not able to take them
                if (!m_Pritalio.SupportsWritingToMachineMemory)
                    theOriginalFile = new StreamWriter(string.Format("{0}.orig{1}", Path.GetFileNameWithoutExtension(theFileDialog.FileName), Path.GetExtension(theFileDialog.FileName)));

                string theMachineConfigString = theFile.ReadToEnd();

                int theWriteIndex = 0;
                int theCurrentWriteAddress = 0;

                //Always startig at the desired address in machines memory!
                bool isSuccess = writeToMachine(theMachineConfigString, theOriginalFile, ref theWriteIndex, ref theCurrentWriteAddress);

                if (!isSuccess)
                    return;

                isSuccess = writeFinalLine(theOriginalFile, ref theWriteIndex, ref theCurrentWriteAddress);

                if (!isSuccess)
                    return;

                // With the machine taking the lines there is no written file to read back.
                if (theOriginalFile == null)
                    return;

                theOriginalFile.Close();
                theFile.Close();

                // The ".orig" file just written is read back here. It contains the command lines,
                // not the source text.
                theFile = new StreamReader(string.Format("{0}.orig{1}", Path.GetFileNameWithoutExtension(theFileDialog.FileName), Path.GetExtension(theFileDialog.FileName)));

                string theFullFileText = theFile.ReadToEnd();

                // The ".txt" output keeps the original extension after ".txt". For "cfg.xml" the
                // name becomes "cfg.txt.xml".
                theTempFile = new StreamWriter(string.Format("{0}.txt{1}", Path.GetFileNameWithoutExtension(theFileDialog.FileName), Path.GetExtension(theFileDialog.FileName)));

                // The command-line text is converted back to readable text so it can be compared
                // with the source file.
                theTempFile.WriteLine(PritalioUtility.ConvertMachineConfigToText(theFullFileText));
            }
            catch (Exception theException)
            {
                // Any failure while reading or writing is reported through the service message,
                // not rethrown.
                UI.UIHelper.ServiceExceptionMessage(this, theException, "Error while writing flash test");
            }
            finally
            {
                if (theFile != null)
                    theFile.Close();

                if (theTempFile != null)
                    theTempFile.Close();

                if (theOriginalFile != null)
                    theOriginalFile.Close();
            }
        }

        /// <summary>
        /// Writes the header line to the machine memory (or to the given temporary file if the machine
        /// does not support writing to its memory) and the converted file content to the given temporary file.
        /// </summary>
        /// <param name="aFullFileText">The full file text.</param>
        /// <param name="aTempFile">The temporary file.</param>
        /// <param name="aWriteIndex">Index of the write.</param>
        /// <param name="aCurrentWriteAddress">The current write address.</param>
        /// <returns></returns>
        private bool writeToMachine(string aFullFileText, StreamWriter aTempFile, ref int aWriteIndex, ref int aCurrentWriteAddress)
        {
            string theMachineConfig = PritalioUtility.ConvertStringToMachineConfig(aFullFileText);

            try
            {
                //Header containing the number of lines and the settings version
                string theHeader = string.Format("{0}|{1}|{2}", "HEADER", theMachineConfig.Length / 50 + 3, SettingsToWriteToMachine.Version);

                string theHeaderConfig = PritalioUtility.ConvertStringToMachineConfig(theHeader);

                char[] theCurrentLinePreRunChars = new char[50];

                for (int j = 0; j < 50; j++)
                {
                    // The check is aWriteIndex + j, but the copy reads theHeaderConfig[j]. Callers
                    // pass aWriteIndex as 0, so the header always starts at its first character.
                    // It is cut off after 50 characters and padded with '_' when shorter.
                    if (aWriteIndex + j < theHeaderConfig.Length)
                        theCurrentLinePreRunChars[j] = theHeaderConfig[j];
                    else
                        theCurrentLinePreRunChars[j] = '_';
                }

                // Each line has the form "w:" + the address as at least two hex digits + "|" +
                // "02" + 50 characters. At address 0x40 this gives "w:40|02" followed by the
                // 50-character payload.
                string theCurrentLinePreRun = string.Format("w:{0:X2}|{1:X2}{2}", aCurrentWriteAddress, 2, new string(theCurrentLinePreRunChars));

                Result theWriteResult = Result.OK;

                if (m_Pritalio.SupportsWritingToMachineMemory)
                {
                    //Write current line to machine memory
                    theWriteResult = m_Pritalio.MotionIO.PutScriptCommand(theCurrentLinePreRun);

                    if (m_Pritalio.SynchronizeMachine() != Result.OK)
                        return false;
                }
                else
                    aTempFile.WriteLine(theCurrentLinePreRun);

                if (theWriteResult != Result.OK)
                    return false;

                // Each 50-character line moves the address on by 0x20. Only the header line
                // advances the address in this block; the payload lines continue from there.
                aCurrentWriteAddress = aCurrentWriteAddress + 0x20;
            }
            catch
            {
            }

            Encoding theFlashMemoryEncoding = Encoding.ASCII;

            // Encoding to ASCII and decoding back turns every non-ASCII character into '?' while
            // keeping the length. This means index arithmetic on theFileChars matches
            // theMachineConfig.
            byte[] theFileBytes = theFlashMemoryEncoding.GetBytes(theMachineConfig);

            char[] theFileChars = theFlashMemoryEncoding.GetChars(theFileBytes);

            // The payload is written in chunks of 50 characters. The last chunk is padded with
            // '_'. An empty config writes no payload line and leaves aWriteIndex at 0.
            while (aWriteIndex < theFileChars.Length)
            {
                char[] theChar = new char[50];

                for (int i = 0; i < 50; i++)
                {
                    if (aWriteIndex + i < theFileChars.Length)
                        theChar[i] = theFileChars[aWriteIndex + i];
                    else
                        theChar[i] = '_';
                }

                string theNewLine = string.Format("w:{0:X2}|{1:X2}{2}", aCurrentWriteAddress, 2, new string(theChar));

                // Payload lines go to the machine memory like the header, or to aTempFile when
                // the machine does not support memory writes.
                if (!writeLine(theNewLine, aTempFile))
                    return false;

                aCurrentWriteAddress = aCurrentWriteAddress + 0x20;
                aWriteIndex = aWriteIndex + 50;
            }

            return true;
        }

        /// <summary>
        /// Writes a payload or end line to the machine memory, or to aTempFile when the machine
        /// does not support memory writes.
        /// </summary>
        /// <returns>false when the machine refused the line or did not synchronize.</returns>
        private bool writeLine(string theLine, StreamWriter aTempFile)
        {
            if (m_Pritalio.SupportsWritingToMachineMemory)
            {
                if (m_Pritalio.MotionIO.PutScriptCommand(theLine) != Result.OK || m_Pritalio.SynchronizeMachine() != Result.OK)
                    return false;
            }
            else
                aTempFile.WriteLine(theLine);

            return true;
        }

        /// <summary>
        /// Writes the final line.
        /// </summary>
        /// <param name="aTempFile">The temporary file.</param>
        /// <param name="aWriteIndex">Index of the write.</param>
        /// <param name="aCurrentWriteAddress">The current write address.</param>
        /// <returns></returns>
        private bool writeFinalLine(StreamWriter aTempFile, ref int aWriteIndex, ref int aCurrentWriteAddress)
        {
            // The end marker is written only if at least one payload chunk was written. With an
            // empty config, no end line is produced.
            if (aWriteIndex <= 0)
                return true;

            char[] theChar = new char[50];

            for (int i = 0; i < 50; i++)
            {
                // The end line is "|END" padded with '|' up to 50 characters, using the same
                // address format as the data lines.
                if (i < "|END".Length)
                    theChar[i] = "|END"[i];
                else
                    theChar[i] = '|';
            }

            string theNewLine = string.Format("w:{0:X2}|{1:X2}{2}", aCurrentWriteAddress, 2, new string(theChar));

            if (!writeLine(theNewLine, aTempFile))
                return false;

            aCurrentWriteAddress = aCurrentWriteAddress + 0x20;
            // The index and address advance here as well, so both stay consistent with a normal
            // data line.
            aWriteIndex = aWriteIndex + 50;

            return true;
        }

        /// <summary>
        /// Gets the executed set up steps in the machine in order to recover properly
        /// </summary>
        /// <param name="theExecutedTests">The executed tests.</param>
        /// <returns></returns>
        public override Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests)
        {
            // Callers get a null dictionary together with ERR and must not iterate it.
            theExecutedTests = null;
            return Result.ERR;
        }

        /// <summary>
        /// Writes the executed set up step in the flash memory of Pritalio PCB.
        /// </summary>
        /// <param name="theStep">The step.</param>
        /// <param name="theSucceeded">if set to <c>true</c> [succeeded].</param>
        /// <returns></returns>
        public override Result WriteExecutedSetUpStep(SetUpSteps theStep, bool theSucceeded)
        {
            return Result.ERR;
        }

        /// <summary>
        /// Writes the executed set up steps in the flash memory of Pritalio PCB.
        /// </summary>
        /// <param name="theExecutedTests">The executed tests.</param>
        /// <returns></returns>
        public override Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, bool> theExecutedTests)
        {
            return Result.ERR;
        }

        /// <summary>
        /// Gets the single counter value
        /// </summary>
        /// <param name="theCounter"></param>
        /// <param name="theValue"></param>
        /// <returns></returns>
        internal override Result GetCounter(Counters theCounter, out uint theValue)
        {
            // The counter value is reported as 0 with ERR. The 0 is not a real counter reading.
            theValue = 0;
            return Result.ERR;
        }

        /// <summary>
        /// Reads the counters
        /// </summary>
        /// <returns></returns>
        internal override Result ReadCounters()
        {
            return Result.ERR;
        }
        /// <summary>
        /// Sets the counter
        /// </summary>
        /// <param name="theCounter"></param>
        /// <param name="theValue"></param>
        /// <returns></returns>
        internal override Result SetCounter(Counters theCounter, uint theValue)
        {
            return Result.ERR;
        }

        /// <summary>
        /// Writes the counters.
        /// </summary>
        /// <param name="isForceNewReadingAtNextOperation">set to true to force a new reading at the next operation</param>
        /// <returns></returns>
        internal override Result WriteCounters(bool isForceNewReadingAtNextOperation)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Writes the connection checksum.
        /// </summary>
        /// <param name="theCheckValidity">if set to <c>true</c> [check validity].</param>
        /// <param name="theValueToWrite">The value to write.</param>
        /// <returns></returns>
        internal override Result WriteConnectionChecksum(bool theCheckValidity, ref ulong theValueToWrite)
        {
            return Result.NotSupported;
        }
        #endregion
    }
}
