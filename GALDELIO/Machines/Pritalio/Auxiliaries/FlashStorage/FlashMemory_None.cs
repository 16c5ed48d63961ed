/*
 * Implements the flash-storage contract for a controller without working flash support: most
 * operations return ERR_NOT_IMPLEMENTED with cleared out values, while deleting settings reports
 * ERR_OK. The working part is a test path. TestFileWrite lets the user pick a text file, converts
 * it to the machine configuration format, and emits it as a head line, 50-character data lines and
 * a closing line. Each line is wrapped in a !WC command whose address grows by 0x20 per line.
 * Commands go to the machine through MotionIO when the controller supports writing to memory;
 * otherwise they go to a temp file, which is read back, converted to text and saved as a re-read
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.InteropServices;


namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
{
    [ComVisible(false)]
    public class FlashMemory_None : FlashMemory
    {
        public FlashMemory_None(PritalioController thePritalio) : base(thePritalio) { }

        #region PritalioController.FlashMemory  Write bytes to machine (not implemented)
        /// <summary>
        /// Does nothing, so callers get neither an error nor data.
        /// </summary>
        internal override void WriteDummyDataToMachine()
        { }

        internal override Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out bool isDataFound)
        {
            // Callers get a null configuration and isDataFound false together with the
            // not-implemented code.
            theConfiguration = null;
            isDataFound = false;
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result ReadSettingsFromMachineMemory()
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result DeleteSettingsInMachineMemory()
        {
            // Returns ERR_OK, unlike every other Result-returning member of this class, which
            // reports ERR_NOT_IMPLEMENTED.
            return (Result)ComException.ERR_OK;
        }

        public override Result WriteRestoreInformationToMachineMemory(string theRestoreInformation)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        public override Result WriteSettingsToMachineMemory()
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override void TestFileWrite()
        {
            // Nothing happens when the dialog is cancelled or returns an empty file name.
            OpenFileDialog aFileSelectDialog = new OpenFileDialog();
            if (aFileSelectDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(aFileSelectDialog.FileName))
            {
                StreamWriter aWriteFile = null;
                StreamReader aReadFile = null;
                StreamWriter aTempFile = null;

                try
                {
                    aReadFile = new StreamReader(aFileSelectDialog.FileName);
                    // Without machine write support the commands go to '<name>_temp<ext>';
                    // GetFileNameWithoutExtension drops the folder, so the file is created in the
                    // current working directory rather than beside the source file.
                    if (m_Pritalio.SupportsWritingToMachineMemory == false)
                    {
                        aTempFile = new StreamWriter(string.Format("{0}_temp{1}",
                            Path.GetFileNameWithoutExtension(aFileSelectDialog.FileName), Path.GetExtension(aFileSelectDialog.FileName)));
                    }
                    string aFullFileText = aReadFile.ReadToEnd();
                    // aWriteIndex counts converted characters already sent, and
                    // aCurrentWriteAddress is the next machine address; both are shared by ref
                    // between the two helpers so the closing line follows the last data line.
                    int aWriteIndex = 0;
                    int aCurrentWriteAddress = 0;

                    // Write Head and StartBlock
                    if (!writeToMachine(aFullFileText, aTempFile, ref aWriteIndex, ref aCurrentWriteAddress)) { return; }

                    // Write Final Block
                    if (!writeFinalLine(aTempFile, ref aWriteIndex, ref aCurrentWriteAddress)) { return; }

                    // read back written file; with the machine taking the lines there is none
                    if (aTempFile == null) { return; }
                    // The temp writer is closed before the same name is reopened for reading, so
                    // its buffered lines reach the disk first; the source reader is closed because
                    // aReadFile is reused for the read-back.
                    aTempFile.Close();
                    aReadFile.Close();
                    aReadFile = new StreamReader(string.Format("{0}_temp{1}",
                        Path.GetFileNameWithoutExtension(aFileSelectDialog.FileName), Path.GetExtension(aFileSelectDialog.FileName)));
                    string aFullFileTextRead = aReadFile.ReadToEnd();

                    aWriteFile = new StreamWriter(string.Format("{0}_re-read{1}",
                        Path.GetFileNameWithoutExtension(aFileSelectDialog.FileName), Path.GetExtension(aFileSelectDialog.FileName)));
                    // The read-back commands are converted back to plain text into
                    // '<name>_re-read<ext>', also in the working directory.
                    aWriteFile.WriteLine(PritalioUtility.ConvertMachineConfigToText(aFullFileTextRead));

                }
                catch (Exception ex)
                {
                    // Any exception, including file access errors, is reported through the UI
                    // helper instead of propagating; the finally block still closes each stream
                    // that was opened.
                    UIHelper.ServiceExceptionMessage(this, ex, "TestFileWrite failed.");
                }
                finally
                {
                    // These streams may already have been closed in the try block; StreamReader
                    // and StreamWriter accept a repeated Close.
                    if (aReadFile != null) aReadFile.Close();
                    if (aWriteFile != null) aWriteFile.Close();
                    if (aTempFile != null) aTempFile.Close();
                }
            }
        }


        // writes the head and the data lines
        private bool writeToMachine(string aFullFileText, StreamWriter aTempFile, ref int aWriteIndex, ref int aCurrentWriteAddress)
        {
            // The whole file is converted once; its length drives both the line count announced in
            // the head and the data loop below.
            string aConvertedString = PritalioUtility.ConvertStringToMachineConfig(aFullFileText);
            try
            {
                // write Head
                string aHead = string.Format("{0};<Lines:{1}>;Version: {2};", StartBlock, aConvertedString.Length / 50 + 3,
                    SettingsToWriteToMachine.Version);
                // The head announces length/50 + 3 lines with integer division: a converted text
                // of 120 characters gives 2 + 3, so '<Lines:5>'. The head is then converted like
                // the data.
                string aHeadText = PritalioUtility.ConvertStringToMachineConfig(aHead);
                char[] aFiftyChars = new char[50];
                // With aWriteIndex still 0 here, head text beyond 50 characters is cut off and
                // shorter head text is padded with '_' to exactly 50.
                for (int i = 0; i < (int)50; ++i)
                {
                    if (aWriteIndex + i < aHeadText.Length)
                    {
                        aFiftyChars[i] = aHeadText[i];
                    }
                    else
                    {
                        aFiftyChars[i] = (char)95; //'_'
                    }
                }
                // Each line becomes one command: '!WC', the address in hex, the
                // CADDRESS_GNL_ZSP_SEND_PAK code as a number, then the 50 characters. The head
                // goes to address 0, printed as '0'.
                string aCommand = string.Format("!WC{0:X},{1},{2};", aCurrentWriteAddress, (ushort)CAddress.CADDRESS_GNL_ZSP_SEND_PAK, new string(aFiftyChars));
                int aTemp = 0;
                // With machine writing, each command is sent and awaited before the next one, and
                // a negative wait result ends the write with false. Otherwise the line goes to
                // aTempFile, which TestFileWrite creates in exactly that case.
                if (m_Pritalio.SupportsWritingToMachineMemory)
                {
                    aTemp = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
                    int aResult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
                    if (aResult < 0) { return false; }
                }
                else aTempFile.WriteLine(aCommand);

                // A non-zero return from PutScriptCommand stops the write. Each line advances the
                // address by 0x20: head at 0, first data line at 0x20, second at 0x40.
                if (aTemp != 0)
                    return false;
                else
                    aCurrentWriteAddress = aCurrentWriteAddress + 0x20;
            }
            catch (Exception)
            {
            }

            // write real line by line
            Encoding ascii = Encoding.ASCII;
            // Round-tripping through Encoding.ASCII replaces any non-ASCII character of the
            // converted text with '?', so each element sent is a single-byte character.
            Byte[] encodedBytes = ascii.GetBytes(aConvertedString);
            char[] asciiChars = ascii.GetChars(encodedBytes);
            // Data is cut into 50-character slices starting at aWriteIndex, and the last slice is
            // padded with '_'. For 120 characters the slices start at 0, 50 and 100; the third
            // holds 20 characters plus 30 underscores, and aWriteIndex ends at 150.
            while (aWriteIndex < asciiChars.Length)
            {
                char[] aFiftyChars = new char[50];
                for (int i = 0; i < (int)50; ++i)
                {
                    if (aWriteIndex + i < asciiChars.Length)
                    {
                        aFiftyChars[i] = asciiChars[aWriteIndex + i];
                    }
                    else
                    {
                        aFiftyChars[i] = (char)95; //'_'
                    }
                }

                string aCommand = string.Format("!WC{0:X},{1},{2};", aCurrentWriteAddress, (ushort)CAddress.CADDRESS_GNL_ZSP_SEND_PAK, new string(aFiftyChars));

                int aTemp = 0;
                if (m_Pritalio.SupportsWritingToMachineMemory)
                {
                    aTemp = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
                    int aResult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
                    if (aResult < 0) { return false; }
                }
                else aTempFile.WriteLine(aCommand);

                if (aTemp != 0)
                    return false;
                else
                    aCurrentWriteAddress = aCurrentWriteAddress + 0x20;

                // After the last slice aWriteIndex is at or past the text length, which
                // writeFinalLine takes as a sign that data was written.
                aWriteIndex = aWriteIndex + 50;
            }
            return true;
        }

        private bool writeFinalLine(StreamWriter aTempFile, ref int aWriteIndex, ref int aCurrentWriteAddress)
        {
            // The closing line is written only when at least one data line advanced aWriteIndex;
            // an empty converted text yields the head alone.
            if (aWriteIndex > 0)
            {
                // write the last line
                char[] aFiftyChars = new char[50];
                // FinalBlock fills the start of the line, and the rest is padded with '|' rather
                // than the '_' used for data, up to 50 characters.
                for (int i = 0; i < (int)50; ++i)
                {
                    if (i < FinalBlock.Length)
                    {
                        aFiftyChars[i] = FinalBlock[i];
                    }
                    else
                    {
                        aFiftyChars[i] = (char)124; //'|'
                    }
                }

                string aCommand = string.Format("!WC{0:X},{1},{2};", aCurrentWriteAddress, (ushort)CAddress.CADDRESS_GNL_ZSP_SEND_PAK, new string(aFiftyChars));

                int aTemp = 0;
                if (m_Pritalio.SupportsWritingToMachineMemory)
                {
                    aTemp = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
                    int aResult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
                    if (aResult < 0) { return false; }
                }
                else aTempFile.WriteLine(aCommand);

                // Address and index are advanced the same way as for data lines, keeping both ref
                // counters in step with what was written.
                if (aTemp != 0)
                    return false;
                else
                    aCurrentWriteAddress = aCurrentWriteAddress + 0x20;

                aWriteIndex = aWriteIndex + 50;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The out dictionary is null, not empty, so callers must check the Result before iterating
        /// it.
        /// </summary>
        public override Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests)
        {
            theExecutedTests = null;
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        public override Result WriteExecutedSetUpStep(SetUpSteps theStep, bool theSucceeded)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        public override Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, bool> theExecutedTests)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result GetCounter(Counters theCounter, out uint theValue)
        {
            // A value of 0 here cannot be told apart from a real zero counter without checking the
            // Result.
            theValue = 0;
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result ReadCounters()
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result SetCounter(Counters theCounter, uint theValue)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        internal override Result WriteCounters(bool isForceNewReadingAtNextOperation)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }

        /// <summary>
        /// theValueToWrite is returned unchanged.
        /// </summary>
        internal override Result WriteConnectionChecksum(bool theCheckValidity, ref ulong theValueToWrite)
        {
            return (Result)ComException.ERR_NOT_IMPLEMENTED;
        }
    }
}
