/*
 * Copies the editable subset of settings into the machine's stored settings and saves them. The
 * public method makes sure the machine has a Settings object, either loaded from file or a fresh
 * default. It then corrects outdated geometry for older SMCU4 firmware and runs the pritalio, tool
 * controller and correction sync steps in that order. Settings and processing units are saved
 * before the result is returned. A W_SettingsOutdated warning from the first two steps is held
 * back until after saving, and in that case Write is skipped.
 */
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Not all values are editable in the UI. Only a subset of the whole list of handled values by the settings is changeable.
    /// The rest of the object is read from the machine before synchonizing.
    /// </summary>
    public partial class SettingsToWriteToMachine
    {
        #region public methods
        /// <summary>
        /// Returns the first failing result, except for the held-back warning. A null machine
        /// returns OK without changing anything.
        /// </summary>
        public Result SynchronizeValuesToMachine()
        {
            Settings settings = null;
            Result operation;
            Result pritalioOperation;
            Result toolOperation;
            if (null == this.m_Pritalio)
            {
                return Result.OK;
            }

            if (null == this.m_Pritalio.GetSettings())
            {
                settings = new Settings(this.m_Pritalio);
                // The settings file name is the machine's pucon name.
                settings.SetFileName(string.Concat("", this.m_Pritalio.GetPuconName(), ""));
                // If loading fails, the partly loaded object is dropped. A default Settings is
                // installed under GetSettingsFileName instead of the pucon name.
                if (SettingsReaderWriter.LoadSettings(this.m_Pritalio, ref settings, true) != Result.OK)
                {
                    this.m_Pritalio.SetSettings(new Settings(this.m_Pritalio));
                    this.m_Pritalio.GetSettings().SetFileName(this.m_Pritalio.GetSettingsFileName());
                }
                else
                {
                    this.m_Pritalio.SetSettings(settings);
                }
            }

            // Runs before the sync steps so that the replaced working areas and shifted soft frame
            // are already in place when they run.
            this.overwriteOutdateSettings();

            pritalioOperation = this.syncPritalioSettings();
            // W_SettingsOutdated is not fatal here; it is kept in pritalioOperation and reported
            // after saving, so the tool and correction sync still run.
            if (Result.OK != pritalioOperation && Result.W_SettingsOutdated != pritalioOperation)
            {
                return pritalioOperation;
            }

            toolOperation = this.syncToolController();
            if (Result.OK != toolOperation && Result.W_SettingsOutdated != toolOperation)
            {
                return toolOperation;
            }

            // Unlike the two steps above, any non-OK result here stops the method, including
            // W_SettingsOutdated.
            operation = this.syncCorrection();
            if (Result.OK != operation)
            {
                return operation;
            }

            operation = SettingsReaderWriter.SaveSettings(this.m_Pritalio, this.m_Pritalio.GetSettings(), true);
            if (Result.OK != operation)
            {
                return operation;
            }

            operation = SettingsReaderWriter.SaveProcessingUnits(this.m_Pritalio, this.m_Pritalio.GetSettings().GetProcessingUnits(), true);
            if (Result.OK != operation)
            {
                return operation;
            }

            // On this path both files have already been saved, but Write below is not called.
            if (Result.W_SettingsOutdated == pritalioOperation || Result.W_SettingsOutdated == toolOperation)
            {
                return Result.W_SettingsOutdated;
            }

            this.m_Pritalio.GetSettings().Write();
            return Result.OK;
        }


        #endregion

        #region private methods
        
        /// <summary>
        /// Both working areas are reset to the same default for the machine type. Only when the
        /// soft-frame flag is also set are the soft frame YMax and the pause Y moved by 325. For
        /// example, YMax 500 becomes 825. Each call adds 325 again.
        /// </summary>
        private void overwriteOutdateSettings()
        {
            bool overwriteWorkingArea;
            bool overwriteSoftFrame;
            overwriteWorkingArea = isOverwritingWorkingAreaNecessary(out overwriteSoftFrame);
            if (overwriteWorkingArea)
            {
                m_WorkingArea_NoVacuumTable_mm = Settings.GetDefaultWorkingArea_mm(this.m_Pritalio.GetName());
                m_WorkingArea_WithVacuumTable_mm = Settings.GetDefaultWorkingArea_mm(this.m_Pritalio.GetName());
                if (overwriteSoftFrame)
                {
                    if (this.m_SoftFrame_mm != null)
                    {
                        m_SoftFrame_mm.YMax = m_SoftFrame_mm.YMax + 325;
                    }

                    if (m_PausePosition_mm != null)
                    {
                        m_PausePosition_mm.Y = m_PausePosition_mm.Y + 325;
                    }
                }
            }
        }



        /// <summary>
        /// Only SMCU4 machines can return true. An empty version, or one below 2.10.418, sets both
        /// flags. An S103 below 2.20.142 overwrites the working area only. For example, an S103 on
        /// "2.15.0" gives a working area of true and a soft frame of false. An unparsable version
        /// also overwrites the working area only.
        /// </summary>
        private bool isOverwritingWorkingAreaNecessary(out bool isChangeSoftFrame)
        {
            bool overwriteWorkingarea;
            isChangeSoftFrame = false;
            if (null == m_Pritalio)
            {
                return false;
            }

            if (m_Pritalio is SMCU4.SPritalio_SMCU4)
            {
                if (SoftwareVersion.IsEmpty())
                {
                    isChangeSoftFrame = true;
                    return true;
                }
                try
                {
                    // System.Version throws on a malformed string, such as one with a single
                    // component. The catch below then treats the version as outdated for the
                    // working area but leaves the soft frame unchanged.
                    var pritalioFirmwareVersion = new System.Version(SoftwareVersion);
                    if (pritalioFirmwareVersion < new System.Version(2, 10, 418))
                    {
                        isChangeSoftFrame = true;
                        overwriteWorkingarea = true;
                    }
                    else if (m_Pritalio.GetName() != PritalioTypes.S103)
                    {
                        overwriteWorkingarea = false;
                    }
                    else if (pritalioFirmwareVersion < new System.Version(2, 20, 142))
                    {
                        overwriteWorkingarea = true;
                    }
                    else
                    {
                        overwriteWorkingarea = false;
                    }
                }
                catch (Exception)
                {
                    overwriteWorkingarea = true;
                }
            }
            else
            {
                overwriteWorkingarea = false;
            }
            return overwriteWorkingarea;
        }

        #endregion
    }
}
