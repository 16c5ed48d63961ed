/*
 * Builds the text and title of an information or error message box from a message type and a
 * parameter array, then shows it and stores the dialog result on the arguments object.
 * ShowMessageWithData is the entry point: when the arguments carry a control whose InvokeRequired
 * is true, it re-enters itself on that control's thread through Invoke. Otherwise getMessage is
 * called first to pick the text and title, and then the box is shown through UIHelper. The
 * arguments object is shared state: callers set MessageType, InfoType, ButtonTypes and Parameters,
 * and read MessageResult after the call returns.
 */
using System;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using static GALDELIO.Pritalio.Machines.Common.ConnectionDescription;
using GALDELIO.Pritalio.Machines.UI;
using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
    /// <summary>
    ///     Displays a message with data (at least one class have to be derived from MessageWithDataParent)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static partial class MessageWithData
    {
        /// <summary>
        ///     Displays the message.
        /// </summary>
        /// <param name="theArgs">The arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowMessageWithData(MessageWithDataArgs theArgs)
        {
            // A null argument shows nothing and leaves no result anywhere, because there is no
            // object to store it on.
            if (null == theArgs)
            {
                return;
            }

            // With no control the box is shown on the calling thread; with a control it is shown
            // directly only when already on that control's thread.
            if ((null == theArgs.ControlForInvoking) || !theArgs.ControlForInvoking.InvokeRequired)
            {
                string aTitle, aMessage;
                getMessage(theArgs, out aMessage, out aTitle);

                // Only InfoType.Error gets the error icon; every other InfoType value falls back
                // to the information icon.
                var aIconType = InfoType.Error == theArgs.InfoType 
                    ? System.Windows.Forms.MessageBoxIcon.Error 
                    : System.Windows.Forms.MessageBoxIcon.Information;

                var aResult = UIHelper.ShowServiceMessageBox(theArgs.ControlForInvoking, 
                    aMessage, aTitle, 
                    theArgs.ButtonTypes, aIconType);

                theArgs.MessageResult = aResult;
            }
            else
            {
                // The delegate has the same signature as this method, so the marshalled call runs
                // the direct branch on the control's thread.
                var aDelegate = new delegate_ShowMessageWithData(ShowMessageWithData);

                // Invoke blocks until the re-entered call finishes, so MessageResult has already
                // been written on the shared arguments object when this returns.
                var aResult = theArgs.ControlForInvoking.Invoke(aDelegate, new object[] { theArgs });

                // The re-entered call returns void, so aResult is null and the value stored on the
                // UI thread is kept; only a returned DialogResult replaces it.
                if (aResult is System.Windows.Forms.DialogResult)
                {
                    theArgs.MessageResult = (System.Windows.Forms.DialogResult)aResult;
                }
            }
        }
        /// <summary>
        ///     Gets the message and the title for the message type of the arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void getMessage(object theArgs, out string theMessage, out string theTitle)
        {
            // theArgs must be both a MessageWithDataArgs and a MessageWithDataParent; if it is
            // not, one of these casts throws before any case is reached.
            var aMessageType = ((MessageWithDataArgs)theArgs).MessageType;
            var aParameters = ((MessageWithDataParent)theArgs).Parameters;

            // Each case assigns both out parameters on every path, and each treats a null or too
            // short Parameters array as missing data rather than failing.
            switch (aMessageType)
            {
                case MessageWithDataType.ExecProgress:
                    // Only the first parameter is used; any further entries are ignored.
                    if ((null != theArgs)
                        && (null != aParameters)
                        && (aParameters.Length >= 1))
                    {
                        theMessage = MessageHelper.format("Progress in Millisec: {0}", new object[] { aParameters[0] });
                    }
                    else
                    {
                        theMessage = MessageHelper.translate("Unknown");
                    }
                    theTitle = MessageHelper.translate("Info");
                    break;
                case MessageWithDataType.ExecLineMeasureImageFailed:
                    theTitle = MessageHelper.translate("Info");
                    theMessage = MessageHelper.translate("Unknown");

                    // Entries that are not FiducialSearchResult are skipped, so {resultA, "x",
                    // resultB} yields a count of 2 with occurrences numbered 0 and 1.
                    var aListE = new System.Collections.Generic.List<FiducialSearchResult>();
                    if (null != aParameters)
                    {
                        for (var i = 0; i < aParameters.Length; i++)
                        {
                            if (aParameters[i] is FiducialSearchResult)
                            {
                                aListE.Add(aParameters[i] as FiducialSearchResult);
                            }
                        }
                    }
                    // With no matching entries the message stays "Unknown"; otherwise a header
                    // with the count is followed by one formatted line per result.
                    if (0 < aListE.Count)
                    {
                        theMessage = MessageHelper.format("LineMeasureFailedMultipleOccurences", new object[] { aListE.Count, Environment.NewLine });
                        for (var j = 0; j < aListE.Count; j++)
                        {
                            theMessage += MessageHelper.format(
                                "LineMeasureFailedOccurence",
                                new object[] { j, aListE[j].PosX, aListE[j].PosY, aListE[j].Diameter_mm, aListE[j].Angle, aListE[j].Scale, aListE[j].Score, aListE[j].Time, Environment.NewLine });
                        }
                    }
                    break;
                case MessageWithDataType.ExecMeasureError:
                    theTitle = MessageHelper.translate("MeasureError");
                    // Only a LineFinderResult in the first slot is inspected; any other value
                    // falls through to the generic functional error.
                    if ((null != aParameters)
                        && (aParameters.Length >= 1)
                        && (aParameters[0] is LineFinderResult))
                    {
                        var aLineFinderResult = aParameters[0] as LineFinderResult;

                        // A result that is unsuccessful, or that has a null or empty Lines list,
                        // is reported as a functional error rather than a measurement.
                        if (aLineFinderResult.Succesfull && (aLineFinderResult.Lines != null) && (aLineFinderResult.Lines.Count >= 1))
                        {
                            // One line gives the single-line text; two or more give the text with
                            // MeasuredDistance_mm, because a distance needs two lines.
                            if (1 == aLineFinderResult.Lines.Count)
                            {
                                theMessage = MessageHelper.translate("MeasureErrorSingleLine");
                            }
                            else
                            {
                                theMessage = MessageHelper.format("MeasureErrorDimension", new object[] { aLineFinderResult.MeasuredDistance_mm, Environment.NewLine });
                            }
                            theMessage += Environment.NewLine;

                            // Each detected line adds its Index, Radius and Angle on its own row.
                            for (var s = 0; s < aLineFinderResult.Lines.Count; s++)
                            {
                                theMessage += MessageHelper.format(
                                    "MeasureErrorDimension2",
                                    new object[] { aLineFinderResult.Lines[s].Index, aLineFinderResult.Lines[s].Radius, aLineFinderResult.Lines[s].Angle, Environment.NewLine });
                            }
                        }
                        else
                        {
                            theMessage = MessageHelper.translate("Functional Error");
                        }
                    }
                    else
                    {
                        theMessage = MessageHelper.translate("Functional Error");
                    }
                    break;
                case MessageWithDataType.ExecInvalidParameterCast:
                    theTitle = MessageHelper.translate("Info");
                    theMessage = MessageHelper.translate("Unknown");
                    // At least two non-null parameters are needed; with fewer, the message stays
                    // "Unknown".
                    if ((null != aParameters)
                        && (aParameters.Length > 1)
                        && (aParameters[0] != null)
                        && (aParameters[1] != null))
                    {
                        // If formatting throws, the exception is discarded and the message stays
                        // "Unknown", so no exception reaches the caller from this case.
                        try
                        {
                            var aCastErrorMessage = Environment.NewLine + MessageHelper.format(
                                "InvalidParameterCast",
                                new object[] { aParameters[0], aParameters[1] });

                            // The cast details are appended after a line break, so the shown text
                            // begins with "Unknown".
                            theMessage += aCastErrorMessage;
                        }
                        catch
                        {
                        }
                    }
                    break;
                case MessageWithDataType.ExecDataInt:
                    theTitle = MessageHelper.translate("Info");
                    // Zero is shown whenever the first parameter is not a boxed int; a boxed long
                    // of 5, for example, fails the is-int test and displays 0.
                    var anInt = 0;
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] != null)
                        && (aParameters[0] is int))
                    {
                        anInt = (int)aParameters[0];
                    }
                    theMessage = MessageHelper.format("IntMessage", new object[] { anInt });
                    break;
                case MessageWithDataType.ExecFailedToLoadLogicBoard:
                    theTitle = MessageHelper.translate("Error");
                    theMessage = MessageHelper.translate("MessageLogicBoardsCommonError");
                    // Any other first parameter type leaves only the common logic board text.
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] is System.Collections.Generic.Dictionary<Immutable, PritalioTypes>))
                    {
                        var aDictionary = aParameters[0] as System.Collections.Generic.Dictionary<Immutable, PritalioTypes>;
                        // Each dictionary entry adds one line with its key and value, in the
                        // dictionary's enumeration order.
                        foreach (var anItem in aDictionary)
                        {
                            theMessage += Environment.NewLine;
                            theMessage += MessageHelper.format("MessageLogicBoards", new object[] { anItem.Key, anItem.Value });
                        }
                    }
                    break;
                case MessageWithDataType.ExecData:
                    theTitle = MessageHelper.translate("Info");
                    // A missing or non-string first parameter is shown as an empty string instead
                    // of failing.
                    var aMessage = string.Empty;
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] != null)
                        && (aParameters[0] is string))
                    {
                        aMessage = aParameters[0] as string;
                    }
                    theMessage = MessageHelper.format("Message", new object[] { aMessage });
                    break;
                case MessageWithDataType.ExecSmemFileLoadFailed:
                    theTitle = MessageHelper.translate("Error");
                    // Same rule as ExecData: only a string first parameter is used, otherwise the
                    // file part is empty.
                    var aFileMessage = string.Empty;
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] != null)
                        && (aParameters[0] is string))
                    {
                        aFileMessage = aParameters[0] as string;
                    }
                    theMessage = MessageHelper.format("SmemFileLoadFailedMachine", new object[] { aFileMessage });
                    break;
                case MessageWithDataType.ExecCouldNotMatchReference:
                    theTitle = MessageHelper.translate("Error");
                    // Same string-or-empty rule; the text is passed under the key
                    // Could_Not_Initialize_LineScan.
                    var aReferenceMessage = string.Empty;
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] != null)
                        && (aParameters[0] is string))
                    {
                        aReferenceMessage = aParameters[0] as string;
                    }
                    theMessage = MessageHelper.format("Could_Not_Initialize_LineScan", new object[] { aReferenceMessage });
                    break;
                case MessageWithDataType.ExecText:
                    theTitle = MessageHelper.translate("Info");
                    // The text is passed through a plain "{0}" pattern, so it is shown as given or
                    // as an empty string.
                    var aText = string.Empty;
                    if ((null != aParameters)
                        && (aParameters.Length > 0)
                        && (aParameters[0] != null)
                        && (aParameters[0] is string))
                    {
                        aText = aParameters[0] as string;
                    }
                    theMessage = MessageHelper.format("{0}", new object[] { aText });
                    break;
                default:
                    // Unlisted types build their text and title here without MessageHelper, and
                    // the enum name follows the text directly with no separator.
                    theMessage = "Internal error. Unkown message" + aMessageType.ToString();
                    theTitle = "Info";
                    break;
            }
        }

        /// <summary>
        /// Matches ShowMessageWithData exactly, so Control.Invoke can call it with the arguments
        /// packed into a one-element object array.
        /// </summary>
        private delegate void delegate_ShowMessageWithData(MessageWithDataArgs theArgs);
    }
}
