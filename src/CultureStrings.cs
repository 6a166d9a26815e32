/*
 * User-visible Russian texts held as constants: warnings, questions, captions, column headers and
 * progress lines. Texts with {0} or {1} markers are composite format strings that must go through
 * string.Format with at least as many arguments as their highest marker plus one; fewer arguments
 * make string.Format throw FormatException. Texts with no markers can be shown as they are. Being
 * const, each value is copied into the code that uses it when that code is compiled.
 */
namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The program's user-visible strings.
    /// </summary>
    internal static class CultureStrings
    {
        /// <summary>
        /// Texts that end with a full stop are complete messages; the ones without one are
        /// captions, labels or status lines.
        /// </summary>
        internal const string AutorunSaveError = "Не удалось сохранить настройку автозапуска.";
        internal const string CaptionEditClient = "Изменение клиента";
        internal const string CaptionNewClient = "Новый клиент";
        internal const string CaptionNewClients = "Новые клиенты";
        internal const string ChangesCancelConfirm = "Несохранённые изменения настроек будут потеряны. Продолжить?";
        /// <summary>
        /// A whole-list question with no markers, unlike ClearClientsQuestion, which names a single
        /// entry.
        /// </summary>
        internal const string ClearClientsListQuestion = "Очистить весь список заблокированных клиентов?";
        /// <summary>
        /// Needs two arguments; for example, client 12 in sales area 3 gives a question naming
        /// client 12 and sales area 3.
        /// </summary>
        internal const string ClearClientsQuestion = "Удалить из списка клиента {0} (торговый зал {1})?";  // {0} = client ID, {1} = sales area ID
        internal const string ClearRecordsConfirm = "Удалить устаревшие записи из базы данных?";
        /// <summary>
        /// The escaped quotes appear in the text itself and surround the client name.
        /// </summary>
        internal const string ClearSyncClientFromListQuestion = "Удалить клиента \"{0}\" из списка?";  // {0} = client name
        internal const string ClearSyncClientListQuestion = "Очистить весь список клиентов?";
        /// <summary>
        /// Uses the same two markers, in the same order, as ClearClientsQuestion.
        /// </summary>
        internal const string ClientAlreadyinList = "Клиент {0} (торговый зал {1}) уже есть в списке.";  // {0} = client ID, {1} = sales area ID
        internal const string ClientColumnName = "Клиент";
        /// <summary>
        /// Ends with a colon and a space, so a state text can follow it directly.
        /// </summary>
        internal const string ClientInfoCaption = "Синхронизация: ";
        internal const string ClientsAlreadyInList = "Все подключённые клиенты уже есть в списке.";
        internal const string ClientsPortInvalid = "Порт online-синхронизации клиентов должен быть числом.";
        internal const string ClntErrorBlockingTimeParamName = "Блокировка клиента после ошибки, сек";
        /// <summary>
        /// The path is inserted as given, so a full path shows in full.
        /// </summary>
        internal const string ConfigFileNotFound = "Не найден файл настроек {0}.";  // {0} = settings file path
        internal const string ConnColumnName = "Соединение";
        internal const string ConnTestFailed = "Проверка подключения не пройдена.";
        internal const string ConnTestOK = "Подключение выполнено успешно.";
        internal const string DataProcessPeriodParamName = "Период обработки данных, сек";
        /// <summary>
        /// Ends with a colon and a space, so further text can follow it.
        /// </summary>
        internal const string DataPumpDirUNClear = "Обнуление номеров обновлений справочников обмена с кассами: ";
        internal const string DataPumpDirUNCleared = "Номера обновлений справочников обмена с кассами обнулены";
        internal const string DataPumpParamListEmpty = "Список параметров обмена с кассами пуст.";
        internal const string DataQuantBinaryParamName = "Размер пакета двоичных данных";
        internal const string DataQuantParamName = "Размер пакета данных";
        internal const string DataServerAlreadyRunning = "Сервер данных уже запущен.";
        /// <summary>
        /// The four data-server status texts have no final full stop, unlike the error messages.
        /// </summary>
        internal const string DataServerRunning = "Сервер данных запущен";
        internal const string DataServerStarting = "Запуск сервера данных";
        internal const string DataServerStopped = "Сервер данных остановлен";
        internal const string DataServerStopping = "Остановка сервера данных";
        internal const string DataServerUnknownError = "Непредвиденная ошибка сервера данных.";
        /// <summary>
        /// Same shape as DataPumpDirUNClear: a trailing colon and space for text that follows.
        /// </summary>
        internal const string DataSyncDirUNClear = "Обнуление номеров обновлений справочников синхронизации: ";
        internal const string DataSyncDirUNCleared = "Номера обновлений справочников синхронизации обнулены";
        internal const string DataSyncParamListEmpty = "Список параметров синхронизации пуст.";
        internal const string DateTimeColumnName = "Дата и время";
        internal const string DBCleaningAlreadyRunning = "Очистка базы данных уже запущена";
        internal const string DBConnecting = "Подключение к базе данных...";
        internal const string DBConnectionError = "Не удалось подключиться к базе данных.";
        /// <summary>
        /// Minutes and seconds are separate arguments; for 90 seconds left the caller passes 1 and
        /// 30.
        /// </summary>
        internal const string DBConnWaiting = "Подключение к базе данных через {0} мин {1} сек...";  // {0} = minutes left, {1} = seconds left
        internal const string DBConnWaitStarted = "Ожидание перед подключением к базе данных...";
        internal const string DBEmpty = "Не указан путь к базе данных.";
        /// <summary>
        /// Thrown by MPBaseMediator's Connection property whenever a command or transaction is
        /// asked for while no connection is open.
        /// </summary>
        internal const string DBNotOpened = "База данных не открыта.";
        internal const string DBError = "Ошибка базы данных. Выберите другую базу данных.";
        /// <summary>
        /// Needs both version arguments, the version found first and the bound second.
        /// </summary>
        internal const string DBLocalVersionLess = "Версия базы данных {0} ниже минимальной {1}. Выберите другую базу данных.";  // {0} = database version, {1} = minimal version
        /// <summary>
        /// Also needs two arguments, in the order given by its trailing comment.
        /// </summary>
        internal const string DBLocalVersionMore = "Версия базы данных {0} слишком новая для этой программы (требуется {1}). Выберите другую базу данных.";  // {0} = database version, {1} = minimal version
        internal const string DBLoginEmpty = "Не указано имя пользователя базы данных.";
        internal const string DBNameEmpty = "Не указано имя базы данных.";
        /// <summary>
        /// Only the lower bound is a marker; the check against it is made by the caller.
        /// </summary>
        internal const string DBNumConnLow = "Число соединений с базой данных должно быть не меньше {0}.";  // {0} = minimum
        internal const string DBNumConnMustBeNumeric = "Число соединений с базой данных должно быть числом.";
        internal const string DBServerEmpty = "Не указан сервер базы данных.";
        internal const string DBTypeInvalid = "База данных создана для другой системы. Выберите другую базу данных.";
        internal const string DBUpdateChecking = "Проверка обновлений базы данных";
        /// <summary>
        /// Two arguments, the version before the update first.
        /// </summary>
        internal const string DBUpdated = "База данных обновлена с версии {0} до версии {1}.";  // {0} = old version, {1} = new version
        internal const string DBUpdateing = "Обновление базы данных...";
        internal const string DescrColumnName = "Описание";
        internal const string DirMaxPacketsParamName = "Максимум пакетов справочника";
        internal const string DSStoppingForClearing = "Остановка синхронизации на время очистки базы данных";
        /// <summary>
        /// A load error and a save error for the same list, kept apart so the message says which
        /// step failed.
        /// </summary>
        internal const string ErrBlockedClients = "Не удалось загрузить список заблокированных клиентов.";
        internal const string ErrBlockedClientsUpdate = "Не удалось сохранить список заблокированных клиентов.";
        internal const string ErrLogSplit = "Не удалось начать новый файл журнала.";
        internal const string ErrParamInit = "Не удалось открыть файл настроек.";
        /// <summary>
        /// ErrSyncClientAdd and ErrSyncClientUpdate take the same single argument, the client name,
        /// which shows inside quotes.
        /// </summary>
        internal const string ErrSyncClientAdd = "Клиент \"{0}\" уже есть в списке.";  // {0} = client name
        internal const string ErrSyncClientUpdate = "Клиент с именем \"{0}\" уже есть в списке.";  // {0} = client name
        internal const string ErrSyncRestrictionClear = "Не удалось изменить ограничение передачи данных.";
        internal const string ErrSyncStart = "Ошибка запуска синхронизации.";
        internal const string ErrSyncStop = "Ошибка остановки синхронизации.";
        /// <summary>
        /// The text itself says the first method will be used, so it is a warning, not an error.
        /// </summary>
        internal const string ExportDataTypeUnknown = "Не выбран способ выгрузки данных. Будет использован первый.";
        internal const string GoodsRefundPeriodInvalid = "Время возврата в каталог должно быть числом.";
        internal const string IDColumnName = "Код";
        internal const string InvalidMessageRepeatTime = "Интервал повтора сообщений должен быть числом.";
        /// <summary>
        /// Shown by BlockedClientsIDForm when the sales-area box does not parse as a whole number.
        /// </summary>
        internal const string InvalidSyncLogSArea = "Код торгового зала должен быть числом.";
        /// <summary>
        /// Shown by BlockedClientsIDForm when the system-code box does not parse as a whole number.
        /// </summary>
        internal const string InvalidSyncLogSystemID = "Код системы должен быть числом.";
        internal const string LicInstallQuestion = "Действующая лицензия не найдена. Установить лицензию?";
        internal const string LicManagerLoadError = "Не удалось открыть менеджер лицензий.";
        internal const string LoyaltyIntegrationTurnOffWarning = "При отключении интеграции данные программы лояльности не будут обрабатываться.";
        internal const string LoyaltyPumpParamListEmpty = "Список параметров обработки данных лояльности пуст.";
        internal const string MailFromEmpty = "Не указан адрес отправителя.";
        internal const string MailTestSent = "Тестовое сообщение отправлено.";
        internal const string MailTestSentFailed = "Не удалось отправить тестовое сообщение.";
        internal const string MailTestSubject = "Тестовое сообщение сервера данных";
        internal const string MailToEmpty = "Не указан адрес получателя.";
        internal const string MaskEmpty = "Не указан файл маски.";
        internal const string MaskNeedUpdate = "Маска обмена с кассами устарела. Обновите маску.";
        internal const string NeedDataPump = "Для частичной синхронизации включите обмен с кассами.";
        internal const string NeedReboot = "Параметры подключения к базе данных изменены. Программа будет перезапущена.";
        internal const string NewFileLogStarted = "Начат новый файл журнала";
        /// <summary>
        /// MPBaseMediator formats this with the DBType value, which string.Format turns into the
        /// enum member's name.
        /// </summary>
        internal const string NoDBProvider = "Для СУБД {0} в этой сборке нет поставщика данных."; // {0}: the engine
        internal const string NotifyPortInvalid = "Порт уведомлений должен быть числом.";
        internal const string NumReconnectParamName = "Число попыток переподключения";
        internal const string PacketsIntervalParamName = "Интервал между пакетами";
        internal const string ParamColumnName = "Параметр";
        internal const string ParamLoading = "Загрузка параметров...";
        internal const string ParamsColumnName = "Параметры";
        /// <summary>
        /// These three share one marker, the parameter's description, placed at the start of the
        /// sentence.
        /// </summary>
        internal const string ParamValueMustBeAtLeastOne = "{0}: значение должно быть не меньше 1.";  // {0} = parameter description
        internal const string ParamValueMustBeNumeric = "{0}: значение должно быть числом.";  // {0} = parameter description
        internal const string ParamValueMustNotBeNegative = "{0}: значение не может быть отрицательным.";  // {0} = parameter description
        internal const string PeriodMustBeNumeric = "Период (в минутах) должен быть числом.";
        internal const string PingParamName = "Интервал проверки связи, сек";
        internal const string PluginConfigError = "Ошибка настройки модуля мониторинга.";
        internal const string PumpDBEqual = "База данных обмена с кассами совпадает с локальной базой данных.";
        /// <summary>
        /// Ends with a colon and a space, like the other caption prefixes.
        /// </summary>
        internal const string PumpInfoCaption = "Обмен с кассами: ";
        internal const string PumpParamEmpty = "Не указаны параметры подключения DataSync.";
        internal const string Rebooting = "Перезапуск сервера данных";
        internal const string ReceiveDataTypeUnknown = "Не выбран способ приёма данных. Будет использован первый.";
        /// <summary>
        /// Two arguments: the table name first, then what the record was looked up for.
        /// </summary>
        internal const string RecordNotFound = "В таблице {0} не найдена запись для {1}.";  // {0} = table, {1} = what the record was looked up for
        internal const string ReplyTimeoutParamName = "Время ожидания ответа, сек";
        internal const string SAreaColumnName = "Зал";
        /// <summary>
        /// Ends with a colon and a space so a state can be appended.
        /// </summary>
        internal const string SAreaMgrInfoCaption = "Менеджер торговых залов: ";
        internal const string SAreaParamListEmpty = "Список параметров обмена с менеджером торговых залов пуст.";
        internal const string ScheduledClientsPortInvalid = "Порт синхронизации клиентов по расписанию должен быть числом.";
        internal const string SelectedDBConnectionError = "Ошибка при подключении к выбранной базе данных.";
        internal const string SettingsSavedNeedReboot = "Настройки сохранены. Программа будет перезапущена.";
        internal const string SettingsSaveError = "Не удалось сохранить настройки. Изменения отменены.";
        internal const string SMTPServerEmpty = "Не указан SMTP-сервер.";
        internal const string SrvErrorBlockingTimeParamName = "Блокировка сервера после ошибки, сек";
        internal const string StateColumnName = "Состояние";
        internal const string SyncClientsListEmpty = "Список клиентов для синхронизации по расписанию пуст.";
        internal const string SyncPortsEqual = "Порт уведомлений совпадает с портом синхронизации.";
        /// <summary>
        /// Starts in lower case and has no full stop.
        /// </summary>
        internal const string SyncStopped = "остановлено";
        internal const string SyncStopping = "Остановка синхронизации...";
        internal const string SyncTurnedOff = "Синхронизация и обмен с кассами отключены в настройках.";
        internal const string SysDirCreatingError = "Не удалось создать служебный каталог.";
        internal const string SystemIDColumnName = "Код системы";
        internal const string SystemIDEmpty = "Не указан код системы.";
        internal const string SystemLogin = "Вход в программу";
        internal const string SystemNameEmpty = "Не указано название системы.";
        internal const string TimeDeltaParamName = "Допустимое расхождение времени, сек";
        internal const string UnknownDataPump = "Неизвестный тип источника данных.";
        internal const string UnknownDBType = "Неизвестный тип базы данных.";
        internal const string UnknownError = "Неизвестная ошибка.";
        internal const string UnknownSysLogSendType = "Неизвестный способ отправки журнала.";
        internal const string UserColumnName = "Пользователь";
        internal const string ValueColumnName = "Значение";
        /// <summary>
        /// The lower bound 0 is fixed in the text; only the maximum is an argument.
        /// </summary>
        internal const string ValueMustBeBetween = "Значение должно быть от 0 до {0}.";  // {0} = maximum
        internal const string ValueMustBeNumeric = "Значение должно быть числом.";
        internal const string ValueMustBePositive = "Значение должно быть больше нуля.";
        /// <summary>
        /// Ends with a colon and a space, so the version number can be appended directly.
        /// </summary>
        internal const string Version = "Версия БД: ";
        internal const string WebGatePortEmpty = "Не указан порт WebGate.";
        /// <summary>
        /// Status lines with no full stop, like the data-server ones.
        /// </summary>
        internal const string WebGateStarted = "WebGate запущен";
        internal const string WebGateStarting = "Запуск WebGate";
        internal const string WebGateStopped = "WebGate остановлен";
        internal const string WebGateStopping = "Остановка WebGate";
    }
}
