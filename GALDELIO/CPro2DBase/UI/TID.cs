namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Translation keys of the alignment texts. A key's value is the key itself.</summary>
    internal static class TID
    {
        public const string AlignmentObject = "AlignmentObject";
        public const string Miscellaneous_ingroup = "Miscellaneous_ingroup";
        public const string Alignment_ManualCentering_MachineBusy = "Alignment_ManualCentering_MachineBusy";
    }
}
