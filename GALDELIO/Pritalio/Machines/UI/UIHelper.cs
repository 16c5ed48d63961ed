/*
 * Shows service message boxes by way of InvokeIfRequired on a target control, and restyles
 * controls to system default colors and font. The shorter ShowServiceInfo overloads fill in the
 * owner cast to Control as the target and Strings.Information as the title. All of them end in
 * ShowServiceMessageBox with an OK button and an asterisk icon. Any exception while showing a box
 * is reported through ServiceExceptionMessage, and the caller gets DialogResult.None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

namespace GALDELIO.Pritalio.Machines.UI
{
	public static class UIHelper
	{
		internal static DialogResult ShowServiceInfo(IWin32Window theWindowOwner, string theMessage)
		{
			// If the owner is not a Control, the cast yields null, and that null becomes the
			// invoke target.
			return ShowServiceInfo(theWindowOwner as Control, theWindowOwner, theMessage, Strings.Information);
		}

		internal static DialogResult ShowServiceInfo(IWin32Window theWindowOwner, string theMessage, string theTitle)
		{
			return ShowServiceInfo(theWindowOwner as Control, theWindowOwner, theMessage, theTitle);
		}

		internal static DialogResult ShowServiceInfo(Control theControlToInvoke, IWin32Window theWindowOwner, string theMessage)
		{
			return ShowServiceInfo(theControlToInvoke, theWindowOwner, theMessage, Strings.Information);
		}

		internal static DialogResult ShowServiceInfo(Control theControlToInvoke, IWin32Window theWindowOwner, string theMessage, string theTitle)
		{
			return ShowServiceMessageBox(theControlToInvoke, theWindowOwner, theMessage, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		internal static DialogResult ShowServiceMessageBox(IWin32Window theWindowOwner, string theMessage, string theTitle, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
		{
			return ShowServiceMessageBox(theWindowOwner as Control, theWindowOwner, theMessage, theTitle, theButtons, theIcon);
		}

		internal static DialogResult ShowServiceMessageBox(Control theControlToInvoke, IWin32Window theWindowOwner, string theMessage, string theTitle, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
		{
			try
			{
				// The delegate writes aResult, so it stays None unless the delegate has run by the
				// time InvokeIfRequired returns.
				DialogResult aResult = DialogResult.None;
				theControlToInvoke.InvokeIfRequired(delegate
				{
					// The target may be null when the owner was not a Control; in that case only
					// the focus step is skipped, and the box still opens with the owner.
					if (theControlToInvoke != null)
					{
						theControlToInvoke.Focus();
					}
					aResult = MessageBox.Show(theWindowOwner, theMessage, theTitle, theButtons, theIcon);
				});
				return aResult;
			}
			catch (Exception theException)
			{
				// The title and then the message are passed as format arguments for the exception
				// text.
				ServiceExceptionMessage(UIStrings.ServiceMessageBox, theException, UIStrings.EXCEPTION_MESSAGE_BOX_DURING_SERVICE, theTitle, theMessage);
				return DialogResult.None;
			}
		}

		/// <summary>
		/// Follows the same flow as the overload above, but also sets the default button and does
		/// not focus the target first.
		/// </summary>
		internal static DialogResult ShowServiceMessageBox(Control theControlToInvoke, IWin32Window theWindowOwner, string theMessage, string theTitle, MessageBoxButtons theButtons, MessageBoxIcon theIcon, MessageBoxDefaultButton theDefaultButton)
		{
			DialogResult aResult = DialogResult.None;
			try
			{
				theControlToInvoke.InvokeIfRequired(delegate
				{
					aResult = MessageBox.Show(theWindowOwner, theMessage, theTitle, theButtons, theIcon, theDefaultButton);
				});
				return aResult;
			}
			catch (Exception theException)
			{
				ServiceExceptionMessage(UIStrings.STR_SERVICE_MESSAGE_BOX_SPECIAL, theException, UIStrings.EXCEPTION_MESSAGE_BOX_DURING_SERVICE, theTitle, theMessage);
				return DialogResult.None;
			}
		}

		internal static void ConvertToStandardButton(CProButton theButton)
		{
			// Runs first so BackColor is already the system control color when both gradient ends
			// copy it, which gives a flat fill.
			ConvertToStandardControl(theButton);
			theButton.GradientTop = theButton.BackColor;
			theButton.GradientBottom = theButton.BackColor;
			theButton.DisableForeColor = Color.FromKnownColor(KnownColor.ControlText);
			theButton.FillColor = Color.FromKnownColor(KnownColor.Control);
			theButton.FlatStyle = FlatStyle.Standard;
		}

		internal static void ConvertToStandardControl(Control theControl)
		{
			theControl.BackColor = Color.FromKnownColor(KnownColor.Control);
			theControl.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
			theControl.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		}

		public static void ServiceExceptionMessage(object theCaller, Exception theException, string theAdditionalMessage, params object[] theObjectsForStringFormat)
		{
			// A new EventsAndMessages is built with null for each report.
			new EventsAndMessages(null).ShowException(null, null, theException, theAdditionalMessage, theObjectsForStringFormat);
		}

		internal delegate DialogResult Delegate_InvokeAndShowDialog(Control theControlToInvoke, IWin32Window theOwner);

		internal delegate Result Delegate_SetModelessFormShowState(IWin32Window theWindowOwner, bool theDoShow);

		internal delegate void Delegate_SetState(bool isTrue);

		internal delegate void Delegate_Show(IWin32Window theOwner);

		internal delegate void Delegate_ShowModelessForm(Form theWindowOwner);
	}
}
