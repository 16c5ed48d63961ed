using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.UI.Common
{
   /// <summary>
   /// Base of the views in which objects are selected (graphic, layer, data, message and property
   /// views): it holds the document and the selection switches of the view and raises the
   /// selection and popup events that the selection controller and the UI logic listen to.
   /// </summary>
   public abstract class SelectionView : ISelectionView
   {
      private IDocument myDocument;
      private bool myEnabled = true;
      private bool myHighlightReferenced;
      private bool myMultiSelection = true;
      private List<int> mySelected = new List<int>();

      public event EventHandler<IContracts.EventArgs.EventArgs> SelectionChanged;

      public event EventHandler<IContracts.EventArgs.PopupEventArgs> PopupRequested;

      public virtual ViewType Type()
      {
         return ViewType.Undefined;
      }

      public virtual bool Enabled
      {
         get { return myEnabled; }
         set { myEnabled = value; }
      }

      public virtual bool HighlightReferenced
      {
         get { return myHighlightReferenced; }
         set { myHighlightReferenced = value; }
      }

      public virtual bool MultiSelection
      {
         get { return myMultiSelection; }
         set { myMultiSelection = value; }
      }

      public virtual IDocument Document
      {
         get { return myDocument; }
         set { myDocument = value; }
      }

      /// <summary>
      /// Adds the objects selected in this view to the selection (or replaces it). A view that keeps no
      /// selection of its own (a graphic view, whose native context holds it) hands back the one it was given.
      /// </summary>
      public virtual void Selected(ref ISelectionData theSelection, bool theAppend)
      {
         theSelection.SetSelected(mySelected, theAppend);
      }

      /// <summary>
      /// Shows the selection made in another view.
      /// </summary>
      public virtual void SetSelected(ISelectionData theSelection, ISelectionView theSource)
      {
         mySelected = new List<int>(theSelection?.GetSelected() ?? new List<int>());
      }

      public virtual void SetSelectedWithHighlight(ISelectionData theHighlighted, ISelectionData theSelection, ISelectionView theSource)
      {
         SetSelected(theSelection, theSource);
      }

      public virtual void SetSelectedInverse(ISelectionData theSelection)
      {
      }

      public virtual void InvertSelection()
      {
      }

      public virtual void SelectAll()
      {
      }

      /// <summary>
      /// The selection of the application, which this view is installed in.
      /// </summary>
      public SelectionController GetSelectionController()
      {
         return UILogicController.SelectionController;
      }

      protected void raiseSelectionChanged()
      {
         SelectionChanged?.Invoke(this, new IContracts.EventArgs.EventArgs());
      }

      /// <summary>
      /// Asks for the context menu of the objects selected in this view, at the point of the control.
      /// </summary>
      protected void raisePopupRequested(Control theControl, int theX, int theY)
      {
         IList<int> anObjects = new List<int>();
         if (GetSelectionController() != null)
            anObjects = GetSelectionController().Selected(Type());
         PopupRequested?.Invoke(this, new IContracts.EventArgs.PopupEventArgs(anObjects, Type(), theControl, theX, theY));
      }
   }
}
