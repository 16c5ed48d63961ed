namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Translation keys of this layer's controls. A key's value is the key itself.
    /// </summary>
    internal static class LRes
    {
        public const string CornerSetter_Button_UpperPosition = "CornerSetter_Button_UpperPosition";
        public const string CornerSetter_Button_LowerPosition = "CornerSetter_Button_LowerPosition";
        public const string CornerSetter_Label_Form_Z = "CornerSetter_Label_Form_Z";
    }
}
