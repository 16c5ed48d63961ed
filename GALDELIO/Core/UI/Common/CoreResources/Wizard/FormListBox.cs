namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
   using System.Collections.Generic;
   using System.Drawing;
   using System.Drawing.Text;
   using System.Windows.Forms;
   using GALDELIO.Core.Utility.EventArgs;

   /// <summary>
   /// One entry of the chapter list: a head node groups the chapters whose parent it is, and
   /// hides them while its children are not visible.
   /// </summary>
   public class FormListBoxNodeDescriptor
   {
      public bool isHeadNode;
      public bool theChildrenVisible = true;
      public int theChapterId;
      public int theParentChapterID;
      public int theBranchID = -1;
      public string theName;
   }

   /// <summary>
   /// Chapter list of a wizard: a headline over the chapters. The highlighted chapter is
   /// reported through ChapterChanged; a handler may set Return to the chapter to show instead.
   /// </summary>
   public class FormListBox : UserControl
   {
      private readonly Label myHeadLine = new Label();
      private readonly ListBox myList = new ListBox();
      private readonly List<FormListBoxNodeDescriptor> myNodes = new List<FormListBoxNodeDescriptor>();
      private readonly List<FormListBoxNodeDescriptor> myVisibleNodes = new List<FormListBoxNodeDescriptor>();
      private IList<int> myHiddenBranches = new List<int>();
      private bool myIsFilling;

      public event System.EventHandler<IdAndReturnEventArgs> ChapterChanged;

      public FormListBox()
      {
         myHeadLine.Dock = DockStyle.Top;
         myHeadLine.Height = 24;
         myList.Dock = DockStyle.Fill;
         myList.IntegralHeight = false;
         myList.BorderStyle = BorderStyle.None;
         myList.MouseClick += onMouseClick;
         Controls.Add(myList);
         Controls.Add(myHeadLine);
      }

      public bool MouseClickAllowed { get; set; }
      public string theHeadLine { get { return myHeadLine.Text; } set { myHeadLine.Text = value; } }
      public Font theHeaderFont { get { return myHeadLine.Font; } set { myHeadLine.Font = value; } }
      public Font theSelectionFont { get { return myList.Font; } set { myList.Font = value; } }
      public TextRenderingHint theTextRendering { get; set; }

      public void ChapterAdd(int theID, string theName)
      {
         ChapterAddItem(new FormListBoxNodeDescriptor { theChapterId = theID, theName = theName }, false);
      }

      public void ChapterAddItem(FormListBoxNodeDescriptor theNode, bool isCollapsable)
      {
         myNodes.Add(theNode);
         refill();
      }

      public string ChapterGet(int theID)
      {
         FormListBoxNodeDescriptor aNode = myNodes.Find(n => n.theChapterId == theID);
         return aNode == null ? string.Empty : aNode.theName;
      }

      /// <summary>Removes the highlighted chapter.</summary>
      public void ChapterRemove()
      {
         int anIndex = myList.SelectedIndex;
         if (anIndex < 0 || anIndex >= myVisibleNodes.Count) return;
         myNodes.Remove(myVisibleNodes[anIndex]);
         refill();
      }

      public void ChapterClear()
      {
         myNodes.Clear();
         refill();
      }

      /// <summary>Hides the given branches: a chapter added with a branch counts by its branch id, any other by its chapter id.</summary>
      public void HideBranches(IList<int> theBranches)
      {
         myHiddenBranches = theBranches ?? new List<int>();
         refill();
      }

      /// <summary>The chapter the wizard shows now: highlighted without being reported.</summary>
      public void SetMyActualChapter(int theID)
      {
         HighlightChapter(theID);
      }

      /// <summary>Highlights the chapter without reporting it.</summary>
      public void HighlightChapter(int theID)
      {
         int anIndex = myVisibleNodes.FindIndex(n => n.theChapterId == theID);
         if (anIndex >= 0) selectSilently(anIndex);
      }

      public void HighlightFirstSelection()
      {
         highlight(nextChapter(-1, 1));
      }

      public void HighlightNextSelection()
      {
         highlight(nextChapter(myList.SelectedIndex, 1));
      }

      public void HighlightPrevSelection()
      {
         highlight(nextChapter(myList.SelectedIndex, -1));
      }

      /// <summary>Highlights and reports the first entry: with head nodes (collapsable) the first entry below the head.</summary>
      public void ResetToFirstSelection(bool isCollapsable)
      {
         int anIndex = isCollapsable ? 1 : 0;
         if (anIndex < myVisibleNodes.Count) highlight(anIndex);
      }

      private int nextChapter(int theIndex, int theStep)
      {
         for (int i = theIndex + theStep; i >= 0 && i < myVisibleNodes.Count; i += theStep)
         {
            if (!myVisibleNodes[i].isHeadNode) return i;
         }
         return -1;
      }

      /// <summary>Highlights the entry and reports its chapter; the chapter a handler returns is highlighted.</summary>
      private void highlight(int theIndex)
      {
         if (theIndex < 0) return;
         selectSilently(theIndex);
         int anID = myVisibleNodes[theIndex].theChapterId;
         IdAndReturnEventArgs anArgs = new IdAndReturnEventArgs(anID) { Return = anID };
         if (ChapterChanged != null) ChapterChanged(this, anArgs);
         if (anArgs.Return != anID) HighlightChapter(anArgs.Return);
      }

      private void selectSilently(int theIndex)
      {
         myIsFilling = true;
         myList.SelectedIndex = theIndex;
         myIsFilling = false;
      }

      private void onMouseClick(object theSender, MouseEventArgs theArgs)
      {
         int anIndex = myList.IndexFromPoint(theArgs.Location);
         if (!MouseClickAllowed || myIsFilling || anIndex < 0 || anIndex >= myVisibleNodes.Count) return;
         FormListBoxNodeDescriptor aNode = myVisibleNodes[anIndex];
         if (aNode.isHeadNode)
         {
            aNode.theChildrenVisible = !aNode.theChildrenVisible;
            refill();
            return;
         }
         highlight(anIndex);
      }

      private bool isVisible(FormListBoxNodeDescriptor theNode)
      {
         if (myHiddenBranches.Contains(theNode.theBranchID >= 0 ? theNode.theBranchID : theNode.theChapterId)) return false;
         if (theNode.isHeadNode) return true;
         FormListBoxNodeDescriptor aHead = myNodes.Find(n => n.isHeadNode && n.theChapterId == theNode.theParentChapterID);
         return aHead == null || aHead.theChildrenVisible;
      }

      private void refill()
      {
         FormListBoxNodeDescriptor aSelected = myList.SelectedIndex >= 0 && myList.SelectedIndex < myVisibleNodes.Count ? myVisibleNodes[myList.SelectedIndex] : null;
         myIsFilling = true;
         myList.BeginUpdate();
         myList.Items.Clear();
         myVisibleNodes.Clear();
         foreach (FormListBoxNodeDescriptor aNode in myNodes)
         {
            if (!isVisible(aNode)) continue;
            myVisibleNodes.Add(aNode);
            myList.Items.Add(aNode.isHeadNode ? aNode.theName : "   " + aNode.theName);
         }
         myList.EndUpdate();
         int anIndex = aSelected == null ? -1 : myVisibleNodes.IndexOf(aSelected);
         if (anIndex >= 0) myList.SelectedIndex = anIndex;
         myIsFilling = false;
      }
   }
}
