namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Messages of the anchor and layer positioning. A name's value is the name itself.</summary>
    public static class PLMessages
    {
        public const string MSG_ANCHORZERO_SET_FEEDBACK = "MSG_ANCHORZERO_SET_FEEDBACK";
        public const string MSG_POSITIONING_OF_LAYERS_SELECTED_HINT = "MSG_POSITIONING_OF_LAYERS_SELECTED_HINT";
        public const string MSG_POSITIONING_OF_LAYER_SELECTED_HINT = "MSG_POSITIONING_OF_LAYER_SELECTED_HINT";
    }
}
