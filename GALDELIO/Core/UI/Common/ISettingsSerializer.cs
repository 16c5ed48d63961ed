using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using System.Collections;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Интерфейс для объекта сериализации/десериализации
	/// </summary>
	public interface ISettingsSerializer
	{
		/// <summary>
		/// Установка типа приложения
		/// </summary>
		void SetApplicationType(GALDELIO.Core.IContracts.ApplicationType theType);

		/// <summary>
		/// Serialization model to file using settings configuration
		/// </summary>
		SettingsResult Serialize(GALDELIO.Core.IContracts.IPreferencesModelBase theModel, SettingsConfiguration theSettingsConfiguration);

		/// <summary>
		/// Deserialization model from file using settings configuration
		/// </summary>
		SettingsResult Deserialize(GALDELIO.Core.IContracts.IPreferencesModelBase theModel, SettingsConfiguration theSettingsConfiguration);

		/// <summary>
		/// Получить список файлов для восстановления
		/// </summary>
		IList<string> GetRecoverFiles();
	}

	/// <summary>
	/// A default NodeItem has ItemType PropertyGridObject, a null Object and PanelIndex 0.
	/// </summary>
	struct NodeItem
	{
		public ItemType ItemType;

		public object Object;

		public int PanelIndex;
	}

	/// <summary>
	/// Типы объекта листинга
	/// </summary>
	enum ItemType
	{
		/// <summary>
		/// Объект для PropertyGrid
		/// </summary>
		PropertyGridObject,

		/// <summary>
		/// CustomPanel
		/// </summary>
		CustomPanel = 3,
	}

	/// <summary>
	/// Тип применения параметра: для документа или для приложения
	/// </summary>
	public enum ModelEnum
	{
		/// <summary>
		/// Для приложения
		/// </summary>
		PublicModel,
		/// <summary>
		/// Для документа
		/// </summary>
		UserModel
	}

	/// <summary>
    /// Запреты на изменение панели инструментов
    /// </summary>
    [Flags]
    public enum ToolstripModificationFlags
    {
        /// <summary>
        /// Zero means no restriction. Test a single prohibition with a bitwise AND, not equality.
        /// </summary>
        ProhibitNone = 0x00,
        ProhibitChangeSymbolSize = 0x01,
        ProhibitChangePadding = 0x02,
        /// <summary>
        /// Each prohibition has its own bit, so they combine freely. For example,
        /// ProhibitChangeSymbolSize | ProhibitChangeButtonStyle gives 0x05.
        /// </summary>
        ProhibitChangeButtonStyle = 0x04,
		/// <summary>
		/// Prohibit to change "Show ToolTips" preference
		/// </summary>
		ProhibitChangeShowToolTips = 0x08,
		/// <summary>
		/// The main frame does not merge the toolstrip into its own
		/// </summary>
		DontMerge = 0x10
    }

    /// <summary>
    /// Специальные параметры для разбора модели
    /// </summary>
    public enum Parameter
    {
        /// <summary>
        /// Zero, so a default Parameter is this member. Every later member is numbered by position,
        /// so inserting or reordering members changes the values of all members after it.
        /// </summary>
        UseDocumentSpecific = 0x00,

        /// <summary>
        /// User level
        /// </summary>
        UserLevel,

        /// <summary>
        /// Language
        /// </summary>
        Language,

        /// <summary>
        /// User name
        /// </summary>
        UserName,

        /// <summary>
        /// Organization
        /// </summary>
        Organization,

        /// <summary>
        /// Location
        /// </summary>
        Location,

        /// <summary>
        /// Serial number
        /// </summary>
        SerialNumber,

        /// <summary>
        /// Enabling number
        /// </summary>
        EnablingNumber,

        /// <summary>
        /// Installed templates count
        /// </summary>
        InstalledTemplatesCount,

        CustomTemplatesCount,

        /// <summary>
        /// Default template
        /// </summary>
        DefaultTemplate,

        LocSize,

        /// <summary>
        /// Layout
        /// </summary>
        Layout,

        LayoutName,

        UndoRedoLevel,

        AutoSaveInterval,

        AutoSaveMode,

        WatchModeInterval,

        WatchMode,

        TemplateName,

        TemplateDescription,

        TemplateFile,

        UserLevelViews,

        UserLevelOperations,

        UserLevelDefaultLayout,

        UserLevelPreviousLayout,

        CustomLayoutCount,

        CustomLayout,

        CustomLayoutName,
        
        EnableColors,

        Inverse,

        AutoRotate,

        MirrorY,

        UsePath,

        ScalingType,

        ScalingCoef,

        PagesType,

        Overlap,

        XRect,

        YRect,

        XPrint,

        YPrint,

        XCorrect,

        YCorrect,

        UseCalibration,

        IsLandscape,

        PaperSize,

        PaperSource,

        MarginLeft,

        MarginRight,

        MarginTop,

        MarginBottom,

        MaxPagesToPrint,
        
        CommandCount,

        MenuCount,

        ToolstripCount,

		/// <summary>
		/// Customize Settings setting
		/// </summary>
		UICustomizaitonSettings,

		/// <summary>
		/// Spelled correctly, unlike the member above it. Both names must be kept as they are,
		/// because they are separate members.
		/// </summary>
		UICustomizationCategories,

        CustomValue,

        DefaultToolpathGenerationPrecision,

        /// <summary>
        /// Verbose mode
        /// </summary>
        IsVerbose,

        ToolLibraryFile,

        ToolInstanceLibraryFile,

        SaveToolsInCBF,

        IsShowTPJumps,

        DeleteWithSubObjects,

        PopupLevel,

        /// <summary>
        /// Popup level without view
        /// </summary>
        PopupLevelWithoutView,

        UseOSCulture,

        DecimalSeparator,

        Units,

        MaxRecentFiles,

		PerformanceQualitySettings,

		FormsGeometry,

		StatusBarVisible,

		/// <summary>
		/// Fixed at 300, apart from the sequence above, which stays well below it. Values in the
		/// range above it stay free for entries derived from this one.
		/// </summary>
		RecentFileItem = 300
    }

    /// <summary>
    /// Область применения настроек
    /// </summary>
    public enum ParameterScope
    {
        /// <summary>
        /// Zero, so an unset ParameterScope reads as Global.
        /// </summary>
        Global = 0x00,

        UserOnly,

        DocumentOnly,

        /// <summary>
        /// The value may come from either the user settings or the document.
        /// </summary>
        UserOrDocument,

        /// <summary>
        /// Значение хранится только в машине в отличии от пользовательских значений
        /// </summary>
        Machine,

        Device,
        // Scopes the 2D base UI layer (029) registers its parameters under.
        Material,
        MachineType,
        Recipe,
        // Scopes the product UI layer (034) registers its parameters under.
        User,
        Factory
    }

    /// <summary>
    /// Элемент управления с наличием панели быстрого доступа
    /// </summary>
    public interface IControlWithToolstrip
    {
        /// <summary>
        /// Свойство для получения ToolStrip, используемый в приложении.
        /// </summary>
        ToolStrip Toolstrip
        {
            // Read-only. The control supplies the ToolStrip, and callers cannot replace it through
            // this contract.
            get;
        }
    }
}
