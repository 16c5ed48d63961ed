namespace GALDELIO.CPro2DBase.ATE
{
   /// <summary>
   /// Save mode of a ATE file: under its own name or under a new one.
   /// </summary>
   public enum SaveMode
   {
      Save,
      SaveAs
   }
}
