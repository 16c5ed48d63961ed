/*
 * Re-imports the previewed file after the user changes its aperture list or parameters, and builds
 * Excellon adjustment parameters from the bounding box of the loaded Gerber files. Both event
 * handlers build a FileDescriptor from the form's current file and format, reload it, clear the
 * shown flags and redisplay the content, all under a wait cursor. getGerberBndBox feeds
 * getExcelAdjustParameters, whose result reaches the caller's list through mergeParameters.
 * getBestExcelParameters instead chooses among the loaded Excellon files and records the winner in
 * myAdjustBestFile. myData, keyed by descriptor string, and myAdjustErrorFiles hold the state
 * shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ImportPreviewController : IDisposable
    {
        #region Private Member

        /// <summary>
        /// Reloads the current file with the aperture list chosen in the form. Only on a successful
        /// load does it update dependents, clear PreviewLoaded so the preview is rebuilt, clear the
        /// three shown flags and redisplay. The wait cursor is reset either way.
        /// </summary>
        void onCurrentApertureListChanged(object theSender, EventArgs theEventArgs)
        {
            string aFileDescription;
            FileDescriptor aFileDescriptor;
            bool aResult;

            // DoEvents lets the wait cursor paint before the blocking load; the same pair at the
            // end restores the normal cursor.
            Application.UseWaitCursor = true;
            Application.DoEvents();

            aFileDescriptor = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            aResult = LoadFile(aFileDescriptor, myForm.CurrentApertureList);

            if (aResult)
            {
                updateDependentFiles();

                aFileDescription = aFileDescriptor.ToString();
                if (myData.ContainsKey(aFileDescription))
                {
                    // The ContainsKey guard means a file with no myData entry is displayed without
                    // any flag change.
                    myData[aFileDescription].PreviewLoaded = false;
                }

                myAperturesShown = false;
                myPreviewShown = false;
                myParamShown = false;

                displayFileContent(aFileDescriptor, false);
            }

            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Applies edited parameters. Unlike the aperture handler, it ignores the LoadFile result
        /// and always redisplays. For Excellon files, adjustment parameters are merged in first,
        /// following the form's IsCurrentAdjustExcel choice.
        /// </summary>
        void onCurrentParametersChanged(object theSender, EventArgs theEventArgs)
        {
            string aFileDescription;
            FileDescriptor aFileDescriptor;
            string[] aParameters;

            bool aIsExcellon;
            bool aUpdateDependent;
            bool hasChangedLayers;

            Application.UseWaitCursor = true;
            Application.DoEvents();

            aFileDescriptor = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            aParameters = myForm.Parameters;
            aIsExcellon = false;
            aUpdateDependent = false;

            // check if we should adjust the gerber/excellon files too...
            if (aFileDescriptor.IsExcellon)
            {
                // adjust gerber/excellon files
                adjustExcelParameters(ref aParameters, myForm.IsCurrentAdjustExcel);
                // aIsExcellon later decides whether myParamShown is cleared, so a Gerber file
                // keeps its parameter view state.
                aIsExcellon = true;

                aFileDescription = aFileDescriptor.ToString();

                // Only reloading the chosen best file with error files still pending marks the
                // group and triggers a dependent update after the load.
                if (aFileDescription == myAdjustBestFile && myAdjustErrorFiles.Count > 0)
                {
                    aUpdateDependent = true;

                    // check all files of adjusted group and merge parameters,
                    // so they are statuted as loaded
                    foreach (string aErrorFile in myAdjustErrorFiles)
                    {
                        if (myData.ContainsKey(aErrorFile))
                        {
                            myData[aErrorFile].Parameters =
                                mergeParameters(new string[] { "PREVIEW_ADJUSTED" }, myData[aErrorFile].Parameters);
                        }
                    }
                }

                // remove file from error list
                if (myAdjustErrorFiles.Contains(aFileDescription))
                {
                    // The marking loop above runs before this removal, so a best file that is
                    // itself in the error list is also marked PREVIEW_ADJUSTED.
                    myAdjustErrorFiles.Remove(aFileDescription);
                }
            }

            // hack for old gerber versions...
            hasChangedLayers = checkGerberX2Layers(aFileDescriptor, aParameters);

            // checkGerberX2Layers sees the parameters before the load, while renameGerberX2Layers
            // runs only after the load and any dependent update.
            LoadFile(aFileDescriptor, aParameters, myForm.CurrentApertureList);

            if (aUpdateDependent)
            {
                updateDependentFiles();
            }

            // more hack stuff: rename layers
            if (hasChangedLayers)
            {
                renameGerberX2Layers();
            }

            myAperturesShown = false;
            myPreviewShown = false;

            if (aIsExcellon)
            {
                myParamShown = false;
            }

            displayFileContent(aFileDescriptor, false);

            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Adjusts the passed parameters for all gerber files too
        /// </summary>
        /// <param name="theParamList"></param>
        void adjustExcelParameters(ref string[] theParamList)
        {
            // Uses the stored myIsAdjustExcellon setting instead of the form's per-file choice.
            adjustExcelParameters(ref theParamList, myIsAdjustExcellon);
        }

        /// <summary>
        /// Adjusts the passed parameters for all gerber files too
        /// </summary>
        /// <param name="theParamList"></param>
        /// <param name="theIsAdjustExcellon">true = create excellon; false = create gerber</param>
        void adjustExcelParameters(ref string[] theParamList, bool theIsAdjustExcellon)
        {
            // When adjustment is off, aExcelParam stays null and mergeParameters receives null as
            // its first argument.
            string[] aExcelParam = null;

            if (theIsAdjustExcellon)
            {
                aExcelParam = getExcelAdjustParameters(myForm.LoadedFiles);
            }

            theParamList = mergeParameters(aExcelParam, theParamList);
        }

        /// <summary>
        /// Get the best excellon parameter combination to avoid layer gaps
        /// </summary>
        /// <param name="theParamList">gerber parameters</param>
        /// <param name="theAdjustParam">return the best combination</param>
        void getBestExcelParameters(ref string[] theParamList, out string theAdjustParam)
        {
            string aFileDescription;
            FormatDescriptor aFileFormat;
            FileDescriptor aFileDescriptor;
            string tmpParam;
            string[] paramList;
            string[] aExcelParam = null;

            int aBestCount;
            int aCount;
            bool aIsZeroOmit;

            // theAdjustParam stays empty when adjustment is off or no Excellon file qualifies.
            theAdjustParam = string.Empty;

            if (myIsAdjustExcellon)
            {
                // The comparison is strict, so a winner needs at least one tool, and in a tie the
                // earlier file wins. With tool counts 3 then 3 the first is kept; with 3 then 5
                // the second wins.
                aBestCount = 0;

                foreach (string aFile in myForm.LoadedFiles)
                {
                    aFileFormat = myForm.GetFileFormat(aFile);
                    aFileDescriptor = new FileDescriptor(aFile, aFileFormat);

                    if (!aFileDescriptor.IsExcellon)
                    {
                        continue;
                    }

                    aFileDescription = aFileDescriptor.ToString();
                    if (!myData.ContainsKey(aFileDescription))
                    {
                        continue;
                    }

                    paramList = myData[aFileDescription].Parameters;
                    aIsZeroOmit = false;
                    aCount = 0;
                    tmpParam = string.Empty;

                    foreach (string aParam in paramList)
                    {
                        // Contains matches the key anywhere in an entry, and when several entries
                        // match, the last one wins.
                        if (aParam.Contains("ZERO_OMIT_EXC="))
                        {
                            // The text after the first '=' must be an integer or Convert.ToInt32
                            // throws. For "ZERO_OMIT_EXC=0", "0" is parsed and aIsZeroOmit becomes
                            // true; any other number makes it false.
                            int aZeroOmit = Convert.ToInt32(aParam.Substring(aParam.IndexOf("=") + 1));
                            aIsZeroOmit = aZeroOmit == 0;
                        }

                        if (aParam.Contains("EXCELLON_TOOL="))
                        {
                            aCount = Convert.ToInt32(aParam.Substring(aParam.IndexOf("=") + 1));
                        }

                        if (aParam.Contains("ZERO_OMIT_GER="))
                        {
                            // The whole entry, key included, is kept and returned as
                            // theAdjustParam.
                            tmpParam = aParam;
                        }
                    }

                    // save the best possible solution
                    if (aIsZeroOmit && aCount > aBestCount)
                    {
                        aBestCount = aCount;
                        aExcelParam = paramList;
                        // myAdjustBestFile is only written here, so it keeps its earlier value
                        // when no file qualifies.
                        myAdjustBestFile = aFileDescription;
                        theAdjustParam = tmpParam;
                    }
                }

                // check if we have found any parameter
                if (aExcelParam != null)
                {
                    // The EXC_ADJUST marker is merged into the winner's parameters before they are
                    // merged into the caller's list.
                    aExcelParam = mergeParameters(new string[] { "EXC_ADJUST" }, aExcelParam);
                }
            }

            theParamList = mergeParameters(aExcelParam, theParamList);
        }

        /// <summary>
        /// create boundary box in point struct form
        /// </summary>
        /// <param name="theFileList"></param>
        /// <param name="theMinPoint"></param>
        /// <param name="theMaxPoint"></param>
        void getGerberBndBox(string[] theFileList, out Point2D theMinPoint, out Point2D theMaxPoint)
        {
            double aX;
            double aY;
            double aWidth;
            double aHeight;
            string aFileDescription;
            FormatDescriptor aFileFormat;
            FileDescriptor aFileDescriptor;

            theMinPoint = new Point2D();
            theMaxPoint = new Point2D();

            if (theFileList == null || theFileList.Length <= 0)
            {
                return;
            }

            foreach (string aFileListItem in theFileList)
            {
                aFileFormat = myForm.GetFileFormat(aFileListItem);
                aFileDescriptor = new FileDescriptor(aFileListItem, aFileFormat);

                if (!aFileDescriptor.IsGerber)
                {
                    continue;
                }

                aFileDescription = aFileDescriptor.ToString();
                if (!myData.ContainsKey(aFileDescription))
                {
                    continue;
                }

                // Files missing from myData, and those for which GetModelBox fails, add nothing to
                // the extent. The box comes back as a centre with width and height. Example:
                // centre (10,5), width 4, height 2 gives min (8,4) and max (12,6).
                if (!myImportAlgo.GetModelBox(
                        myData[aFileDescription].DataModel, getFileApertures(aFileDescriptor),
                        out aX, out aY, out aWidth, out aHeight))
                {
                    continue;
                }

                // The first box sets the extent outright; later boxes only widen it. A second box
                // with centre (20,5), width 2 and height 2 pushes max X to 21 and leaves min
                // (8,4).
                if (theMinPoint.IsSet)
                {
                    theMinPoint.X = Math.Min(theMinPoint.X, aX - 0.5 * aWidth);
                    theMinPoint.Y = Math.Min(theMinPoint.Y, aY - 0.5 * aHeight);
                }
                else
                {
                    theMinPoint.X = aX - 0.5 * aWidth;
                    theMinPoint.Y = aY - 0.5 * aHeight;
                }

                if (theMaxPoint.IsSet)
                {
                    theMaxPoint.X = Math.Max(theMaxPoint.X, aX + 0.5 * aWidth);
                    theMaxPoint.Y = Math.Max(theMaxPoint.Y, aY + 0.5 * aHeight);
                }
                else
                {
                    theMaxPoint.X = aX + 0.5 * aWidth;
                    theMaxPoint.Y = aY + 0.5 * aHeight;
                }
            }
        }

        /// <summary>
        /// create parameter to adjust gerber boundaries to the excellon files overall width/height
        /// </summary>
        /// <param name="theFileList"></param>
        /// <returns></returns>
        string[] getExcelAdjustParameters(string[] theFileList)
        {
            // Stays null when no Gerber box was found, and callers pass it on to mergeParameters.
            string[] aAdjustParam = null;
            Point2D aMinPoint;
            Point2D aMaxPoint;

            // determine boundary box of gerber data
            getGerberBndBox(theFileList, out aMinPoint, out aMaxPoint);

            if (!aMinPoint.IsSet || !aMaxPoint.IsSet)
            {
                return aAdjustParam;
            }

            aAdjustParam = new string[5];

            // create parameters
            aAdjustParam[0] = "GER_RIGHT=" +
                              string.Format(CultureInfo.InvariantCulture, "{0}", aMaxPoint.X - aMinPoint.X);
            aAdjustParam[1] = "GER_TOP=" + string.Format(CultureInfo.InvariantCulture, "{0}", aMaxPoint.Y - aMinPoint.Y);
            aAdjustParam[2] = "EXC_TOP=" + string.Format(CultureInfo.InvariantCulture, "{0}", 0.5 * (aMaxPoint.Y + aMinPoint.Y));
            aAdjustParam[3] = "EXC_RIGHT=" + string.Format(CultureInfo.InvariantCulture, "{0}", 0.5 * (aMaxPoint.X + aMinPoint.X));
            // The entry is written with the key only and no value after '='.
            aAdjustParam[4] = "ZERO_OMIT_EXC="; // zero omission setting for excellon
            return aAdjustParam;
        }

        #endregion
    }
}
