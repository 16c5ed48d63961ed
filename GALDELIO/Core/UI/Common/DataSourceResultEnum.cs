namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// Возможные результаты операции подключения к Layout DataSource
    /// </summary>
    public enum DataSourceResultEnum
    {
        /// <summary>
        /// Ошибка соединения
        /// </summary>
        ConnectError,

        /// <summary>
        /// Подключились к старой ХД
        /// </summary>
        ConnectWithExistSource,

        /// <summary>
        /// Создал и подключились к новой ХД
        /// </summary>
        ConnectWithNewSource
    }
}
