/*
 * Writes the machine settings to controller memory in compressed form.
 * WriteSettingsToMachineMemory serializes the current settings to XML and saves the plain XML
 * through writeMachineSettingsToFile. It then deflates the UTF-8 text, Base64-encodes it and
 * passes that string and the settings checksum to the base class write routine. The overridden
 * writeToMachine first sends a header line, then the text in 50-character lines. As it goes it
 * advances the caller's write index and device address, which are passed by reference.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using DeviceError;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Device.SyreDex;

using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FlashMemory_SMCU4_Compressed : FlashMemory_SMCU4
    {
        public FlashMemory_SMCU4_Compressed(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        public override Result WriteSettingsToMachineMemory()
        {
            SettingsToWriteToMachine lWriteSettings;
            StringWriter lWriter;
            XmlSerializer lSerializer;
            String lSerializeText;
            ulong lPCB_Checksum;
            Byte[] lCompressedBuffer;

            lWriteSettings = new SettingsToWriteToMachine(m_Pritalio);
            lWriter = new StringWriter();
            lSerializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
            lSerializer.Serialize(lWriter, lWriteSettings);
            lWriter.Flush();
            lSerializeText = lWriter.ToString();
            // The checksum comes from the settings object, not from the compressed bytes, and is
            // passed by reference to the base write.
            lPCB_Checksum = lWriteSettings.Checksum;

            using (MemoryStream lMemStrm = new MemoryStream())
            {
                // Disposing the StreamWriter and the DeflateStream flushes the last compressed
                // block into lMemStrm. ToArray runs after both using blocks end and still works on
                // the closed MemoryStream, so the buffer is complete.
                using (System.IO.Compression.DeflateStream compBuff = new System.IO.Compression.DeflateStream(lMemStrm, System.IO.Compression.CompressionMode.Compress))
                {
                    using (StreamWriter stream = new StreamWriter(compBuff, System.Text.Encoding.UTF8))
                        stream.Write(lSerializeText);
                }

                lCompressedBuffer = lMemStrm.ToArray();
            }

            writeMachineSettingsToFile(lSerializeText, false);
            // Base64 turns the binary deflate output into text, so it can go through the
            // string-based write path.
            return writeSettingsStringToMachineMemory(Convert.ToBase64String(lCompressedBuffer), ref lPCB_Checksum, lWriteSettings);
        }

        protected override bool writeToMachine(String aFullFileText, ref Int32 aWriteIndex, ref Int32 aCurrentWriteAddress)
        {
            String lConfigText;
            Int32 lHeaderLines;
            String lHeaderText;
            Char[] lHeaderChars;
            String lParaLine;
            Result lResult;
            Result lSyncResult;
            System.Text.Encoding lEncoding;
            Byte[] lTextBytes;
            Char[] lTextChars;
            Char[] lParaChars;
            Int32 j;
            Result lWriteResult;

            // The text is converted before its length is measured, so every line count refers to
            // the converted text.
            lConfigText = PritalioUtility.ConvertStringToMachineConfig(aFullFileText);

            // The header count is the number of data lines plus two. For example, 120 characters
            // gives 120/50 + 3 = 5, which is three data lines, the last one partial. 100
            // characters gives 100/50 + 2 = 4, which is two full lines.
            lHeaderLines = 3;
            if (lConfigText.Length % 50 == 0)
            {
                lHeaderLines = 2;
            }

            try
            {
                lHeaderText = PritalioUtility.ConvertStringToMachineConfig(String.Format("{0} {1} {2}", "HEADER", lConfigText.Length / 50 + lHeaderLines, SettingsToWriteToMachine.Version));

                lHeaderChars = new Char[50];
                // The header is padded with '_' to exactly 50 characters; any longer header text
                // is cut at 50.
                for (j = 0; j < 50; j++)
                {
                    if (j >= lHeaderText.Length)
                    {
                        lHeaderChars[j] = '_';    //can't write NULL to the device, so write an underscore because it's only a blank line
                    }
                    else
                    {
                        lHeaderChars[j] = lHeaderText[j];
                    }
                }

                // The format has no {1} placeholder, so the argument 2 does not appear in the
                // command.
                lParaLine = String.Format("PUT i IN[{0}] %d \"{2}\"", aCurrentWriteAddress, 2, new String(lHeaderChars));

                lResult = m_Pritalio.MotionIO.PutScriptCommand(lParaLine);
                // The synchronization result is checked first, and a failure is shown to the user.
                // A failed PutScriptCommand returns false without any message.
                lSyncResult = m_Pritalio.SynchronizeMachine();

                if (lSyncResult != Result.eERR_SUCCESSFUL)
                {
                    m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm, TranslationWrapper.format("Fail {0}", this, lSyncResult));
                    return false;
                }

                if (lResult != Result.eERR_SUCCESSFUL)
                {
                    return false;
                }

                aCurrentWriteAddress += 50;
            }
            catch
            {
                // Any exception while building or sending the header ends the write with false.
                return false;
            }

            // Encoding to ASCII and back replaces each non-ASCII character with '?', so every
            // character in the chunks is a single byte.
            lEncoding = System.Text.Encoding.ASCII;
            lTextBytes = lEncoding.GetBytes(lConfigText);
            lTextChars = lEncoding.GetChars(lTextBytes);

            // Writing resumes at the caller's aWriteIndex, and the header is still sent on every
            // call. Because both counters are passed by reference, after a failed line they point
            // at that line.
            while (aWriteIndex < lTextChars.Length)
            {
                lParaChars = new Char[50];

                for (j = 0; j < 50; j++)
                {
                    // The last chunk is padded with '_' up to 50 characters.
                    if (aWriteIndex + j >= lTextChars.Length)
                    {
                        lParaChars[j] = '_';    //can't write NULL to the device, so write an underscore because it's only a blank line
                    }
                    else
                    {
                        lParaChars[j] = lTextChars[aWriteIndex + j];
                    }
                }

                lWriteResult = WriteLineToMachine(aCurrentWriteAddress, 2, new String(lParaChars));
                if (lWriteResult != Result.eERR_SUCCESSFUL)
                {
                    return false;
                }

                aCurrentWriteAddress += 50;
                // The index and the address move together, one 50-character line per write.
                aWriteIndex += 50;
            }

            return true;
        }
    }
}
