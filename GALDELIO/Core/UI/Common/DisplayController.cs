using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Drawing;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common
{
   /// <summary>
   /// This class realises the bidirectional connection between the data model and the input/output devices.
   /// It coordinates the different managers views (populated by classes implementing the IDisplayView interface)
   /// and connects their output with the data model.
   /// </summary>
   public sealed class DisplayController
   {
      #region constants
      /// <summary>
      /// Display mode is not set.
      /// </summary>
      public const int UndefinedDisplayMode = -1;
      #endregion

      #region static members
      /// <summary>
      /// Shared by every DisplayController instance, so names registered through any instance or
      /// through AddViewTypeName are visible to all, and the most recent entry for a type wins.
      /// </summary>
      private static Dictionary<ViewType, string> myViewTypeNames = new Dictionary<ViewType, string>();
      #endregion

      #region attributes
      private IList<IDisplayView> myDisplayViews; // the views in our bidirectional connection
      #endregion

      #region construction
      /// <summary>
      /// Building a sharing instance of the manager. The class provide the bidirectional connection
      /// for manager views and the fundamental management to display and erase objects.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public DisplayController()
      {
         // Unlike the name table, each controller keeps its own list of views.
         myDisplayViews = new List<IDisplayView>();

         // Each construction registers these nine names again and replaces any earlier name for
         // the same types, including one set before through AddViewTypeName.
         DisplayController.AddViewTypeName(ViewType.Board, GALDELIO.Core.Utility.TranslationController.tr("BC63911EC46E43b1BBCADE9864F9CC25", this));
         DisplayController.AddViewTypeName(ViewType.ContourMode, GALDELIO.Core.Utility.TranslationController.tr("C97D4D0110E54252ABFB8FEC256715C9", this));
         DisplayController.AddViewTypeName(ViewType.DrillMode, GALDELIO.Core.Utility.TranslationController.tr("53B375F6BFFF47b8A45B14C5CD823FA0", this));
         DisplayController.AddViewTypeName(ViewType.ElementMode, GALDELIO.Core.Utility.TranslationController.tr("27B9EFF504EA4fbfBE5777F48A89DAC0", this));
         DisplayController.AddViewTypeName(ViewType.EtchMode, GALDELIO.Core.Utility.TranslationController.tr("23360885CD804e7bB9D9B9AC97DEE869", this));
         DisplayController.AddViewTypeName(ViewType.EtchModeLayout, GALDELIO.Core.Utility.TranslationController.tr("2CA14A7342EF45b7B253E0A51286AFC2", this));
         DisplayController.AddViewTypeName(ViewType.Layout, GALDELIO.Core.Utility.TranslationController.tr("92073C4497174876961F2B7FEBAE2AC9", this));
         DisplayController.AddViewTypeName(ViewType.Machine, GALDELIO.Core.Utility.TranslationController.tr("34E19DED6C104284907C395FA5113D86", this));
         DisplayController.AddViewTypeName(ViewType.RoughMode, GALDELIO.Core.Utility.TranslationController.tr("33555040A33C43b7BF437B74D4F559B3", this));
      }
      #endregion

      #region methods
      /// <summary>
      /// Return the view type as string.
      /// The string can be used for e.g. to display in views.
      /// </summary>
      /// <param name="theType">Specifies the requested type.</param>
      /// <returns>Type as string.</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string GetViewTypeName(ViewType theType)
      {
         // A type that has no registered name yields an empty string, never null and never an
         // exception. ViewType.Unknown is not registered by the constructor.
         if (myViewTypeNames.ContainsKey(theType) == true) {
            return myViewTypeNames[theType];
         }
         return "";
      }

      /// <summary>
      /// Adding a new view type which is specified by a name.
      /// </summary>
      /// <param name="theType">The view type to be added.</param>
      /// <param name="theName">The according name to be added.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void AddViewTypeName(ViewType theType, string theName)
      {
         // The indexer adds a missing key and replaces an existing one, so registering a type
         // twice never throws, unlike Dictionary.Add.
         myViewTypeNames[theType] = theName;
      }


      /// <summary>
      /// Returns a list of the display views.
      /// </summary>
      /// <returns>A list of all display views.</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public IList<IDisplayView> DisplayViews()
      {
         return DisplayViews(ViewType.Unknown);
      }

      /// <summary>
      /// A list of all selected type of display views.
      /// </summary>
      /// <param name="theType">The specialization filter for the view type 'Unknown' select all.</param>
      /// <returns>Is requested with a type filter</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public IList<IDisplayView> DisplayViews(ViewType theType)
      {
         // The result is a new list, so adding to or removing from it leaves the installed views
         // unchanged. The capacity is the total view count, which is an upper bound for any
         // filter.
         IList<IDisplayView> myTempList = new List<IDisplayView>(myDisplayViews.Count);
         foreach (IDisplayView myView in myDisplayViews) {
            // ViewType.Unknown acts as a wildcard that matches every view rather than a view kind
            // of its own; every other filter below follows the same rule.
            if (theType == ViewType.Unknown || myView.Type() == theType) {

               myTempList.Add(myView);
               // remark: it will never be necessary to access a view by cast myView to xxxView
            }
         }
         return myTempList;
      }

      /// <summary>
      /// This method realises the bidirectional connection of the views (that implement the IDisplayView interface) with
      /// the managed resources. A view may be dynamically added; adding a view several times does not take any effect.
      /// </summary>
      /// <param name="theView">Display view to install.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void InstallDisplayView(IDisplayView theView)
      {
         if (theView != null) {
            // The duplicate check keeps each view in the list once, so a forwarded call reaches a
            // view at most once.
            if (myDisplayViews.Contains(theView) == false) {
               myDisplayViews.Add(theView);
            }
         }
      }

      /// <summary>
      /// A view may be dynamically removed; removing the view doesn't erase any drawn objects.
      /// </summary>
      /// <param name="theView">The view that should be removed</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void RemoveDisplayView(IDisplayView theView)
      {
         if (theView != null) {
            // Removing only drops the view from the list; nothing is erased in it, so objects it
            // already shows stay visible.
            if (myDisplayViews.Contains(theView) == true) {
               myDisplayViews.Remove(theView);
            }
         }
      }

      /// <summary>
      /// A all views display a list of objects.
      /// </summary>
      /// <param name="theObjectIds">List of object-IDs we want to draw.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Display(IList<int> theObjectIds)
      {
         // A null or empty list forwards nothing, and no view is called. Every overload below
         // applies the same rule.
         if (theObjectIds != null && theObjectIds.Count > 0) {
            Display(theObjectIds, ViewType.Unknown, null);
         }
      }

      /// <summary>
      /// Using a list of object-IDs for drawing
      /// </summary>
      /// <param name="theObjectIds">List of object-IDs  we want to draw.</param>
      /// <param name="theType">Specifies additionally the kind of view in which manager should be drawn.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Display(IList<int> theObjectIds, ViewType theType)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {
            Display(theObjectIds, theType, null);
         }
      }

      /// <summary>
      /// Display function with parameter the object identifier, the type of view, and an optional progress bar.
      /// </summary>
      /// <param name="theObjectIds">The object identifier which should be displayed.</param>
      /// <param name="theType">The view where the list of objects should be displayed.</param>
      /// <param name="theProgress">The progress bar by which the display progress process could be shown.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Display(IList<int> theObjectIds, ViewType theType, IProgressable theProgress)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {
            // UndefinedDisplayMode (-1) and Color.Empty stand for no display mode and no colour,
            // which the views receive unchanged.
            Display(theObjectIds, theType, DisplayController.UndefinedDisplayMode, Color.Empty, theProgress);
         }
      }

      /// <summary>
      /// This function display a list of objects with specified parameter
      /// </summary>
      /// <param name="theObjectIds">A list of objects for displaying.</param>
      /// <param name="theType">The view where the list of objects should be displayed.</param>
      /// <param name="theDisplayMode">The specific display mode for displaying</param>
      /// <param name="theColor">The optional color for displaying, if empty it not processed</param>
      /// <param name="theProgress">The optional progress bar for displaying</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Display(IList<int> theObjectIds, ViewType theType, int theDisplayMode, Color theColor, IProgressable theProgress)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {

            // Display the objects in the matching views
            foreach (IDisplayView myView in myDisplayViews) {
               if (myView.Type() == theType || theType == ViewType.Unknown) {
                  myView.Display(theObjectIds, theDisplayMode, theColor, theProgress);
               }
            }
         }
      }

      /// <summary>
      /// This function display a list of objects with specified parameter
      /// </summary>
      /// <param name="theObjectIds">A list of objects for displaying.</param>
      /// <param name="theType">The view where the list of objects should be displayed.</param>
      /// <param name="theDisplayMode">The specific display mode for displaying</param>
      /// <param name="theColor">The optional color for displaying, if empty it not processed</param>
      /// <param name="theParameter">Any additional display parameter</param>
      /// <param name="theProgress">The optional progress bar for displaying</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Display(IList<int> theObjectIds, ViewType theType, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {

            // Display the objects in the matching views
            foreach (IDisplayView myView in myDisplayViews) {
               if (myView.Type() == theType || theType == ViewType.Unknown) {
                  // theParameter is passed through as given, including null, to each matching
                  // view.
                  myView.Display(theObjectIds, theDisplayMode, theColor, theParameter, theProgress);
               }
            }
         }
      }

      /// <summary>
      /// This function erase a list of objects in all views
      /// </summary>
      /// <param name="theObjectIds">A list of object ids.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void EraseObjects(IList<int> theObjectIds)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {
            EraseObjects(theObjectIds, ViewType.Unknown);
         }
      }

      /// <summary>
      /// This function erase a list of objects in a specified view type.
      /// </summary>
      /// <param name="theObjectIds">A list of objects for erasing.</param>
      /// <param name="theType">The view where the list of objects should be erased.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void EraseObjects(IList<int> theObjectIds, ViewType theType)
      {
         // A null parameter is forwarded to every matching view, so views must accept it.
         EraseObjects(theObjectIds, theType, null);
      }

      /// <summary>
      /// This function erase a list of objects in all views.
      /// </summary>
      /// <param name="theObjectIds">A list of objects for erasing.</param>
      /// <param name="theParameter">Any additional erase parameter</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void EraseObjects(IList<int> theObjectIds, object theParameter)
      {
         // A call such as EraseObjects(ids, null) resolves to this overload, because null cannot
         // convert to the ViewType enum, so it erases in all views.
         EraseObjects(theObjectIds, ViewType.Unknown, theParameter);
      }

      /// <summary>
      /// This function erase a list of objects in a specified view with additional object parameter.
      /// </summary>
      /// <param name="theObjectIds">A list of objects for erasing.</param>
      /// <param name="theType">The view where the list of objects should be erased.</param>
      /// <param name="theParameter">Any additional erase parameter</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void EraseObjects(IList<int> theObjectIds, ViewType theType, object theParameter)
      {
         if (theObjectIds != null && theObjectIds.Count > 0) {

            // Erase the objects in the matching views
            foreach (IDisplayView myView in myDisplayViews) {
               if (myView.Type() == theType || theType == ViewType.Unknown) {
                  myView.EraseObjects(theObjectIds, theParameter);
               }
            }
         }
      }

      /// <summary>
      /// Erasing all Views.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void EraseAll()
      {
         foreach (IDisplayView myView in myDisplayViews) {
            // Every installed view is cleared whatever its type; there is no filtered overload.
            myView.EraseAll();
         }
      }

      /// <summary>
      /// The display status for each view can be quested.
      /// </summary>
      /// <param name="theObjectId">The object identifier which should be displayed.</param>
      /// <returns>The display status for the specified view type.</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool IsDisplayed(int theObjectId)
      {
         // True if at least one view of any type shows the object.
         return IsDisplayed(theObjectId, ViewType.Unknown);
      }

      /// <summary>
      /// The display status for each view can be quested.
      /// </summary>
      /// <param name="theObjectId">The object identifier which should be displayed.</param>
      /// <param name="theType">The view type to ask.</param>
      /// <returns>The display status for the specified view type.</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool IsDisplayed(int theObjectId, ViewType theType)
      {
         foreach (IDisplayView myView in myDisplayViews) {
            if (myView.Type() == theType || theType == ViewType.Unknown) {

               // Stops at the first view that reports the object, so later views are not asked.
               if (myView.IsDisplayed(theObjectId) == true) {
                  return true;
               }
            }
         }

         // Also the result when no views are installed or none match the type.
         return false;
      }

      /// <summary>
      /// Update all views.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void UpdateViews()
      {
         UpdateViews(ViewType.Unknown);
      }

      /// <summary>
      /// Update special view.
      /// </summary>
      /// <param name="theType">The view type to update.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void UpdateViews(ViewType theType)
      {
         foreach (IDisplayView myView in myDisplayViews) {
            if (myView.Type() == theType || theType == ViewType.Unknown) {

               // Only the matching views are refreshed, in installation order.
               myView.UpdateView();
            }
         }
      }
      #endregion

      #region event handling
      /// <summary>
      /// Configuring the event method to erase all displays.
      /// </summary>
      /// <param name="theSender">The command that fire the event.</param>
      /// <param name="theArgs">The event parameter that include event args.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnBeforeSetNewDocument(object theSender, DocumentEventArgs theArgs)
      {
         // Clears every view before the document changes, so no drawing based on the old document
         // remains.
         EraseAll();
      }

      /// <summary>
      /// Forwards the document to all display views.
      /// </summary>
      /// <param name="theSender">The command that fire the event.</param>
      /// <param name="theArgs">The event parameter that include event args.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnAfterSetNewDocument(object theSender, DocumentEventArgs theArgs)
      {
         // With null arguments, the views keep whatever Document they had before.
         if (theArgs != null) {
            foreach (IDisplayView myView in myDisplayViews) {
               // Every view receives the same document reference regardless of its type, including
               // views whose type has no registered name.
               myView.Document = theArgs.Document;
            }
         }

      }

      #endregion
   }
}
