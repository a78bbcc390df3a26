using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using NLog;
using NLog.Targets;
using NLog.Config;

using CaltaRia.Properties;
using CaltaRia.Extensions;
using CaltaRia.Commands;

namespace CaltaRia;

/// <summary>
/// Интерфейс, предоставляющий функционал для взаимодействия с пользовательской средой Revit.
/// </summary>
[TransactionAttribute(TransactionMode.Manual)]
[RegenerationAttribute(RegenerationOption.Manual)]
public class AlvifenExternalApplication: IExternalApplication
{
    // Логгер приложения
    private static Logger logger;

    public Result OnShutdown(UIControlledApplication application)
    {
        // Unsubscribes the same handlers that were added in OnStartup, so none fire after
        // shutdown.
        AlvifenEventSubscriber.UnsubscribeEventsToApp(application);
        logger.Info("Plug-in shutdown.");
        return Result.Succeeded;
    }

    public Result OnStartup(UIControlledApplication application)
    {
        // Runs first so that later startup steps can log; if it fails, the logger is still set.
        InitLogger();
        logger.Info($"\r\n===============================================================\r\n" +
            $"Connected to Revit. \r\nRevit Version: {application.ControlledApplication.VersionBuild}\u200B\u200B\u200B\u200B\u200B\u200B\u200B\r\n" +
             $"OSVersion: {Environment.OSVersion}\u200B\u200B\u200B\u200B\u200B\u200B\u200B\r\n" +
            $"CaltaRia version: {this.GetType().Assembly.GetName().Version}\u200B\u200B\u200B\u200B\u200B\u200B\u200B");

        // Подписка на события
        AlvifenEventSubscriber.SubscribeEventsToApp(application);

        // Создание вкладки
        return CreateRibbonTab(application);
    }

    /// <summary>
    /// Временная директория для хранения логов, обновлений, временных документов и семейств.
    /// </summary>
    internal static string TempDirectory
    {
        get
        {
            // Reading this property creates the folder if needed, so callers can write into it at
            // once.
            string directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Constants.TEMP_FOLDER_NAME;
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            return directory;
        }
    }

    /// <summary>
    /// Сборка ExternalApplication для получения пути доступа к исполняемому файлу.
    /// </summary>
    public Assembly Assembly => typeof(AlvifenExternalApplication).Assembly;

    #region Вспомогательные функции

    /// <summary>
    /// Создает вкладку на ленте
    /// </summary>
    private static Result CreateRibbonTab(UIControlledApplication application)
    {
        try
        {
            // Создаем вкладку
            application.CreateRibbonTab(Resource.RIBBON_TAB_NAME);

            // Создаем панель на ленте
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(Resource.RIBBON_TAB_NAME, Resource.RIBBON_PANEL_NAME);

            // The name must match the one InitializeButtons looks up, or its availability is never
            // updated.
            PushButton createButton = CreatePushButton(ribbonPanel, Constants.CREATE_BUTTON_NAME, Resource.RIBBON_CREATE_BUTTON_CAPTION, "open.bmp", typeof(CreateAirTerminalCommand));
            createButton.ToolTip = Resource.CREATE_BUTTON_TOOLTIP;
            // This string must be the full type name of AlvifenCommandAvailability, because Revit
            // resolves the type by name.
            createButton.AvailabilityClassName = Constants.AVAILABILITY_CLASS_NAME;

            // This button gets no availability class, so its state comes only from the event
            // handlers.
            _ = CreatePushButton(ribbonPanel, Constants.REFRESH_BUTTON_NAME, Resource.RIBBON_REFRESH_BUTTON_CAPTION, "refresh.bmp", typeof(RefreshTheUnitCommand));

            return Result.Succeeded;
        }
        catch (Exception e)
        {
            // A failure here leaves the tab partly built and reports Failed to Revit.
            logger.Error(e);
            MessageBox.Show(e.Message, Resource.ALVIFEN_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return Result.Failed;
        }
    }

    /// <summary>
    /// Создает и добавляет данные PushButton в RibbonPanel
    /// </summary>
    /// <param name="panel">Панель, на которую добавляется кнопка</param>
    /// <param name="name">Имя кнопки</param>
    /// <param name="text">Текст кнопки</param>
    /// <param name="imgPath">Путь иконки</param>
    /// <param name="command">Тип команды</param>
    private static PushButton CreatePushButton(RibbonPanel panel, string name, string text, string imgPath, Type command)
    {
        // A null type gives an empty class name, which yields a button with no command.
        string commandPath = command is null ? string.Empty : command.FullName;
        // All commands are loaded from this add-in's own assembly.
        PushButton pushButton = panel.AddItem(new PushButtonData(name, text, typeof(AlvifenExternalApplication).Assembly.Location, commandPath)) as PushButton;
        // The image is looked up by name in the embedded resources of the assembly.
        if (pushButton is not null && !string.IsNullOrEmpty(imgPath))
        {
            pushButton.LargeImage = typeof(AlvifenExternalApplication).Assembly.GetImageFromResources(imgPath);
        }

        return pushButton;
    }

    /// <summary>
    /// Инициализирует файл логов.
    /// </summary>
    private static void InitLogger()
    {
        // Set before the configuration, which it picks up once loaded, so a failure can be logged.
        logger = LogManager.GetCurrentClassLogger();
        try
        {
            // Конфигурация файла логов
            FileTarget logfile = new FileTarget
            {
                FileName = Path.Combine(TempDirectory, Constants.DEBUG_FILE_NAME),   // Задание пути к файлу
                KeepFileOpen = false,                                               // Закрытие файла после каждой записи
                Layout = "${longdate}|" +
                         "${level:uppercase=true}|" +                               // Вывод:    текущее время|
                         "${logger}|" +                                             //           имя logger-а|
                         "${message}|" +                                            //           сообщение|
                         "${exception:format=ToString}",                            //           ошибка
                ArchiveAboveSize = 10485760,                                        // Задание максимального размера файла
                ArchiveFileName = Path.Combine(TempDirectory, "Debug.{####}.log"),  // Формат сохраняемых файлов
                ArchiveNumbering = ArchiveNumberingMode.Sequence,                   // Синтаксис сохраняемых файлов
            };

            // Создания вывода отладки
            DebuggerTarget debugFile = new DebuggerTarget();

            // Конфигурация и инициализация
            LogManager.Configuration = new LoggingConfiguration();
            LogManager.Configuration.AddTarget("logFile", logfile);
            // Every logger at every level from Trace upward writes to the file. The debugger
            // target created above is never registered.
            LogManager.Configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Trace, logfile));
            // Loggers created before this call, such as the static one in AlvifenEventSubscriber,
            // pick up the new configuration.
            LogManager.ReconfigExistingLoggers();
        }
        catch (Exception e)
        {
            logger.Error(e);
        }
    }
    #endregion
}
