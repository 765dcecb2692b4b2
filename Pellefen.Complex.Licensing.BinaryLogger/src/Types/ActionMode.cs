namespace Pellefen.Complex.Licensing.BinaryLogger.Types
{
    /// <summary>
    /// Режим работы активации
    /// </summary>
    public enum ActionMode
    {
        /// <summary>
        /// Чистая активация (сервер не содержит эту лицензию)
        /// </summary>
        NewActivation,

        /// <summary>
        /// Обновление активации (найден дубликат лицензии на сервере, перезаписан)
        /// </summary>
        UpdateActivation,

        /// <summary>
        /// Восстановление с резервной копией (возможна перезапись активации если совпадают UUID)
        /// </summary>
        BackupRestoreActivation,

        /// <summary>
        /// Откат (в отличии от остальных режимов не создаёт новую лицензию, а перезаписывает файл лицензии предыдущей лицензией)
        /// </summary>
        Rollback
    }
}
