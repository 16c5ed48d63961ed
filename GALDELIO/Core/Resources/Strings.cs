namespace GALDELIO.Core.Resources
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string strClient_Controller_Status_Exit_Client_1 => ResourceManager.GetString("strClient_Controller_Status_Exit_Client_1", Culture);

        internal static string strClient_Controller_Status_Get_Client_Status_3 => ResourceManager.GetString("strClient_Controller_Status_Get_Client_Status_3", Culture);

        internal static string strClient_Controller_Status_Get_Version_2 => ResourceManager.GetString("strClient_Controller_Status_Get_Version_2", Culture);

        internal static string strClient_Controller_Status_Init_Client_1 => ResourceManager.GetString("strClient_Controller_Status_Init_Client_1", Culture);

        internal static string strClient_Controller_Status_Load_Sets_2 => ResourceManager.GetString("strClient_Controller_Status_Load_Sets_2", Culture);

        internal static string strClient_Controller_Status_Save_Sets_1 => ResourceManager.GetString("strClient_Controller_Status_Save_Sets_1", Culture);

        internal static string strClient_Controller_Status_Set_User_Level_1 => ResourceManager.GetString("strClient_Controller_Status_Set_User_Level_1", Culture);

        internal static string strClient_Controller_Status_ShowDialog_1 => ResourceManager.GetString("strClient_Controller_Status_ShowDialog_1", Culture);

        internal static string strClient_Controller_Status_UserLevel_2 => ResourceManager.GetString("strClient_Controller_Status_UserLevel_2", Culture);
    }
}
