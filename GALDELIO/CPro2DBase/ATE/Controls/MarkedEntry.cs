namespace GALDELIO.CPro2DBase.ATE.Controls
{
   /// <summary>
   /// A marked range of the edited aperture line: which argument it holds, where it starts and
   /// ends (both inclusive) and its text.
   /// </summary>
   public class MarkedEntry
   {
      public ArgumentTypedToolStripButton.ArgumentType Type;
      public int StartIndex;
      public int EndIndex;
      public string Text;

      public int Length
      {
         get { return EndIndex - StartIndex + 1; }
      }
   }
}
