using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI;
using CaltaRia.Helpers;
using NLog;
using CaltaRia.Extensions;
using CaltaRia.Properties;
using View = Autodesk.Revit.DB.View;

namespace CaltaRia;

/// <summary>
/// Класс содержит в себе обработчики событий UIApplication
/// </summary>
internal static class AlvifenEventSubscriber
{
    #region Поля
    /// <summary>
    /// Интерфейс среды API Revit с элементами представления пользователя
    /// </summary>
    private static UIControlledApplication uIControlledApplication = null;
    /// <summary>
    /// Кнопка создания проекции
    /// </summary>
    private static RibbonItem buildModelButton = null;
    /// <summary>
    /// Кнопка обновления семейства
    /// </summary>
    private static RibbonItem refreshModelButton = null;

    /// <summary>
    /// Логгер приложения
    /// </summary>
    private static Logger logger = LogManager.GetCurrentClassLogger();

    #endregion

    /// <summary>
    /// Подписка на события
    /// </summary>
    public static void SubscribeEventsToApp(UIControlledApplication application)
    {
        // Kept so InitializeButtons can look up the ribbon later, since event handlers receive no
        // UIControlledApplication.
        uIControlledApplication = application;

        application.ApplicationClosing += OnApplicationClosing;

        application.ControlledApplication.DocumentOpened += OnDocumentOpened;
        application.ControlledApplication.DocumentCreated += OnDocumentCreated;
        application.ViewActivated += OnViewActivated;

        application.ControlledApplication.FamilyLoadedIntoDocument += OnFamilyLoadedIntoDocument;
        application.ControlledApplication.DocumentClosed += OnDocumentClosed;

        application.ControlledApplication.DocumentSavedAs += OnDocumentSavedAs;
        application.ControlledApplication.DocumentSaved += OnDocumentSaved;
    }

    /// <summary>
    /// Отписка от всех событий
    /// </summary>
    public static void UnsubscribeEventsToApp(UIControlledApplication application)
    {
        application.ApplicationClosing -= OnApplicationClosing;

        application.ControlledApplication.DocumentOpened -= OnDocumentOpened;
        application.ControlledApplication.DocumentCreated -= OnDocumentCreated;
        application.ViewActivated -= OnViewActivated;

        application.ControlledApplication.FamilyLoadedIntoDocument -= OnFamilyLoadedIntoDocument;
        application.ControlledApplication.DocumentClosed -= OnDocumentClosed;

        application.ControlledApplication.DocumentSavedAs -= OnDocumentSavedAs;
        application.ControlledApplication.DocumentSaved -= OnDocumentSaved;
    }

    /// <summary>
    /// Обработчик диалогового окна Revit
    /// </summary>
    /// <param name="sender">UIApplication представление текущей сессии</param>
    public static void Application_DialogBoxShowing(object sender, DialogBoxShowingEventArgs e)
    {
        if (sender is UIApplication uiapp)
        {
            // With no active UI document, or when the active family already carries the schema,
            // the dialog is answered automatically instead of waiting for the user.
            if (uiapp.ActiveUIDocument is null || SchemaHelper.IsFamilySchemaExist(uiapp.ActiveUIDocument.Document.OwnerFamily))
            {
                // The result code 1 is passed as the dialog's answer and the dialog is not shown.
                e.OverrideResult(1);
            }
        }
    }

    #region Вспомогательные функции
    /// <summary>
    /// Обработчик события закрытия приложения Revit.
    /// </summary>
    private static void OnApplicationClosing(object sender, ApplicationClosingEventArgs e)
    {
        logger.Info("Application closing.");
        // Очистка временной директории
        AlvifenDocumentHelper.DeleteTemporaryDocuments();
    }

    /// <summary>
    /// Обработчик события открытия документа Revit.
    /// </summary>
    private static void OnDocumentOpened(object sender, DocumentOpenedEventArgs e)
    {
        logger.Info("Document " + e.Document.PathName + " is opened.");
        UpdateButtonsAccessibility(e.Document);
    }

    /// <summary>
    /// Обработчик события создания документа Revit.
    /// </summary>
    private static void OnDocumentCreated(object sender, DocumentCreatedEventArgs e)
    {
        logger.Info("Document " + e.Document.PathName + " is created.");
        UpdateButtonsAccessibility(e.Document);
    }

    /// <summary>
    /// Обработчик события активации вида.
    /// </summary>
    private static void OnViewActivated(object sender, ViewActivatedEventArgs e)
    {
        logger.Info("View " + e.CurrentActiveView.Name + " is activated.");
        UpdateButtonsAccessibility(e.CurrentActiveView.Document);
    }

    /// <summary>
    /// Обработчик события загрузки семейства в проект.
    /// </summary>
    private static void OnFamilyLoadedIntoDocument(object sender, FamilyLoadedIntoDocumentEventArgs e)
    {
        logger.Info("Family  " + e.FamilyName + " is loaded.");
        UpdateButtonsAccessibility(e.Document);
    }

    /// <summary>
    /// Обработчик события закрытия документа Revit.
    /// </summary>
    private static void OnDocumentClosed(object sender, DocumentClosedEventArgs e)
    {
        logger.Info($"Document with id {e.DocumentId} is closed.");
        // The sender is cast to the application; if the cast fails, the call below throws on the
        // null argument.
        OnClosedUpdateButtonsAccessibility(sender as Autodesk.Revit.ApplicationServices.Application);
    }

    /// <summary>
    /// Обработчик события сохранения документа под новым названием.
    /// </summary>
    private static void OnDocumentSavedAs(object sender, DocumentSavedAsEventArgs e)
    {
        logger.Info("Document " + e.OriginalPath + " is being saved as.");
        UpdateButtonsAccessibility(e.Document);
    }

    ///<inheritdoc cref="OnDocumentSavedAs(object, DocumentSavedAsEventArgs)"/>
    private static void OnDocumentSaved(object sender, DocumentSavedEventArgs e)
    {
        logger.Info("Document " + e.Document.PathName + " is saved.");
        UpdateButtonsAccessibility(e.Document);
    }

    /// <summary>
    /// Обновляет доступность кнопок на основе состояния документа.
    /// </summary>
    /// <param name="document">Документ Revit для проверки.</param>
    private static void UpdateButtonsAccessibility(Document document)
    {
        // Buttons are resolved lazily because the first document or view event can arrive before
        // any lookup has been made.
        InitializeButtons();

        // Project documents disable both buttons, since building and refreshing apply only to
        // family documents.
        if (!document.IsFamilyDocument)
        {
            buildModelButton.Enabled = false;
            refreshModelButton.Enabled = false;
            return;
        }

        Family owner = document.OwnerFamily;
        // A family without the schema has not been built yet, so only Build is enabled; once the
        // schema exists, only Refresh is enabled. The two buttons are never enabled at once here.
        bool canBuild = !SchemaHelper.IsFamilySchemaExist(owner);

        buildModelButton.Enabled = canBuild;
        refreshModelButton.Enabled = !canBuild;
    }

    /// <summary>
    /// Обновляет доступность кнопок при закрытии документа Revit.
    /// </summary>
    private static void OnClosedUpdateButtonsAccessibility(Autodesk.Revit.ApplicationServices.Application application)
    {
        InitializeButtons();

        // Another open document will raise its own activation event that sets the state, so
        // nothing changes while any document remains open.
        if (!application.Documents.IsEmpty)
        {
            return;
        }

        // With every document closed, Build is enabled and Refresh is disabled.
        buildModelButton.Enabled = true;
        refreshModelButton.Enabled = false;
    }

    /// <summary>
    /// Инициализация кнопок ["CreateAirTerminalButton", "RefreshTheUnitButton"].
    /// </summary>
    private static void InitializeButtons()
    {
        // The lookup runs again until both buttons are found, so a partial result is retried on
        // the next event.
        if (buildModelButton is not null && refreshModelButton is not null)
        {
            return;
        }

        List<RibbonPanel> panels = uIControlledApplication.GetRibbonPanels(Resource.RIBBON_TAB_NAME);
        // If the tab has no panels, the fields stay null and the caller's Enabled assignment
        // throws.
        if (panels is null || !panels.Any())
        {
            return;
        }

        // Only the first panel on the tab is searched; the names must match those passed to
        // CreatePushButton.
        IList<RibbonItem> ribbonItems = panels.FirstOrDefault().GetItems();

        buildModelButton = ribbonItems.FirstOrDefault((button) => button.Name.Equals(Constants.CREATE_BUTTON_NAME));
        refreshModelButton = ribbonItems.FirstOrDefault((button) => button.Name.Equals(Constants.REFRESH_BUTTON_NAME));
    }

    #endregion
}
