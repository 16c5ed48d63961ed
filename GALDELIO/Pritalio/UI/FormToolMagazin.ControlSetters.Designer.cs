namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.UI.Common.CoreResources.Controls;

	public partial class FormToolMagazin : GALDELIO.Core.UI.Common.OperationView
	{
		#region Designer

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object e, System.Windows.Forms.Padding o){((System.Windows.Forms.Control)e).Margin = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelTextRendering(object e, System.Drawing.Text.TextRenderingHint o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)e).theTextRendering = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelUseScrollBar(object e, bool o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)e).UseScrollBar = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel)e).VisualTheme = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object e, System.Windows.Forms.AnchorStyles o){((System.Windows.Forms.Control)e).Anchor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonDialogResult(object e, System.Windows.Forms.DialogResult o){((System.Windows.Forms.Button)e).DialogResult = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color ColorFromRgb(int e, int o, int p){return System.Drawing.Color.FromArgb(e, o, p);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonDisableForeColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).DisableForeColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetColorWhite(){return System.Drawing.Color.White;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonFillColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).FillColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonGradientBottom(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).GradientBottom = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonGradientTop(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).GradientTop = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonIsLocalizable(object e, bool o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).IsLocalizable = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonLocKey(object e, object o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).LocKey = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonPrimaryButton(object e, bool o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).PrimaryButton = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonSizePolicy(object e, GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).SizePolicy = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonTextRendering(object e, System.Drawing.Text.TextRenderingHint o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).theTextRendering = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseVisualStyleBackColor(object e, bool o){((System.Windows.Forms.ButtonBase)e).UseVisualStyleBackColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton)e).VisualTheme = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddClickHandler(object e, object o){((System.Windows.Forms.Control)e).Click += (System.EventHandler)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxBorderColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).BorderColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxDisableColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).DisableColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxFrameColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).FrameColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxIsLocalizable(object e, bool o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).IsLocalizable = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxLocKey(object e, object o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).LocKey = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMinimumSize(object e, System.Drawing.Size o){((System.Windows.Forms.Control)e).MinimumSize = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxTabStop(object e, bool o){((System.Windows.Forms.GroupBox)e).TabStop = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGroupBoxVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox)e).VisualTheme = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScroll(object e, bool o){((System.Windows.Forms.ScrollableControl)e).AutoScroll = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFlowDirection(object e, System.Windows.Forms.FlowDirection o){((System.Windows.Forms.FlowLayoutPanel)e).FlowDirection = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPadding(object e, System.Windows.Forms.Padding o){((System.Windows.Forms.Control)e).Padding = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineOrientation(object e, System.Windows.Forms.Orientation o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).Orientation = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineShadowColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).ShadowColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object e, object o){((System.Windows.Forms.Control)e).Text = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLineVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl)e).VisualTheme = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelTextAlign(object e, System.Drawing.ContentAlignment o){((System.Windows.Forms.Label)e).TextAlign = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxButtonCheckedColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).ButtonCheckedColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxButtonContourColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).ButtonContourColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxDisableForeColor(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).DisableForeColor = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientBottom(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).GradientBottom = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxGradientTop(object e, System.Drawing.Color o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).GradientTop = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxLocKey(object e, object o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).LocKey = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRightToLeft(object e, System.Windows.Forms.RightToLeft o){((System.Windows.Forms.Control)e).RightToLeft = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCheckBoxVisualTheme(object e, GALDELIO.Core.UI.Common.CoreResources.StyleTheme o){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox)e).VisualTheme = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCheckedChangedHandler(object e, object o){((System.Windows.Forms.CheckBox)e).CheckedChanged += (System.EventHandler)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleDimensions(object e, System.Drawing.SizeF o){((System.Windows.Forms.ContainerControl)e).AutoScaleDimensions = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object e, System.Windows.Forms.AutoScaleMode o){((System.Windows.Forms.ContainerControl)e).AutoScaleMode = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetClientSize(object e, System.Drawing.Size o){((System.Windows.Forms.Form)e).ClientSize = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormLocKey(object e, object o){((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)e).LocKey = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetName(object e, object o){((System.Windows.Forms.Control)e).Name = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShowDialogButtons(object e, object o){((GALDELIO.Core.UI.Common.OperationView)e).ShowDialogButtons = (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeLayoutOf(object e, bool o){((System.Windows.Forms.Control)e).ResumeLayout(o);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformLayoutOf(object e){((System.Windows.Forms.Control)e).PerformLayout();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeLayoutWith(object e, bool o){((System.Windows.Forms.Control)e).ResumeLayout(o);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformLayoutOnControl(object e){((System.Windows.Forms.Control)e).PerformLayout();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsInvokeRequired(object e){return ((System.Windows.Forms.Control)e).InvokeRequired;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeWithArgs(object e, object o, object p){return ((System.Windows.Forms.Control)e).Invoke((System.Delegate)o, (object[])p);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color ColorFromArgb(int e, int o, int p, int t){return System.Drawing.Color.FromArgb(e, o, p, t);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetColorRed(){return System.Drawing.Color.Red;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCloseIconVisible(object e, bool o){((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)e).CloseIconVisible = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetClearIcon(){return GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_Clear;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object IconToBitmap(object e){return ((System.Drawing.Icon)e).ToBitmap();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAcceptIcon(){return GALDELIO.Core.UI.Common.CoreResources.Icons.FaultMon_Accept;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetWarningIcon(){return GALDELIO.Core.UI.Common.CoreResources.Icons.Messages_ShowWarningMessages;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectedIndexChangedHandler(object e, object o){((System.Windows.Forms.ComboBox)e).SelectedIndexChanged += (System.EventHandler)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddMouseEnterHandler(object e, object o){((System.Windows.Forms.Control)e).MouseEnter += (System.EventHandler)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetComboBoxCount(object e){return ((System.Collections.Generic.List<GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox>)e).Count;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Translate(object e, object o){return GALDELIO.Core.Utility.TranslationController.tr((string)e, o);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolTipText(object e, object o, object p){((System.Windows.Forms.ToolTip)e).SetToolTip((System.Windows.Forms.Control)o, (string)p);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolTipLocKey(object e, object o, object p){((GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolTip)e).SetToolTipLocKey((System.Windows.Forms.Control)o, (string)p);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoPopDelay(object e, int o){((System.Windows.Forms.ToolTip)e).AutoPopDelay = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMachineIconEmpty(){return GALDELIO.Core.UI.Common.CoreResources.Pictures.MachineIconEmpty;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMachineIcon(){return GALDELIO.Core.UI.Common.CoreResources.Pictures.MachineIcon;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolboxIcon(){return GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Toolbox;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormIcon(object e, object o){((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)e).Icon = (System.Drawing.Icon)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LocalizeForm(object e){return ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)e).LocalizeObject();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SplitString(object e, object o, System.StringSplitOptions p){return ((string)e).Split((string[])o, p);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlAt(object e, int o){return ((System.Windows.Forms.Control.ControlCollection)e)[o];}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LocalizeToolTip(object e, object o){return ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolTip)e).LocalizeObject(o);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelImage(object e, object o){((System.Windows.Forms.Label)e).Image = (System.Drawing.Image)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object e){return string.IsNullOrEmpty((string)e);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMainFrame(){return GALDELIO.Core.UI.UILogicController.MainFrame;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetText(object e){return ((System.Windows.Forms.Control)e).Text;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedItem(object e){return ((System.Windows.Forms.ComboBox)e).SelectedItem;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object e, object o){return (string)e == (string)o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetEnabled(object e, bool o){((System.Windows.Forms.Control)e).Enabled = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCheckBoxCount(object e){return ((System.Collections.Generic.List<System.Windows.Forms.CheckBox>)e).Count;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChecked(object e, bool o){((System.Windows.Forms.CheckBox)e).Checked = o;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeDelegate(object e, object o){return ((System.Windows.Forms.Control)e).Invoke((System.Delegate)o);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearControls(object e){((System.Windows.Forms.Control.ControlCollection)e).Clear();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearTableStyles(object e){((System.Windows.Forms.TableLayoutStyleCollection)e).Clear();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetToolDescriptorCount(object e){return ((System.Collections.Generic.ICollection<GALDELIO.Core.OCC.Common.ToolDescriptorObject>)e).Count;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearLabelList(object e){((System.Collections.Generic.List<GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel>)e).Clear();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeLayoutDefault(object e){((System.Windows.Forms.Control)e).ResumeLayout();}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLibraryTool(object e){return ((GALDELIO.Core.OCC.Common.ToolDescriptorObject)e).LibraryTool;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsToolClassValid(object e){return GALDELIO.Core.ToolLibrary.ToolClass.IsValid((GALDELIO.Core.ToolLibrary.ToolClass)e);}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMagazineSpot(object e, int o){return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine)e)[o];}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSpotToolClassId(object e){return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot)e).ToolType_ClassId;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolClassId(object e){return ((GALDELIO.Core.ToolLibrary.ToolClass)e).ClassID;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLastDefinedPos(object e){return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine)e).LastDefinedPos;}
		#endregion
	}
}
