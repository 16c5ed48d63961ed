/*
 * Chooses and saves the camera setup, loads per-machine parameter overrides from an XML file when
 * the machine type changes, and guards the connection with a named mutex. ConnectionCameraHandling
 * reads and writes Pritalio.Settings2D.Camera and opens the camera dialog.
 * updateMachineParametersIfNecessary records the new type in MachineType and then copies overrides
 * into Pritalio.Parameters. lockConnection and releaseConnection share myConnectionMutex and
 * myIsMutexOwnedHere under myLockObject. Both first marshal to the UI thread, so the mutex is
 * taken and released on one thread, which Mutex ownership needs.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Settles the camera configuration from the supported camera types and the saved settings,
        /// and ends by showing the camera dialog on most paths. The flag passed to ShowCameraDialog
        /// is true only when a camera type is set.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public void ConnectionCameraHandling(PritalioTypes theType)
        {
            // A camera already marked as absent is kept absent: the dialog opens with false and
            // HasCamera stays No.
            if (Pritalio.Settings2D.Camera.HasCamera == TripleState.No)
            {
                Pritalio.Camera.ShowCameraDialog(UILogicController.MainFrame, false);
                Pritalio.Settings2D.Camera.HasCamera = TripleState.No;
                return;
            }
            // With zero or one supported types there is no choice to offer. One type is selected
            // and saved; no types means no camera and nothing is saved.
            if (Pritalio.GetSupportedCameraTypes().Count <= 1)
            {
                if (Pritalio.GetSupportedCameraTypes().Count == 1)
                {
                    Pritalio.Settings2D.Camera.HasCamera = TripleState.Yes;
                    Pritalio.Settings2D.Camera.Type = Pritalio.GetSupportedCameraTypes()[0];
                    Pritalio.Settings2D.SaveSettings();
                    Pritalio.Camera.ShowCameraDialog(UILogicController.MainFrame, true);
                }
                else
                {
                    Pritalio.Camera.ShowCameraDialog(UILogicController.MainFrame, false);
                    Pritalio.Settings2D.Camera.HasCamera = TripleState.No;
                }
                return;
            }
            // With several supported types, a type chosen earlier is kept and no dialog appears.
            // Only Undefined leads to the selection form.
            if (Pritalio.Settings2D.Camera.Type != CameraType.Undefined)
                return;

            FormCameraSelection formCameraSelection = new FormCameraSelection(Pritalio.GetSupportedCameraTypes());
            formCameraSelection.Text = "";
            // Cancelling the form returns without touching or saving the settings.
            if (formCameraSelection.ShowDialog(UILogicController.MainFrame) != DialogResult.OK)
                return;

            Pritalio.Settings2D.Camera.HasCamera = TripleState.Yes;
            Pritalio.Settings2D.Camera.Type = formCameraSelection.SelectedCameraType;
            // For these four machine types a near-field camera gets LensType None; any other
            // combination keeps the stored lens type.
            if (Pritalio.MachineType == PritalioTypes.ProtoPiXcel || Pritalio.MachineType == PritalioTypes.BoardCoater ||
                Pritalio.MachineType == PritalioTypes.AutoPiXcel || Pritalio.MachineType == PritalioTypes.E40)
            {
                if (formCameraSelection.SelectedCameraType == CameraType.NearField)
                    Pritalio.Settings2D.Camera.LensType = CameraLensType.None;
            }
            // The choice is saved before the dialog opens, the same order as in the single-type
            // path.
            Pritalio.Settings2D.SaveSettings();
            Pritalio.Camera.ShowCameraDialog(UILogicController.MainFrame, true);
        }

        /// <summary>
        /// Acts only when theType differs from the stored MachineType, so repeated calls with the
        /// same type do not read the file again. MachineType is set before loading, so if loading
        /// throws, the type is still recorded and a later call with that type does nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private void updateMachineParametersIfNecessary(PritalioTypes theType)
        {
            const string configFileName = "MachineParameterSystemConfiguration.xml";
            string fileName = configFileName;
            XmlDocument doc;
            Boolean enableLateralDampingParameter = true;
            Boolean enableReboundHeightOffset = false;
            TripleState isEnabled;
            double reboundHeightOffsetValue = 0;

            if (theType != MachineType)
            {
                MachineType = theType;
                // The existence check is relative to the current working directory. If the file is
                // not found there, the Configuration subfolder is used. Either way the name is
                // then joined with StartupPath, for example
                // StartupPath\Configuration\MachineParameterSystemConfiguration.xml.
                if (!System.IO.File.Exists(fileName))
                    fileName = @"Configuration\" + configFileName;
                fileName = System.IO.Path.Combine(Application.StartupPath, fileName);

                // The machine type is appended as a suffix, for example
                // MachineParameterSystemConfiguration.xml_E40. The grouped types below replace the
                // whole path with StartupPath plus the bare file name and the group suffix.
                fileName = fileName + "_" + theType.ToString();
                if (theType == PritalioTypes.ProtoLaser || theType == PritalioTypes.ProtoLaserU) //treat ProtoLas(e)r(U) as ProtoLaser
                {
                    fileName = System.IO.Path.Combine(Application.StartupPath, configFileName) + "_" + PritalioTypes.ProtoLaser;
                }

                // T60S, for example, reads
                // StartupPath\MachineParameterSystemConfiguration.xml_ProtoPiXcel.
                if (theType == PritalioTypes.ProtoPiXcel || theType == PritalioTypes.BoardCoater || theType == PritalioTypes.AutoPiXcel || theType == PritalioTypes.T60S
                    || theType == PritalioTypes.T30 || theType == PritalioTypes.E44_Compact) //treat as ProtoPiXcel
                {
                    fileName = System.IO.Path.Combine(Application.StartupPath, configFileName) + "_" + PritalioTypes.ProtoPiXcel;

                    if (theType == PritalioTypes.T60S || theType == PritalioTypes.T30 || theType == PritalioTypes.E44_Compact)
                    {
                        enableLateralDampingParameter = false;
                    }
                }

                doc = new XmlDocument();
                doc.XmlResolver = null;
                // With no file the document stays empty and the loops find nothing.
                // ReboundHeightOffset then becomes false with value 0, and LateralDamping.Enabled
                // is left as it was.
                if (System.IO.File.Exists(fileName))
                    doc.Load(fileName);

                // Together with the check above, lateral damping is forced off for T60S, T30,
                // E44_Compact, PritaLio_T60, ProtoPiXcel, BoardCoater and AutoPiXcel.
                if (PritalioTypes.PritaLio_T60 == MachineType || PritalioTypes.T30 == MachineType || PritalioTypes.ProtoPiXcel == MachineType ||
                    PritalioTypes.BoardCoater == MachineType || PritalioTypes.E44_Compact == MachineType || PritalioTypes.AutoPiXcel == MachineType)
                {
                    enableLateralDampingParameter = false;
                }

                // Matches the root element only when it is named ParameterDefinitions. The
                // expected layout is ParameterDefinitions/ParameterOverride, holding
                // ReboundHeightOffset/Enabled, ReboundHeightOffsetValue and
                // LateralDamping/Enabled.
                XmlNodeList parameterDefinitions = doc.SelectNodes("ParameterDefinitions");
                foreach (XmlNode parameterDefinition in parameterDefinitions)
                {
                    foreach (XmlNode node in parameterDefinition.ChildNodes)
                    {
                        if (node.Name == "ParameterOverride")
                        {
                            foreach (XmlNode parameterNode in node.ChildNodes)
                            {
                                if (parameterNode.Name == "ReboundHeightOffset")
                                {
                                    foreach (XmlNode nodeItem in parameterNode.ChildNodes)
                                    {
                                        if (nodeItem.Name == "Enabled")
                                        {
                                            // The comparison is exact and case-sensitive, so
                                            // "true" or " True" counts as disabled. Only the first
                                            // Enabled child is read because of the break.
                                            if (nodeItem.InnerXml == "True")
                                            {
                                                enableReboundHeightOffset = true;
                                            }
                                            break;
                                        }
                                    }
                                }
                                // If several entries appear, the last one that parses wins.
                                if (parameterNode.Name == "ReboundHeightOffsetValue")
                                {
                                    double val;
                                    if (!String.IsNullOrEmpty(parameterNode.InnerXml))
                                    {
                                        // A value that cannot be parsed is ignored and the earlier
                                        // value, 0 or a previously parsed entry, is kept. Parsing
                                        // uses the invariant culture, so the decimal separator
                                        // is a dot whatever the system settings.
                                        if (Double.TryParse(parameterNode.InnerXml, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                                        {
                                            reboundHeightOffsetValue = val;
                                        }
                                    }
                                }
                                if (parameterNode.Name == "LateralDamping")
                                {
                                    foreach (XmlNode nodeItem in parameterNode.ChildNodes)
                                    {
                                        if (nodeItem.Name == "Enabled")
                                        {
                                            // "True" gives Yes and anything else gives No. The
                                            // machine-type rule can still force No. The setting is
                                            // written only when an Enabled element exists.
                                            isEnabled = TripleState.No;
                                            if (nodeItem.InnerXml == "True")
                                            {
                                                isEnabled = TripleState.Yes;
                                            }
                                            if (enableLateralDampingParameter == false)
                                            {
                                                isEnabled = TripleState.No;
                                            }
                                            Pritalio.Parameters.LateralDamping.Enabled = isEnabled;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Applied after the scan, so a missing override resets the offset to disabled with
                // value 0.
                Pritalio.Parameters.ReboundHeightOffset.Enabled = enableReboundHeightOffset;
                // The parsed offset, 0 when none was found, is passed together with the entry's
                // own DefaultValue.
                Pritalio.Parameters.ReboundHeightOffsetEntryValue.SetValue(Pritalio.Parameters.ReboundHeightOffsetEntryValue.DefaultValue, reboundHeightOffsetValue);
            }
        }
        /// <summary>
        /// Returns whether the connection mutex was taken without waiting. "Local\" puts the name
        /// in the session namespace, so other processes in the same session that use this name
        /// compete for it. A false result means another holder has it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private bool lockConnection()
        {
            Control control;

            // The main frame, or the first open form when there is none, decides which thread does
            // the locking.
            if (UILogicController.MainFrame != null)
                control = UILogicController.MainFrame;
            else
                control = Application.OpenForms[0];
            if (control != null && control.InvokeRequired)
            {
                MachineLogicController.delegate_lockConnection del = new MachineLogicController.delegate_lockConnection(lockConnection);
                // A result that is not a bool is treated as failure to lock.
                object result = control.Invoke(del);

                if (result is bool)
                    return (bool)result;
                return false;
            }

            lock (myLockObject)
            {
                // Created once and not owned on creation, then reused by later calls.
                if (myConnectionMutex == null)
                    myConnectionMutex = new Mutex(false, "Local\\" + "ConnectionMutex");
                // WaitOne(0) returns at once, and the result is stored so releaseConnection knows
                // whether this side holds the mutex.
                return myIsMutexOwnedHere = myConnectionMutex.WaitOne(0, false);
            }
        }

        /// <summary>
        /// Releases the mutex only if lockConnection recorded ownership. It marshals to the same UI
        /// thread because only the owning thread may release a Mutex.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private void releaseConnection()
        {
            Control control;

            if (UILogicController.MainFrame != null)
                control = UILogicController.MainFrame;
            else
                control = Application.OpenForms[0];
            if (control != null && control.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate del = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(releaseConnection);
                control.Invoke(del);
                return;
            }

            // Holding myLockObject keeps the ownership flag and the release consistent with
            // lockConnection. Any exception from the release is swallowed.
            lock (myLockObject)
            {
                try
                {
                    // make sure we own the mutex, or this will fail
                    if (myIsMutexOwnedHere && myConnectionMutex != null)
                    {
                        myConnectionMutex.ReleaseMutex();
                        myIsMutexOwnedHere = false;
                    }
                }
                catch (System.Exception)
                {
                    // this must not fail, we must make sure it was permitted to acquire the connection mutex
                }
            }
        }
    }
}
