// Stand-in for the host's user-interface API (not the host): sessions, UI documents, views, ribbon and UI events.
// The Raise methods are the host's side, used by the host program and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Imitates the host's UI layer: Activate installs a new UIDocument for a document and raises
    /// ViewActivated, ribbon tabs are kept in a dictionary on UIApplication that
    /// UIControlledApplication and RibbonPanel fill, and view actions only bump counters or record
    /// element ids.
    /// </summary>
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        internal readonly Dictionary<string, List<RibbonPanel>> ribbon = new Dictionary<string, List<RibbonPanel>>();

        public UIApplication(ApplicationServices.Application application) { Application = application; }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }

        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;
        public event EventHandler<IdlingEventArgs> Idling;
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;
        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing;

        internal void RaiseDialogBoxShowing(DialogBoxShowingEventArgs args) => ApplicationServices.Application.RaiseEvent(this, DialogBoxShowing, args);
        internal void RaiseIdling() => ApplicationServices.Application.RaiseEvent(this, Idling, new IdlingEventArgs());
        internal void RaiseApplicationClosing() => ApplicationServices.Application.RaiseEvent(this, ApplicationClosing, new ApplicationClosingEventArgs());

        /// <summary>Makes the document the active UI document and raises ViewActivated for its view.</summary>
        internal void Activate(Document document)
        {
            ActiveUIDocument = new UIDocument(document);
            ApplicationServices.Application.RaiseEvent(this, ViewActivated, new ViewActivatedEventArgs(document.ActiveView));
        }
    }

    public class UIControlledApplication
    {
        private readonly UIApplication uiApplication;

        public UIControlledApplication(UIApplication uiApplication)
        {
            this.uiApplication = uiApplication;
            ControlledApplication = new ApplicationServices.ControlledApplication(uiApplication.Application);
        }

        public ApplicationServices.ControlledApplication ControlledApplication { get; }

        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing { add => uiApplication.ApplicationClosing += value; remove => uiApplication.ApplicationClosing -= value; }
        public event EventHandler<ViewActivatedEventArgs> ViewActivated { add => uiApplication.ViewActivated += value; remove => uiApplication.ViewActivated -= value; }

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName) || uiApplication.ribbon.ContainsKey(tabName)) throw new ArgumentException($"Tab '{tabName}' is empty or exists.");
            uiApplication.ribbon[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel(panelName);
            Panels(tabName).Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => Panels(tabName).ToList();

        private List<RibbonPanel> Panels(string tabName) =>
            uiApplication.ribbon.TryGetValue(tabName, out var panels) ? panels : throw new ArgumentException($"Tab '{tabName}' does not exist.");
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }

        public Document Document { get; }
        public View ActiveView => Document.ActiveView;

        /// <summary>
        /// Only the active view's UIView is returned, unlike the host, which lists every open view.
        /// </summary>
        public IList<UIView> GetOpenUIViews() => new List<UIView> { ActiveView.UIView };

        /// <summary>
        /// Refreshing only counts calls here and ShowElements only records the id; the host redraws
        /// the view and brings the element into sight.
        /// </summary>
        public void RefreshActiveView() => ActiveView.Refreshes++;

        public void ShowElements(Element element) => ActiveView.ShownElements.Add(element.Id);
    }

    public class UIView
    {
        internal UIView(ElementId viewId) { ViewId = viewId; }
        public ElementId ViewId { get; }
        internal int Zooms { get; private set; }
        public void ZoomToFit() => Zooms++;
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; }

        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (items.Any(i => i.Name == itemData.Name)) throw new ArgumentException($"Item '{itemData.Name}' exists.");
            // Any data other than PushButtonData becomes a plain RibbonItem in this stub, whereas
            // the host builds the matching item type for each kind of item data.
            RibbonItem item = itemData is PushButtonData data ? new PushButton(data) : new RibbonItem(itemData.Name, itemData.Name);
            items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => items.ToList();
    }

    public class RibbonItem
    {
        internal RibbonItem(string name, string text) { Name = name; ItemText = text; }
        public string Name { get; }
        public string ItemText { get; set; }
        public bool Enabled { get; set; } = true;
        public string ToolTip { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        // Held as object, so that this class loads where the WPF assemblies are missing.
        private object largeImage;

        internal RibbonButton(string name, string text) : base(name, text) { }

        public ImageSource LargeImage { get => (ImageSource)largeImage; set => largeImage = value; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data.Name, data.Text) { AssemblyName = data.AssemblyName; ClassName = data.ClassName; }
        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Text { get; set; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        internal DialogBoxShowingEventArgs(string dialogId) { DialogId = dialogId; }
        public string DialogId { get; }
        internal int? Result { get; private set; }

        public bool OverrideResult(int resultCode)
        {
            Result = resultCode;
            return true;
        }
    }

    public class IdlingEventArgs : EventArgs { }

    public class ApplicationClosingEventArgs : EventArgs { }

    public class ViewActivatedEventArgs : EventArgs
    {
        internal ViewActivatedEventArgs(View current) { CurrentActiveView = current; }
        public View CurrentActiveView { get; }
        public Document Document => CurrentActiveView.Document;
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// ElementSet and CategorySet are plain lists in this stub, so Add, indexers and LINQ work on
    /// them directly, unlike the host's sets, which are not List types.
    /// </summary>
    public class ElementSet : System.Collections.Generic.List<Element> { }

    public class CategorySet : System.Collections.Generic.List<object> { }
}
