/*
 * Builds a localized message box from a MessageWithDataArgs and stores the button the user picked
 * in that object's MessageResult. ShowMessageWithData first re-runs itself on the thread of
 * ControlForInvoking when that control is given and needs it. It then asks getMessage for the text
 * and caption, picks an icon from InfoType and shows the box. getMessage maps each MessageType to
 * resource keys, all looked up under one resource name, and fills them from the Parameters array.
 * Whenever the expected parameters are missing or of another type, it falls back to a shorter
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    /// <summary>
    /// MessageWithData class has a ShowMessageWithData method which creates and processes outputs of 
    /// a message depending on a given data arguments.
    /// </summary>
    [ComVisible(false)]
    public static class MessageWithData
    {
        /// <summary>
        /// Has the same signature as ShowMessageWithData, so that method can be handed to
        /// Control.Invoke and re-entered on the control's thread.
        /// </summary>
        private delegate void delegate_ShowMessageWithData(MessageWithDataArgs theArgs);
        /// <summary>
        /// The method can create and process different outputs depending 
        /// on a given data arguments. 
        /// </summary>
        /// <param name="theArgs">This argument contains different data (including 
        /// a result of a message's processing) depending on a given data arguments.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowMessageWithData(MessageWithDataArgs theArgs)
        {
            // With no args there is nowhere to read the message from or store a result, so nothing
            // is shown.
            if (theArgs == null) return;

            // InvokeRequired is true when the calling thread is not the one that created the
            // control's handle. If ControlForInvoking is null, the box is shown on the calling
            // thread.
            if (theArgs.ControlForInvoking != null && theArgs.ControlForInvoking.InvokeRequired)
            {
                delegate_ShowMessageWithData d = 
                    new delegate_ShowMessageWithData(ShowMessageWithData);

                // Control.Invoke blocks until the nested call finishes on the control's thread.
                // That call sees InvokeRequired as false, so it takes the display path and writes
                // MessageResult into this same theArgs object before Invoke returns.
                object ret = theArgs.ControlForInvoking.Invoke(
                    d, new object[] { theArgs });

                // Because the marshalled call returns void, ret is null here and the result
                // stored by the call on the UI thread is kept.
                if (ret is DialogResult)
                {
                    theArgs.MessageResult = (DialogResult)ret;
                }
                else if (ret != null)
                {
                    theArgs.MessageResult = DialogResult.None;
                }

                // Returning here stops the box from being shown a second time from the calling
                // thread.
                return;
            }

            string msg;
            string caption;

            // Definite assignment forces every switch branch in getMessage to set both out values,
            // so msg and caption are always assigned here.
            getMessage(theArgs, out msg, out caption);

            MessageBoxIcon icon;

            // Only InfoType.Error gets the Hand icon. Every other InfoType falls through to
            // Asterisk.
            if (theArgs.InfoType == InfoType.Error)
            {
                icon = MessageBoxIcon.Hand;
            }
            else
            {
                icon = MessageBoxIcon.Asterisk;
            }

            // The value returned by the box becomes MessageResult, which the caller reads after
            // this method returns on either path.
            theArgs.MessageResult = UIHelper.ShowServiceMessageBox(
                  null, theArgs.MessageWindowOwner, msg, caption,
                  theArgs.ButtonTypes, icon);
        }

        /// <summary>
        /// The method generate a message according to the given message's data.
        /// </summary>
        /// <param name="theArgs">This argument consists of data with which a message can be 
        /// generated.</param>
        /// <param name="theMessage">This argument is a generated message's text.</param>
        /// <param name="theTitle">This argument is a generated message's title (caption).
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void getMessage(
            MessageWithDataArgs theArgs, 
            out string theMessage, 
            out string theTitle)
        {
            // This one resource name is passed to every TranslationController.tr lookup in this
            // method.
            string localizationFilepath = "GALDELIO.Pritalio.UI.MachineMessages";

            // theArgs is dereferenced here, so callers must pass a non-null object.
            // ShowMessageWithData guarantees this through its early return.
            switch (theArgs.MessageType)
            {
                case MessageWithDataArgs.Type.ErrorAddingParamset:
                    // With no parameters there is nothing to put into the error text, so the
                    // generic unknown-result text is used instead.
                    if (theArgs == null || theArgs.Parameters == null || theArgs.Parameters.Length < 1)
                    {
                        theMessage = TranslationController.tr(
                            "MSG_UNKNOWNRESULT", localizationFilepath);
                    }
                    else
                    {
                        // Only Parameters[0] is passed as a format argument. Any further elements
                        // are ignored.
                        theMessage = string.Format(TranslationController.tr(
                            "MSG_ERRORADDINGPARAMSET", localizationFilepath),
                            theArgs.Parameters[0]);
                    }

                    theTitle = TranslationController.tr(
                        "TITLE_ERRORADDINGPARAMSET", localizationFilepath);

                    break;

                case MessageWithDataArgs.Type.ShowFiducialResults:
                    theTitle = TranslationController.tr(
                        "TITLE_SHOWFIDUCIALRESULTS", localizationFilepath);

                    // This text stays as the message only if no FiducialSearchResult is found in
                    // Parameters.
                    theMessage = TranslationController.tr(
                        "MSG_NOFIDUCIALSFOUND", localizationFilepath);

                    List<FiducialSearchResult> listOfFiducials = new List<FiducialSearchResult>();

                    // The null test sits in the loop condition, so a null Parameters array simply
                    // yields an empty list.
                    for (int i = 0;
                        theArgs.Parameters != null && i < theArgs.Parameters.Length;
                        i++)
                    {
                        // The is test is false for null and for other types, so those entries are
                        // skipped. For example, Parameters { resultA, "x", null, resultB } gives a
                        // list of two.
                        if (theArgs.Parameters[i] is FiducialSearchResult)
                        {
                            listOfFiducials.Add(theArgs.Parameters[i] as FiducialSearchResult);
                        }
                    }

                    if (listOfFiducials.Count > 0)
                    {
                        // The count and a newline are passed to the header text, so for the
                        // example above the header is formatted with 2.
                        theMessage = string.Format(TranslationController.tr(
                            "MSG_NUMBERFIDUCIALS", localizationFilepath),
                            listOfFiducials.Count, Environment.NewLine);

                        for (int i = 0; i < listOfFiducials.Count; i++)
                        {
                            // Each result is appended with its zero-based position in the filtered
                            // list, followed by PosX, PosY, Diameter_mm, Angle, Scale, Score, Time
                            // and a newline. In the example, resultA gets 0 and resultB gets 1,
                            // whatever their positions in Parameters.
                            theMessage = theMessage + string.Format(TranslationController.tr(
                                "MSG_ONEFIDUCIALRESULT", localizationFilepath),
                                i,
                                listOfFiducials[i].PosX,
                                listOfFiducials[i].PosY,
                                listOfFiducials[i].Diameter_mm,
                                listOfFiducials[i].Angle,
                                listOfFiducials[i].Scale,
                                listOfFiducials[i].Score,
                                listOfFiducials[i].Time,
                                Environment.NewLine);
                        }
                    }

                    break;

                case MessageWithDataArgs.Type.NoMachineOfTypeFound:
                    theTitle = TranslationController.tr(
                        "TITLE_NO_MACHINE_FOUND", localizationFilepath);

                    theMessage = TranslationController.tr(
                        "MSG_NO_MACHINE_FOUND", localizationFilepath);

                    // Add descriptions about all connected machines
                    if (theArgs.Parameters != null && theArgs.Parameters.Length > 0 &&
                        theArgs.Parameters[0] is Dictionary<ConnectionDescription.Immutable, PritalioTypes>)
                    {
                        // Each connected machine adds one line, formatted from the dictionary key
                        // and value. Lines follow the dictionary's enumeration order. The braces
                        // inside this key are part of the literal key string passed to tr.
                        foreach (KeyValuePair<ConnectionDescription.Immutable, PritalioTypes> kv in
                            theArgs.Parameters[0] as Dictionary<ConnectionDescription.Immutable, PritalioTypes>)
                        {
                            theMessage += Environment.NewLine;
                            theMessage += string.Format(
                                TranslationController.tr(
                                "MSG_{0}_{1}_CONNECTED_DEVICE_DESCR",
                                localizationFilepath),
                                kv.Key,
                                kv.Value);
                        }
                    }

                    break;

                case MessageWithDataArgs.Type.ShowLinesResults:
                    theTitle = TranslationController.tr(
                        "TITLE_SHOWLINESRESULTS", localizationFilepath);

                    // A missing parameter, or a first parameter that is not a LineFinderResult,
                    // gives the generic unknown-result text. The title is still the lines title.
                    if (theArgs.Parameters == null
                        || theArgs.Parameters.Length < 1
                        || !(theArgs.Parameters[0] is LineFinderResult))
                    {
                        theMessage = TranslationController.tr(
                            "MSG_UNKNOWNRESULT", localizationFilepath);

                        break;
                    }

                    LineFinderResult lineFinderResult = theArgs.Parameters[0] as LineFinderResult;

                    // A failed search and a successful one with no lines both give the no-lines
                    // text.
                    if (!lineFinderResult.Succesfull
                        || lineFinderResult.Lines == null || lineFinderResult.Lines.Count < 1)
                    {
                        theMessage = TranslationController.tr(
                            "MSG_NOLINESFOUND", localizationFilepath);

                        break;
                    }

                    // A single line has no partner to measure a distance to. Two or more lines
                    // show MeasuredDistance_mm instead.
                    if (lineFinderResult.Lines.Count == 1)
                    {
                        theMessage = TranslationController.tr(
                                "MSG_NOPARALLELLINESFOUND", localizationFilepath);
                    }
                    else
                    {
                        theMessage = string.Format(
                            TranslationController.tr(
                                "MSG_LINEDISTANCE", localizationFilepath),
                            lineFinderResult.MeasuredDistance_mm, Environment.NewLine);
                    }

                    // Adds an empty line between the header text and the per-line list.
                    theMessage = theMessage + Environment.NewLine;

                    for (int i = 0; i < lineFinderResult.Lines.Count; i++)
                    {
                        // The number shown is each line's own Index property, not the loop
                        // counter, so it can differ from the line's position in Lines.
                        theMessage = theMessage + string.Format(
                            TranslationController.tr(
                                "MSG_LINERESULT", localizationFilepath),
                            lineFinderResult.Lines[i].Index,
                            lineFinderResult.Lines[i].Radius,
                            lineFinderResult.Lines[i].Angle,
                            Environment.NewLine);
                    }

                    break;

                case MessageWithDataArgs.Type.WrongDeviceType:
                    theTitle = TranslationController.tr(
                        "TITLE_WRONGDEVICETYPE", localizationFilepath);

                    theMessage = TranslationController.tr(
                        "MSG_WRONGDEVICETYPE", localizationFilepath);

                    // The connected-type and wanted-type text is added only when both of the first
                    // two parameters are present and non-null. Otherwise only the base text is
                    // shown.
                    if (theArgs.Parameters != null &&
                        theArgs.Parameters.Length > 1
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[1] != null)
                    {
                        // If the lookup or formatting throws, the exception is discarded and the
                        // message keeps its base text without the extra line.
                        try
                        {
                            string additionalTextParts = Environment.NewLine + string.Format(
                               TranslationController.tr(
                                       "MSG_CONNECTEDANDWANTEDTYPE", localizationFilepath),
                               theArgs.Parameters[0],
                               theArgs.Parameters[1]);
                            
                            theMessage += additionalTextParts;
                        }
                        catch
                        {
                        }
                    }

                    break;

                case MessageWithDataArgs.Type.IncorrectNumberOfFiducials:
                    theTitle = TranslationController.tr(
                        "TITLE_WRONGFIDUCIALS", localizationFilepath);

                    int numberFids = 0;

                    // Only a boxed Int32 is read. A missing value or any other numeric type leaves
                    // the count at 0, and 0 is what gets shown.
                    if (theArgs.Parameters != null
                        && theArgs.Parameters.Length > 0
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[0] is Int32)
                    {
                        numberFids = (Int32)theArgs.Parameters[0];
                    }

                    theMessage = string.Format(
                        TranslationController.tr(
                        "MSG_{0}_WRONGFIDUCIALS", localizationFilepath), numberFids);

                    break;

                case MessageWithDataArgs.Type.LoadCalibrationFailed:
                    theTitle = TranslationController.tr(
                                            "TITLE_LOAD_CALIBRATION_FAILED", localizationFilepath);
                    // With no string parameter, an empty file name is put into the message.
                    string filenameCal = string.Empty;

                    if (theArgs.Parameters != null
                        && theArgs.Parameters.Length > 0
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[0] is String)
                    {
                        filenameCal = theArgs.Parameters[0] as string;
                    }

                    theMessage = string.Format(
                        TranslationController.tr(
                        "MSG_{0}_LOAD_CALIBRATION_FAILED", localizationFilepath), filenameCal);

                    break;

                // This case and the next two reuse the same load-calibration-failed title. Each of
                // the three formats its own key with the file name from Parameters[0], or an empty
                // string when none is given.
                case MessageWithDataArgs.Type.LoadAdjustedCalibration_FileNotFound:
                    theTitle = TranslationController.tr(
                                            "TITLE_LOAD_CALIBRATION_FAILED", localizationFilepath);
                    string filenameAdjCal = string.Empty;

                    if (theArgs.Parameters != null
                        && theArgs.Parameters.Length > 0
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[0] is String)
                    {
                        filenameAdjCal = theArgs.Parameters[0] as string;
                    }

                    theMessage = string.Format(
                        TranslationController.tr(
                        "MSG_{0}_ADJUSTED_CALIB_FILE_NOT_FOUND", localizationFilepath), filenameAdjCal);

                    break;

                case MessageWithDataArgs.Type.LoadAdjustedCalibration_TransformationFailed:
                    theTitle = TranslationController.tr(
                                            "TITLE_LOAD_CALIBRATION_FAILED", localizationFilepath);
                    string filenameTransCal = string.Empty;

                    if (theArgs.Parameters != null
                        && theArgs.Parameters.Length > 0
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[0] is String)
                    {
                        filenameTransCal = theArgs.Parameters[0] as string;
                    }

                    theMessage = string.Format(
                        TranslationController.tr(
                        "MSG_{0}_ADJUSTED_CALIB_TRANSFORM_FAILED", localizationFilepath), filenameTransCal);

                    break;

                case MessageWithDataArgs.Type.LoadAdjustedCalibration_AlgoFailed:
                    theTitle = TranslationController.tr(
                                            "TITLE_LOAD_CALIBRATION_FAILED", localizationFilepath);
                    string filenameAlgoCal = string.Empty;

                    if (theArgs.Parameters != null
                        && theArgs.Parameters.Length > 0
                        && theArgs.Parameters[0] != null
                        && theArgs.Parameters[0] is String)
                    {
                        filenameAlgoCal = theArgs.Parameters[0] as string;
                    }

                    theMessage = string.Format(
                        TranslationController.tr(
                        "MSG_{0}_ADJUSTED_CALIB_ALGO_FAILED", localizationFilepath), filenameAlgoCal);

                    break;

                default:
                    // MessageType values without a case of their own get this text, which does not
                    // go through TranslationController. It shows the enum value's name after the
                    // fixed prefix.
                    theMessage = "Undefined message: " + theArgs.MessageType.ToString();
                    theTitle = "Undefined message";

                    break;
            }
        }
    }
}
