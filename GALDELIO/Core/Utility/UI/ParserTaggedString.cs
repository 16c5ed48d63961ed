using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace GALDELIO.Core.Utility.UI
{
    /// <summary>
    /// Parsing tagged strings
    /// </summary>
    public class ParserTaggedString
    {
        /// <summary>
        /// Variables
        /// </summary>
        private Regex myRegex = new Regex("<tagged-string-pattern>");
        /// <summary>
        /// This is shared by all instances and set in the static constructor.
        /// </summary>
        private static System.Globalization.CultureInfo myUsCulture;
        private FontFamily myDefaultFontFamily;
        private float myDefaultSize;
        private FontStyle myDefaultFontStyle;
        private Font myDefaultFont;
        private Color myDefaultColor;

        /// <summary>
        /// Constructor for ParserTaggedString not using Font and Color objects
        /// </summary>
        /// <param name="theDefaultFontFamily">Default FontFamily</param>
        /// <param name="theDefaultSize">Default Size</param>
        /// <param name="theDefaultColor">Default Color</param>
        public ParserTaggedString(string theDefaultFontFamily,float theDefaultSize,System.Drawing.Color theDefaultColor)
        {
            //set fonts and colors
            myDefaultFontFamily = new System.Drawing.FontFamily(theDefaultFontFamily);
            myDefaultSize = theDefaultSize;
            myDefaultFontStyle = FontStyle.Regular;
            // This font is built regular from the family name, ignoring any style the family might
            // otherwise suggest.
            myDefaultFont = new Font(theDefaultFontFamily,theDefaultSize,myDefaultFontStyle);
            myDefaultColor = theDefaultColor;
        }

        /// <summary>
        /// Constructor for ParserTaggedString using base Font and Color object
        /// </summary>
        /// <param name="theFont">font</param>
        /// <param name="theDefaultColor">Default Color</param>
        public ParserTaggedString(Font theFont, Color theDefaultColor)
        {
            //set fonts and colors
            myDefaultFontFamily = theFont.FontFamily;
            myDefaultSize = theFont.Size;
            myDefaultFontStyle = theFont.Style;
            // The caller's Font is kept by reference, and its style becomes the starting style for
            // every parse.
            myDefaultFont = theFont;
            myDefaultColor = theDefaultColor;
        }

        static ParserTaggedString()
        {
            // This is created once for all instances and used only for size parsing.
            myUsCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-us");
        }
        
        /// <summary>
        /// Check Wether Or Not a given String is Parsable
        /// </summary>
        /// <param name="theString"></param>
        /// <returns></returns>
        public bool IsParseble(string theString)
        {
            //empty strings are not parseble
            if(theString == null || theString == string.Empty)
                return false;
            
            Match myMatch = myRegex.Match(theString);
            return (myMatch.Success);
        }

        

        /// <summary>
        /// Parsing function
        /// </summary>
        /// <param name="theString"></param>
        /// <returns></returns>
        public List<ExtendedString> parseString(string theString)
        {
            //create list
            List<ExtendedString> myList = new List<ExtendedString>();
            
            //set default font, color
            System.Drawing.Font curFont = myDefaultFont;
            System.Drawing.Color curColor = myDefaultColor;

            //define strings we use for Parsing
            string curText="";
            string curGroup = "";
            string curRest = "";

            // The loop ends when the remainder is empty or no longer matches. An empty input
            // returns an empty list.
            while(theString.Length>0)
            {
                //Match item
                Match mItem = myRegex.Match(theString);

                //if we have a Match, parse and create ExtendedString obj
                if(mItem.Success)
                {
                    curText = mItem.Groups["Text1"].ToString();
                    curGroup = mItem.Groups["Group"].ToString();
                    curRest = mItem.Groups["RestStr"].ToString();

                    //if there is a valid text, create ExtendedString-Object and put into List
                    if(curText != string.Empty)
                    {
                        // The run is emitted before this match's tag is applied, so a tag affects
                        // only text that follows it, never the text just before it.
                        ExtendedString eString = new ExtendedString(curText,curFont,curColor);
                        myList.Add(eString);
                    }//end of valid text found

                    //set font, color, size values:
                    //first check: is new font defined
                    string newFontFamily = mItem.Groups["FONTFAMILY"].ToString();
                    // The family, size and colour checks run in this order and all can apply from
                    // one match. The style switch below then builds on the resulting font.
                    if(newFontFamily != string.Empty)
                    {
                        //create new font with given family
                        curFont = new Font(newFontFamily,curFont.Size,curFont.Style);
                    }

                    //second check: is a new float (size) defined
                    string newSizeVal = mItem.Groups["SIZE"].ToString();
                    if(newSizeVal != string.Empty)
                    {
                        try
                        {
                            // The fixed US culture makes "10.5" parse the same way whatever the
                            // thread culture, so a comma-decimal locale does not misread it. If
                            // parsing fails, the current font stays unchanged.
                            float toSet = (float)(Convert.ToDouble(newSizeVal, myUsCulture));
                            //create new font with given size
                            curFont = new Font(curFont.FontFamily,toSet,curFont.Style);
                        }
                        catch
                        {
                            //cannot parse size...
                        }
                    }

                    //third check: is new colorName defined
                    string newColorName = mItem.Groups["COLOR"].ToString();
                    if(newColorName != string.Empty)
                    {
                        // A name that is not a known colour still gives a Color, with all ARGB
                        // components zero, so that text is drawn transparent.
                        curColor = Color.FromName(newColorName);
                    }

                    //if group contains some specific Text string, we make something happen...
                    switch(curGroup)
                    {
                        case"<b>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Bold);
                        break;
                        case"</b>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Bold); //set...
                            curFont=new Font(curFont,curFont.Style^FontStyle.Bold); //.. and dactivate...
                        break;

                        case"<i>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Italic);
                        break;
                        case"</i>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Italic); //set...
                            curFont=new Font(curFont,curFont.Style^FontStyle.Italic); //.. and dactivate
                        break;

                        case"<u>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Underline);
                        break;
                        case"</u>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Underline); //set...
                            curFont=new Font(curFont,curFont.Style^FontStyle.Underline); //.. and dactivate
                        break;

                        case"<s>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Strikeout);
                        break;
                        case"</s>":
                            curFont=new Font(curFont,curFont.Style|FontStyle.Strikeout); //set...
                            curFont=new Font(curFont,curFont.Style^FontStyle.Strikeout); //...  and dactivate
                        break;

                        case "<default>":
                            // This restores only the family. The current size and style are kept.
                            curFont = new Font(myDefaultFontFamily, curFont.Size, curFont.Style);
                            break;

                        case "<defaultsize>":
                            // This restores only the size, taken from the default font. The family
                            // and style stay as they are.
                            curFont = new Font(curFont.FontFamily, myDefaultFont.Size, curFont.Style);
                            break;

                        case "<defaultcolor>":
                            curColor = myDefaultColor;
                            break;

                        default:
                        break;

                    }//end of Checks

                    //delete group string (rest of string)
                    theString = curRest;

                }//end of match found
                else //no match found
                {
                    //create ExtendedString and add to List
                    ExtendedString eString = new ExtendedString(theString,curFont,curColor);
                    // The unmatched tail is emitted as one run with the formatting current at this
                    // point.
                    myList.Add(eString);
                    break; //end while          
                }//end of no match found
            }//end of while Loop
            //return our list
            return myList;

        }//end of parser


    }//end of ParserTaggedString
}//end of namespace GALDELIO.Core.Utility.UI
