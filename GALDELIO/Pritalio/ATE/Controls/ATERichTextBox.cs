#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

#endregion

namespace GALDELIO.Pritalio.ATE.Controls
{
	/// <summary>
	/// Rich text box for ATE
	/// </summary>
	public class ATERichTextBox : CProRichTextBox
	{
        #region Public Nested Types
        
        /// <summary>
        /// This class represents a text word.
        /// </summary>
        public class TextWord
        {
            #region Public Fields

            /// <summary>
            /// Get or set the start index of the word
            /// </summary>
            public int StartInd;
            
            /// <summary>
            /// Get or set the end index of the word
            /// </summary>
            public int EndInd;

            #endregion

            #region Public Methods

            /// <summary>
            /// Checks whether the word contains the given character index
            /// </summary>
            /// <param name="theIndex">Character index</param>
            /// <returns>true if the given index lies within the word.</returns>
            public bool Contains(int theIndex)
            {
                // A single index is checked as a range of length one, so the index must lie
                // between StartInd and EndInd inclusive.
                return Contains(theIndex, 1);
            }

            /// <summary>
            /// Checks whether the word contains the given character range
            /// </summary>
            /// <param name="theStartIndex">Start index of the range</param>
            /// <param name="theLength">Length of the range</param>
            /// <returns>true if the given range lies within the word.</returns>
            public bool Contains(int theStartIndex,int theLength)
            {
                // end position
                int end = theStartIndex + theLength - 1;

                // if the text word contains the given indexes
                if (theStartIndex >= StartInd && end <= EndInd)
                {
                    // return true
                    return true;
                }

                // if the text word doesn't contain the given values returns false
                return false;
            }

            #endregion
        }
            
        #endregion


        #region Private Constants

        /// <summary>
        /// WM_LBUTTONDBLCLK
        /// </summary>
        private const int WM_LBUTTONDBLCLK = 0x0203;

        /// <summary>
        /// WM_LBUTTONDOWN
        /// </summary>
		private const int WM_LBUTTONDOWN = 0x0201;

		/// <summary>
		/// WM_MOUSEMOVE
		/// </summary>
		private const int WM_MOUSEMOVE = 0x0200;

		#endregion


        #region Private Fields

		/// <summary>
		/// Where mouse should be clicked
		/// </summary>
		private Point myClickedMousePos = new Point();

        #endregion


        #region Native Methods

		/// <summary>
		/// Hiding Caret
		/// </summary>
		/// <param name="hWnd">Window handle</param>
		/// <returns>Wether hiding is possible or not</returns>
        [DllImport("user32", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);
        
        #endregion


        #region Construct / Destruct

		/// <summary>
		/// Constructor of ATERichTextBox
		/// </summary>
        public ATERichTextBox()
        {
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns the line length
        /// </summary>
        /// <param name="theLineIndex">Index of the line</param>
        /// <returns>Line length</returns>
        public int GetLineLenght(int theLineIndex)
        {
            // lenght
            int length = 0;

            // start ind
            int startInd = GetFirstCharIndexFromLine(theLineIndex);
            
            // while it is still that line
            while (startInd < TextLength && theLineIndex == this.GetLineFromCharIndex(startInd + 1))
            {
                // next character
                startInd++;

                // increase length
                length++;
            }

            // returns calculated length
            return length;
        }

        /// <summary>
        /// Get all the words for the given line
        /// </summary>
        /// <param name="theLineIndex">Index of the line</param>
        /// <returns>Words of the line</returns>
        public IList<TextWord> GetWords(int theLineIndex)
        {
            // text words
            IList<TextWord> textWords = new List<TextWord>();

            // word counter
            int wordCounter = 0;

            // if there's text
            if (!string.IsNullOrEmpty(Text))
            {
            
                // start index of the line
                int startInd = GetFirstCharIndexFromLine(theLineIndex);
                
                // end index
                int endInd = startInd + GetLineLenght(theLineIndex) - 1;

                // skip offset of whitespaces in the beginning of the line
                while (startInd <= endInd && Text[startInd] == ' ')
                {
                    // skip
                    startInd++;
                }

                // first word flag
                bool firstWordChar = true;

                // character counter
                int charCounter = 0;

                // loop from first character to the last in the line
                for (int i = startInd; i <= endInd; i++)
                {
                    // if character isn't whitespace
                    if (Text[i] != ' ')
                    {
                        // if it is first character of word
                        if (firstWordChar)
                        {
                            // increase word counter
                            wordCounter++;

                            // reset character counter
                            charCounter = 0;

                            // reset first word character flag
                            firstWordChar = false;
                        }

                        // increase character counter
                        charCounter++;

                        // is it the last character in the line
                        if (i == endInd)
                        {
                            // add text word
                            textWords.Add(new TextWord { StartInd = i - charCounter + 1,
                                                        EndInd = i});
                        }
                    }
                    // if the character is whitespace and it wasn't whitespace in the last check
                    else if (firstWordChar == false)
                    {
                        // set first word flag
                        firstWordChar = true;

                        // add text word
                        textWords.Add(new TextWord { StartInd = i - charCounter,
                                                     EndInd = i - 1 });
                    }
                }
            }

            // return all text word
            return textWords;
        }

        /// <summary>
        /// Changing line background
        /// </summary>
        /// <param name="theLineIndex">Line number</param>
        /// <param name="theBackgroundColor">Selection to be selected in a RichTextBox</param>
        public void ChangeLineBackground(int theLineIndex, Color theBackgroundColor)
        { 
            // if given line index is invalid
            if (theLineIndex < 0)
            {
                // nohting to do
                return;
            }
            
            // line start
            int start = GetFirstCharIndexFromLine(theLineIndex);
            
            // lenght
            int length = Lines[theLineIndex].Length;
            
            // select given line
            Select (start, length);
            
            // select color for line
            SelectionBackColor = theBackgroundColor;

            // deselect
            DeselectAll();
       }

        /// <summary>
		/// Changing line background
		/// </summary>
		/// <param name="theLineIndexes">Line numbers</param>
		/// <param name="theBackgroundColor">Selection to be selected in a RichTextBox</param>
        public void ChangeLineBackground(IList<int> theLineIndexes, Color theBackgroundColor)
		{ 
            // A null list is ignored; every index in it must be a valid line index, since unlike
            // the single-line overload no negative check is made here. Each line is selected,
            // coloured and deselected in turn, so the caret selection is left empty afterwards.
            if (theLineIndexes != null)
            {
                // for each line
                foreach (int lineIndex in theLineIndexes)
                {
                    // line start
                    int start = GetFirstCharIndexFromLine(lineIndex);

                    // lenght
                    int length = Lines[lineIndex].Length;

                    // select given line
                    Select(start, length);

                    // select color for line
                    SelectionBackColor = theBackgroundColor;

                    // deselect
                    DeselectAll();
                }
            }
        }

		/// <summary>
		/// Changing background
		/// </summary>
		/// <param name="theStartIndex">Startindex of string</param>
		/// <param name="theLenght">Lenght of string</param>
		/// <param name="theColor">Selection to be selected in a RichTextBox</param>
		public void ChangeBackground(int theStartIndex, int theLenght, Color theColor)
		{ 
			// if index is valid
			if (theStartIndex >= 0)
			{
				// select given line
				Select(theStartIndex, theLenght);

				// select color for line
				SelectionBackColor = theColor;

				// deselect
				DeselectAll();
			}
		}

        /// <summary>
        /// Changing selection background
        /// </summary>
        /// <param name="theColor">Background color for the selection</param>
		public void ChangeSelectionBackground(Color theColor)
		{
            // if there's selected text
			if (!string.IsNullOrEmpty(SelectedText))
			{
				// change background
				ChangeBackground(SelectionStart, SelectedText.Length, theColor);
			}
		}

        /// <summary>
        /// Searches for the given line index
        /// </summary>
        /// <param name="theLine">Line</param>
        /// <returns>Index of the line</returns>
        public int FindLineIndex(string theLine)
        {
            // if entry is valid
            if (!string.IsNullOrEmpty(theLine))
            {
                // for each line
                for (int i = 0; i < Lines.Length; i++)
                {
                    // if line is valid and line are equal to the given line
                    if(!string.IsNullOrEmpty(theLine) && theLine.Equals(Lines[i]))
                    {
                        // return i
                        return i;
                    }
                }
            }

            // otherwise return invalid
            return UIController.InvalidInd;
        }

        #endregion
        

		#region Protected Methods

        /// <summary>
		/// Handles the messages
		/// </summary>
		/// <param name="m">Message</param>
		protected override void WndProc(ref Message m)
        {
			// hide caret, after text is entered
			HideCaret(m.HWnd);	
			
			// switch message type
			switch (m.Msg)
			{
				// when user double clicks on mouse
				case WM_LBUTTONDBLCLK:
				{
					// select current word
					selectWord();
	
					// nothing to do
					return;
				}
		
				// when user clicks on mouse
				case WM_LBUTTONDOWN:
				{
					// set last position of mouse
					myClickedMousePos = PointToClient(Cursor.Position);
	
					// break after finishing
					break;
				}
		
				// when user moves the mouse
				case WM_MOUSEMOVE:
				{
					// if the left mouse button is pressed
					if (m.WParam.ToInt32() == 1)
					{
						// select from clicked position until now
						selectToMousePos();
	
						// nothing to do
						return;
					}

					// break after finishing
					break;
				}
			}

			// continue with other messages
			base.WndProc(ref m);
        }
		#endregion


        #region Private Methods

        /// <summary>
		/// Selects a single word under the mouse pointer,
		/// if there's only whitespace, selects next word
		/// </summary>
		private void selectWord()
        {
			// start of selection
            int start = SelectionStart;
            
            // end of selection
            int end = start;

			// if text empty or invalid
			if (string.IsNullOrEmpty(Text) || SelectionStart >= Text.Length)
			{
				// nothing to do
				return;
			}
				
			// go ind at the beginning of the word
			// if current character isn't a whitespace
			if (!char.IsWhiteSpace(Text[start]))
			{
				// find start of the word
				while (start != 0 && !Char.IsWhiteSpace(Text[start - 1]))
					start--;
			}
			// if the current character is a whitespace, select next word after whitespace
			else
			{
				// next char
				start++;

				// find start of the word
				while (start <= Text.Length - 1 && !Char.IsWhiteSpace(Text[start]))
					start++;
			}

			// set end to start of the word
			end = start;
				
			// find end of word
			while (end <= Text.Length - 1 && !Char.IsWhiteSpace(Text[end]))
				end++;
			
			// select word
			this.Select(start, end - start);
        }
        
		/// <summary>
		/// Selects the text from clicked point as start to current mouse position
		/// </summary>
		private void selectToMousePos()
		{
			// clicked position
			int start = GetCharIndexFromPosition(myClickedMousePos);
			
			// current mouse position
			int end = GetCharIndexFromPosition(PointToClient(Cursor.Position));
			
			// select word
			this.Select(start, end - start + 1);
         }

		#endregion
    }
}
