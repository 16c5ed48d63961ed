/*
 * Saves a snapshot of tool and milling-adjustment state as XML and reads it back. readRestoreFile
 * deserializes a file into a new instance and marks it as restored from file. SaveRestoreFile
 * first stamps the controller's connection checksum into the object, then writes it through
 * executeSave, and retries once after deleting the target file. The ShouldSerialize methods and
 * the Specified flag keep fields that still hold their unset defaults out of the XML. Because
 * XmlSerializer runs the parameterless constructor before reading, a missing element comes back as
 * that default.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Serialization;


using C2 = GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines.Machine
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RestoreConfiguration
    {
        /// <summary>
        /// Records where the state came from. It is never written to XML, and readRestoreFile sets
        /// it to File.
        /// </summary>
        public enum RestoredFrom
        {
            Unknown = 0,        // not specified
            File = 1,           // state was restored from restore file
            Flash = 2,          // state was restored from flash
            Counter = 3,        // state was restored from counter
            FileWithCorrectChecksum = 4,    // state was restored from restore file and checksum was correct
            CounterWithIncorrectChecksum = 5
        }

        /// <summary>
        /// XmlSerializer calls this to decide whether to write ToolExchangeState. SAFE, the
        /// constructor default, is left out and reads back as SAFE.
        /// </summary>
        public bool ShouldSerializeToolExchangeState()
        {
            return (m_ToolExchangeState != ToolExchangeState.SAFE);
        }
        private ToolExchangeState m_ToolExchangeState;

        private double m_ActiveToolAdjustedHeight;
        /// <summary>
        /// Tells XmlSerializer whether to write ActiveToolAdjustedHeight. It starts false, so a
        /// height that was never assigned is not saved.
        /// </summary>
        private bool m_ActiveToolAdjustedHeightSpecified;

        private int m_ActiveToolId;

        private PritalioToolType m_ToolType;
  
        private double m_LastDistanceUsedForMillingDepthAdjustment_mm;

        private double m_LastOffsetUsedForMillingDepthAdjustment_mm;
      
        private double m_CurrentAdjustedWidth_mm;
        
        private double m_CurrentAdjustedDepth_mm;

        private RestoredFrom m_TypeOfRestoring;

        private uint m_Checksum;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RestoreConfiguration()
        {
            m_ActiveToolAdjustedHeight = 0.0;
            m_ActiveToolAdjustedHeightSpecified = false;
            m_ToolExchangeState = ToolExchangeState.SAFE;
            m_ToolType = PritalioToolType.UNKNOWN;
            // The -1 values and UNKNOWN mark fields as unset, and the matching ShouldSerialize
            // methods drop them. The offset field is not set here, so it stays 0.0 and is written.
            m_ActiveToolId = -1;
            m_LastDistanceUsedForMillingDepthAdjustment_mm = -1.0;
            m_CurrentAdjustedWidth_mm = -1.0;
            m_CurrentAdjustedDepth_mm = -1.0;
            m_TypeOfRestoring = RestoredFrom.Unknown;
            m_Checksum = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool readRestoreFile(string theFilename, PritalioController thePritalio, out RestoreConfiguration theConfig)
        {
            // The out value stays null when the file is missing or deserialization throws.
            theConfig = null;
            // A missing file returns false without any message, unlike a read failure, which is
            // shown to the user.
            if (File.Exists(theFilename))
            {
                FileStream restoreStream = null;
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(RestoreConfiguration));
                    restoreStream = new FileStream(theFilename, FileMode.Open);
                    theConfig = (RestoreConfiguration)ser.Deserialize(restoreStream);

                    // TypeOfRestoring is ignored by the serializer, so it has to be set after
                    // deserializing; it never comes from the file.
                    theConfig.TypeOfRestoring = RestoredFrom.File;
                    return true;
                }
                catch (Exception exc)
                {
                    thePritalio.EventsAndMessages.ShowException(thePritalio.InvokableForm, thePritalio.ApplicationMainForm, exc, "");
                    return false;
                }
                finally
                {
                    if (restoreStream != null)
                        restoreStream.Close();
                }
            }
            else
                return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveRestoreFile(PritalioController thePritalio, string theFilename)
        {
            FileStream aStream = null;
            StringWriter aStringStream = null;
            try
            {                
                try
                {
                    // The streams are passed by ref so that if executeSave throws partway through,
                    // whatever it already opened is visible here and can be closed.
                    executeSave(thePritalio, theFilename, ref aStream, ref aStringStream);
                    return true;
                }
                catch (Exception executeException)
                {
                    // The retry gets its own file stream. It reuses aStringStream, which
                    // executeSave replaces with a new writer; the outer finally closes that
                    // writer.
                    FileStream retryStream = null;
                    try
                    {
                        if (aStream != null)
                            aStream.Close();
                        if (aStringStream != null)
                            aStringStream.Close();

                        // Wait so that in the case when we are saving to the same filename,
                        // there is no exception that we are accessing the file which is still
                        // used by another stream...

                        Thread.Sleep(1); // sleep 1ms

                        // then remove unused xml serialized file
                        if (!String.IsNullOrEmpty(theFilename) && File.Exists(theFilename))
                            File.Delete(theFilename);

                        // and try it again
                        executeSave(thePritalio, theFilename, ref retryStream, ref aStringStream);
                        return true;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (retryStream != null)
                            retryStream.Close();
                    }

                    // the second attempt failed as well, so report the first exception
                    thePritalio.EventsAndMessages.ShowException(thePritalio.InvokableForm, thePritalio.ApplicationMainForm, executeException, "");

                    // Reached only when both attempts threw, so a false result always follows a
                    // shown exception.
                    return false;
                }
            }
            finally
            {
                // Runs on every path, including success, so the string writer created by
                // executeSave is always closed.
                if (aStream != null)
                    aStream.Close();
                if (aStringStream != null)
                    aStringStream.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void executeSave(PritalioController thePritalio, string theFilename, ref FileStream aStream, ref StringWriter aStringStream)
        {
            // The checksum is stamped before serializing, so the saved XML carries the
            // controller's current connection checksum. A value of 0 is omitted by
            // ShouldSerializeChecksum.
            this.Checksum = (uint)thePritalio.ConnectionChecksum;

            aStringStream = new StringWriter();
            XmlSerializer ser = new XmlSerializer(typeof(RestoreConfiguration));
            // Serializing into memory first means a serialization error is thrown before the
            // target file is created or truncated.
            ser.Serialize(aStringStream, this);

            if (!String.IsNullOrEmpty(theFilename))
            {
                // FileMode.Create replaces any existing file. With a null or empty filename no
                // file is written at all, and SaveRestoreFile still returns true.
                aStream = new FileStream(theFilename, FileMode.Create);
                ser.Serialize(aStream, this);
                aStream.Close();
            }
        }

        /// <summary>
        /// Ignored as an element of its own, but XmlSerializer still uses it by its name to decide
        /// whether ActiveToolAdjustedHeight is written.
        /// </summary>
        [XmlIgnore]
        public bool ActiveToolAdjustedHeightSpecified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ActiveToolAdjustedHeightSpecified; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ActiveToolAdjustedHeightSpecified = value; }
        }

        public double ActiveToolAdjustedHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ActiveToolAdjustedHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ActiveToolAdjustedHeight = value;
                // Any assignment, including the one XmlSerializer makes while reading, marks the
                // height as specified. A height loaded from file is therefore written again on the
                // next save.
                m_ActiveToolAdjustedHeightSpecified = true;
            }
        }

        public ToolExchangeState ToolExchangeState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ToolExchangeState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ToolExchangeState = value; }
        }

        public bool ShouldSerializeActiveToolId()
        {
            // The constructor's -1 means no active tool; only ids of 0 and above are written.
            return m_ActiveToolId >= 0;
        }

        public int ActiveToolId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ActiveToolId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ActiveToolId = value; }
        }

        public bool ShouldSerializeToolType()
        {
            return m_ToolType != PritalioToolType.UNKNOWN;
        }

        public PritalioToolType ToolType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ToolType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ToolType = value; }
        }

        public bool ShouldSerializeLastDistanceUsedForMillingDepthAdjustment_mm()
        {
            // Zero counts as a real distance and is written; only the -1 default and other
            // negatives are left out.
            return m_LastDistanceUsedForMillingDepthAdjustment_mm >= 0.0;
        }

        public double LastDistanceUsedForMillingDepthAdjustment_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_LastDistanceUsedForMillingDepthAdjustment_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_LastDistanceUsedForMillingDepthAdjustment_mm = value; }
        }

        public bool ShouldSerializeLastOffsetUsedForMillingDepthAdjustment_mm()
        {
            // Offsets strictly between -250 and 250 are written, for example 0.0 or -12.5. Values
            // such as 250 or -300, and NaN, are dropped and read back as 0.0.
            return m_LastOffsetUsedForMillingDepthAdjustment_mm > (-250) && m_LastOffsetUsedForMillingDepthAdjustment_mm < 250;
        }

        public double LastOffsetUsedForMillingDepthAdjustment_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_LastOffsetUsedForMillingDepthAdjustment_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_LastOffsetUsedForMillingDepthAdjustment_mm = value; }
        }

        public bool ShouldSerializeCurrentAdjustedWidth_mm()
        {
            // Unlike the distance, zero counts as unset here: only widths above 0.0 are written. A
            // saved 0.0 therefore reads back as -1.
            return m_CurrentAdjustedWidth_mm > 0.0;
        }

        public double CurrentAdjustedWidth_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentAdjustedWidth_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_CurrentAdjustedWidth_mm = value; }
        }

        public double CurrentAdjustedDepth_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentAdjustedDepth_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_CurrentAdjustedDepth_mm = value; }
        }

        public bool ShouldSerializeCurrentAdjustedDepth_mm()
        {
            // Same rule as the width: -1 and 0.0 are both left out, and either one reads back as
            // -1.
            return m_CurrentAdjustedDepth_mm > 0.0;
        }

        /// <summary>
        /// Runtime-only. A freshly deserialized object holds Unknown until readRestoreFile sets it.
        /// </summary>
        [XmlIgnore]
        public RestoredFrom TypeOfRestoring
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TypeOfRestoring; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_TypeOfRestoring = value; }
        }

        public uint Checksum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Checksum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Checksum = value; }
        }

        public bool ShouldSerializeChecksum()
        {
            // A checksum of 0 is omitted and reads back as the constructor's 0, so the round trip
            // keeps the value.
            return m_Checksum != 0;
        }
    }
}
