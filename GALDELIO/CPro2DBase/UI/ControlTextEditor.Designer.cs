using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class ControlTextEditor : CProUserControlPanel
	{
		private IContainer components;
		private CProComboBox myFontCombo;
		private CProNumericUpDown mySizeSpn;
		private CProComboBox myEncodingCombo;
		private CProCheckBox myBoldChk;
		private CProCheckBox myItalicChk;
		private CProCheckBox myUnderlineChk;
		private CProCheckBox myStrikeoutChk;
		private TableLayoutPanel myMainTableLayout;
		private CProRichTextBox myTextArea;
		private CProLabel myInfoLabel;
		private RichTextBox myHiddenText;
		private SortedList<int, FontDescription> myFontMap;
		private FontDescription myBaseFont;
		private FontDescription myCurrentFont;
		private int myTextLength;
		private int mySelectedLength;
		private double myFontScale;
		private Font myDefFont;
		private bool myIgnore;
		private EventHandler myChangeHandler;
		private EventHandler myFormatHandler;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}
	}
}
