/*
 * Event argument classes used to ask the UI to show a message box. Both hand the control used for
 * invoking, the owner window, the info type and the buttons to their base classes and add only a
 * message type. MessageWithDataArgs carries its own Type enum plus extra parameters, while
 * MessageEventArgs carries a MessageEventType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Info;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    //*********************************************************************
    // event args used when a message box should be shown
    //*********************************************************************
    /// <summary>
    /// This class can be used to parse the desired type of message to be shown.
    /// </summary>
    [ComVisible(false)]
    public class MessageWithDataArgs : MessageWithDataParent
    {
        #region [..] Constants and Enums [..]
        /// <summary>
        /// Specifies the reason OR the desired method for how to show the error message.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Members are numbered implicitly from 0 in order, so ErrorAddingParamset is 0 and
            /// LoadAdjustedCalibration_AlgoFailed is 9; inserting a member changes the values of
            /// all later ones.
            /// </summary>
            ErrorAddingParamset,
            ShowFiducialResults,
            ShowLinesResults,
            WrongDeviceType,
            IncorrectNumberOfFiducials,
            NoMachineOfTypeFound,
            LoadCalibrationFailed,

            /// <summary>
            /// The three LoadAdjustedCalibration members tell apart a missing file, a failed
            /// transformation and a failed algorithm for the same load.
            /// </summary>
            LoadAdjustedCalibration_FileNotFound,
            LoadAdjustedCalibration_TransformationFailed,
            LoadAdjustedCalibration_AlgoFailed,
        };
        #endregion

        private Type m_MessageType;
        public Type MessageType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_MessageType; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_MessageType = value; }
        }

        /// <summary>
        /// theParameters go to the base unchanged; when no extra arguments are given, params
        /// supplies an empty array rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageWithDataArgs(Control theControlToInvoke, IWin32Window theMessageOwner, InfoType theInfoType, 
            MessageBoxButtons theButtonTypes, Type theMessageType, params object [] theParameters) :
            base(theControlToInvoke, theMessageOwner, theInfoType, theButtonTypes, theParameters)
        {
            // The message type is the only state this class adds, and it is set after the base
            // constructor has run.
            m_MessageType = theMessageType;
        }
    }
    //*********************************************************************
    // event args used when a message box should be shown
    //*********************************************************************
    [ComVisible(false)]
    public class MessageEventArgs : MessageArgsBase
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private MessageEventType m_MessageType;
        public MessageEventType MessageType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_MessageType; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_MessageType = value; }
        }

        /// <summary>
        /// The parameter order differs from MessageWithDataArgs: here the event type comes before
        /// the info type, while there the Type comes after the buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageEventArgs(Control theControlToInvoke, IWin32Window theMessageOwner, MessageEventType theEventType, InfoType theInfoType, 
            MessageBoxButtons theButtonTypes) : 
            base(theControlToInvoke, theMessageOwner, theInfoType, theButtonTypes)
        {
            // Stores the event type; all other arguments are handled by the base constructor.
            m_MessageType = theEventType;
        }
    }
}
