/*
 * A rich text box that hides the caret on every window message and replaces the default
 * double-click and left-drag selection with its own. It also splits a line into words separated by
 * spaces and tabs, and colours the background of lines or character ranges. A left-button press
 * stores the click point. A mouse move with only the left button flag set then selects from that
 * point to the cursor. The colouring helpers select a range, set SelectionBackColor and then
 * deselect, so they clear whatever the user had selected.
 */
namespace GALDELIO.CPro2DBase.ATE.Controls
{
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class ATERichTextBox : CProRichTextBox
    {
        #region DllImport

        [DllImport("user32")]
        private static extern bool HideCaret(IntPtr hWnd);
        #endregion DllImport

        #region Von Richtextbox kopiert 

        /// <summary>
        /// Client-coordinate anchor recorded on WM_LBUTTONDOWN and read by selectToMousePos while
        /// dragging.
        /// </summary>
        private Point myClickedMousePos;

        /// <summary>
        /// Inclusive range of absolute character indexes, StartInd through EndInd, as produced by
        /// GetWords.
        /// </summary>
        public class TextWord
        {
            #region Public Felder:   

            public int StartInd;
            public int EndInd;
            #endregion

            #region Public Methods:
            public bool Contains(int theIndex)
            {
                return this.Contains(theIndex, 1);
            }

            /// <summary>
            /// True only when the whole range start..start+length-1 lies inside the word. For a
            /// word spanning 4..7, Contains(5, 3) checks up to 7 and is true, while Contains(5, 4)
            /// reaches 8 and is false.
            /// </summary>
            public bool Contains(int theStartIndex, int theLength)
            {
                int lastInd = theStartIndex + theLength - 1;

                if (theStartIndex < this.StartInd || lastInd > this.EndInd)
                {
                    return false;
                }
                return true;
            }
            #endregion Public Methods

        }
        #endregion Von Richtextbox kopiert 
        #region Public Methods:
        public ATERichTextBox()
            : base()
        {
            this.myClickedMousePos = new Point();
        }

        /// <summary>
        /// Steps index by index from the line's first character while GetLineFromCharIndex still
        /// reports the same line, with indexes allowed up to TextLength. It costs one call per
        /// character.
        /// </summary>
        public int GetLineLenght(int theLineIndex)
        {
            int firstLineInd = this.GetFirstCharIndexFromLine(theLineIndex);
            int lineLenght = 0;
            while (firstLineInd + 1 <= this.TextLength
                && theLineIndex == this.GetLineFromCharIndex(firstLineInd + 1))
            {
                firstLineInd++;
                lineLenght++;
            }
            return lineLenght;
        }
        #endregion Public Methods

        #region Protected Methods:

        protected override void WndProc(ref Message m)
        {
            // Runs before the switch, so the caret is hidden again whatever message arrives.
            ATERichTextBox.HideCaret(m.HWnd);
            int msg = m.Msg;
            IntPtr wordEditionEvent;
            switch (msg)
            {
                case 0x0201: //WM_LBUTTONDOWN 
                    // Uses the current cursor position converted to client coordinates rather than
                    // reading the message parameters.
                    this.myClickedMousePos = this.PointToClient(Cursor.Position);
                    break;
                case 0x0203: //WM_LBUTTONDBLCLK 
                    // Returning here keeps the base control from applying its own double-click
                    // selection.
                    this.selectWord();
                    return;
                case 0x0200: //WM_MOUSEMOVE 
                    wordEditionEvent = m.WParam;
                    // For WM_MOUSEMOVE, WParam carries the button and key flags, and a value of
                    // exactly 1 means the left button alone. With Shift or Ctrl also held, the
                    // move goes to the base control instead.
                    if (wordEditionEvent.ToInt32() == 1)
                    {
                        this.selectToMousePos();
                        return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion Protected Methods 
        #region Private Methods        


        /// <summary>
        /// Uses char.IsWhiteSpace, so line breaks also end a word here, unlike in GetWords.
        /// </summary>
        private void selectWord()
        {
            int curPos = this.SelectionStart;
            int staartPos = curPos;
            int endPoos;
            if (string.IsNullOrEmpty(this.Text))
            {
                return;
            }
            int textLenght = this.Text.Length;
            if (curPos >= textLenght)
            {
                return;
            }
            // On whitespace, start moves one step and then past the following non-whitespace run.
            // In "a bc d" with the caret at 1, start becomes 4 and the end loop stops at once,
            // giving Select(4, 0).
            if (char.IsWhiteSpace(this.Text[staartPos]))
            {
                staartPos++;
                while (staartPos <= textLenght - 1 && !char.IsWhiteSpace(this.Text[staartPos]))
                {
                    staartPos++;
                }
            }
            else
            {
                // Walks back to the first character after whitespace, or to index 0. In "a bc d"
                // with the caret at 3, start becomes 2, the end stops at 4, and Select(2, 2)
                // selects "bc".
                while (staartPos != 0 && !char.IsWhiteSpace(this.Text[staartPos - 1]))
                {
                    staartPos--;
                }
            }
            for (endPoos = staartPos; endPoos <= textLenght - 1; endPoos++)
            {
                if (char.IsWhiteSpace(this.Text[endPoos]))
                {
                    break;
                }
            }
            this.Select(staartPos, endPoos - staartPos);
        }

        private void selectToMousePos()
        {
            int mousePos = 0;
            int startPos = this.GetCharIndexFromPosition(this.myClickedMousePos);
            mousePos = this.GetCharIndexFromPosition(this.PointToClient(Cursor.Position));
            // The +1 includes the character under the cursor. Pressing at index 2 and moving to
            // index 5 selects 4 characters.
            this.Select(startPos, mousePos - startPos + 1);
        }

        /// <summary>
        /// Only space and tab count here, so GetWords never splits on other whitespace.
        /// </summary>
        private bool isWhiteSpace(char theChar)
        {
            if (theChar == ' ' || theChar == '\t')
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Von ParameterRichtextbox1

        /// <summary>
        /// Returns the line's words as absolute index ranges. For a line "  ab c" starting at 0
        /// whose length comes out as 6, the leading spaces are skipped, the space at 4 closes word
        /// 2..3, and the last character yields word 5..5. Returns an empty list when the text is
        /// null or empty.
        /// </summary>
        public IList<TextWord> GetWords(int theLineIndex)
        {
            IList<TextWord> textWords = new List<TextWord>();
            int textWordCounter = 0;

            if (!string.IsNullOrEmpty(this.Text))
            {
                int wordCharPos = base.GetFirstCharIndexFromLine(theLineIndex);
                int lastWordCharPos = wordCharPos + this.GetLineLenght(theLineIndex) - 1;

                // Whitespaces am Anfang jeder Zeile überspringen 
                while (wordCharPos <= lastWordCharPos
                    && this.isWhiteSpace(this.Text[wordCharPos]))
                {
                    wordCharPos++;
                }
                bool isNewWord = true;
                int charCounter = 0;

                // Zeile in Texttoken aufteilen 
                for (; wordCharPos <= lastWordCharPos; wordCharPos++)
                {
                    if (this.isWhiteSpace(this.Text[wordCharPos]))
                    {
                        if (!isNewWord)
                        {
                            isNewWord = true;
                            TextWord newWord = new TextWord();
                            // charCounter holds the word's length so far, so the start is found by
                            // counting back from the whitespace that ends it.
                            newWord.StartInd = wordCharPos - charCounter;
                            newWord.EndInd = wordCharPos - 1;
                            textWords.Add(newWord);
                        }
                    }
                    else
                    {
                        if (isNewWord)
                        {
                            textWordCounter++;
                            charCounter = 0;
                            isNewWord = false;
                        }
                        charCounter = charCounter + 1;

                        // A word that runs to the last index never meets a closing whitespace, so
                        // it is added here.
                        if (wordCharPos == lastWordCharPos)
                        {
                            TextWord newWord = new TextWord();
                            newWord.StartInd = wordCharPos - charCounter + 1;
                            newWord.EndInd = wordCharPos;
                            textWords.Add(newWord);
                        }
                    }
                }
            }
            return textWords;
        }

        public void ChangeLineBackground(int theLineIndex, Color theBackgroundColor)
        {
            if (theLineIndex >= 0)
            {
                int lineIndex = this.GetFirstCharIndexFromLine(theLineIndex);
                // The length comes from the Lines array rather than GetLineLenght. Negative
                // indexes are skipped by the surrounding check.
                int lineLenght = this.Lines[theLineIndex].Length;
                this.Select(lineIndex, lineLenght);
                this.SelectionBackColor = theBackgroundColor;
                this.DeselectAll();
            }
        }

        /// <summary>
        /// Colours each listed line in turn. Unlike the single-line overload, the indexes are not
        /// checked against zero.
        /// </summary>
        public void ChangeLineBackground(IList<int> theLineIndexes, Color theBackgroundColor)
        {
            if (theLineIndexes != null)
            {
                foreach (int lineIndex in theLineIndexes)
                {
                    int lineFirstCharIndex = this.GetFirstCharIndexFromLine(lineIndex);
                    int lineLenght = this.Lines[lineIndex].Length;
                    this.Select(lineFirstCharIndex, lineLenght);
                    this.SelectionBackColor = theBackgroundColor;
                    this.DeselectAll();
                }
            }
        }

        public void ChangeBackground(int theStartIndex, int theLenght, Color theColor)
        {
            if (theStartIndex >= 0)
            {
                this.Select(theStartIndex, theLenght);
                this.SelectionBackColor = theColor;
                this.DeselectAll();
            }
        }

        /// <summary>
        /// Recolours the current selection. ChangeBackground then deselects it, so the selection is
        /// lost.
        /// </summary>
        public void ChangeSelectionBackground(Color theColor)
        {
            if (!string.IsNullOrEmpty(this.SelectedText))
            {
                int startInd = this.SelectionStart;
                int len = this.SelectedText.Length;
                this.ChangeBackground(startInd, len, theColor);
            }
        }

        /// <summary>
        /// Returns the first line whose text equals theLine exactly. A null or empty input, or no
        /// match, returns UIController.InvalidInd.
        /// </summary>
        public int FindLineIndex(string theLine)
        {
            if (!string.IsNullOrEmpty(theLine))
            {
                int lineInd = 0;
                while (lineInd < this.Lines.Length)
                {
                    if (theLine.Equals(this.Lines[lineInd]))
                    {
                        return lineInd;
                    }
                    lineInd++;
                }
            }
            return UIController.InvalidInd;
        }
        #endregion
    }
}
