// Stand-in for the host's API (not the host): the application session, its open documents and document events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal readonly List<Document> documents = new List<Document>();
        internal EventHandler<DocumentOpenedEventArgs> documentOpened;
        internal EventHandler<DocumentCreatedEventArgs> documentCreated;
        internal EventHandler<DocumentClosedEventArgs> documentClosed;
        internal EventHandler<DocumentSavedEventArgs> documentSaved;
        internal EventHandler<DocumentSavedAsEventArgs> documentSavedAs;
        internal EventHandler<FamilyLoadedIntoDocumentEventArgs> familyLoaded;

        public string FamilyTemplatePath { get; set; } = string.Empty;
        /// <summary>
        /// Gives the version of this assembly, whereas the host's VersionBuild gives the build
        /// string of the running program.
        /// </summary>
        public string VersionBuild => typeof(Application).Assembly.GetName().Version.ToString();
        public DocumentSet Documents => new DocumentSet(documents);
        public Creation.Application Create { get; } = new Creation.Application();

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add => documentOpened += value; remove => documentOpened -= value; }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add => documentCreated += value; remove => documentCreated -= value; }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add => documentClosed += value; remove => documentClosed -= value; }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add => documentSaved += value; remove => documentSaved -= value; }
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs { add => documentSavedAs += value; remove => documentSavedAs -= value; }
        public event EventHandler<FamilyLoadedIntoDocumentEventArgs> FamilyLoadedIntoDocument { add => familyLoaded += value; remove => familyLoaded -= value; }

        public Document NewFamilyDocument(string templateFileName) => NewDocument(templateFileName, true);

        public Document NewProjectDocument(string templateFileName) => NewDocument(templateFileName, false);

        private Document NewDocument(string templateFileName, bool isFamily)
        {
            if (!File.Exists(templateFileName))
                throw new FileNotFoundException("The template file does not exist.", templateFileName);
            // Only checks that the template file exists; its contents are never read, and every
            // new document starts with the same few elements, whereas the host builds the new
            // document from the template.
            var document = new Document(this, isFamily);
            documents.Add(document);
            Raise(documentCreated, new DocumentCreatedEventArgs(document));
            return document;
        }

        /// <summary>
        /// Calls each handler in turn with this application as sender; as in the host, a handler's
        /// exception is written to standard error and does not reach the code that raised the event.
        /// </summary>
        internal void Raise<T>(EventHandler<T> handlers, T args) => RaiseEvent(this, handlers, args);

        internal static void RaiseEvent<T>(object sender, EventHandler<T> handlers, T args)
        {
            if (handlers is null) return;
            foreach (EventHandler<T> handler in handlers.GetInvocationList())
            {
                try { handler(sender, args); }
                catch (Exception exception) { Console.Error.WriteLine($"Event handler {handler.Method.Name} failed: {exception}"); }
            }
        }
    }

    public class ControlledApplication
    {
        private readonly Application application;

        internal ControlledApplication(Application application) { this.application = application; }

        public string VersionBuild => application.VersionBuild;

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add => application.DocumentOpened += value; remove => application.DocumentOpened -= value; }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add => application.DocumentCreated += value; remove => application.DocumentCreated -= value; }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add => application.DocumentClosed += value; remove => application.DocumentClosed -= value; }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add => application.DocumentSaved += value; remove => application.DocumentSaved -= value; }
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs { add => application.DocumentSavedAs += value; remove => application.DocumentSavedAs -= value; }
        public event EventHandler<FamilyLoadedIntoDocumentEventArgs> FamilyLoadedIntoDocument { add => application.FamilyLoadedIntoDocument += value; remove => application.FamilyLoadedIntoDocument -= value; }
    }
}

namespace Autodesk.Revit.DB
{
    public class DocumentSet : IEnumerable<Document>
    {
        private readonly List<Document> documents;
        internal DocumentSet(IEnumerable<Document> documents) { this.documents = new List<Document>(documents); }
        public bool IsEmpty => documents.Count == 0;
        public IEnumerator<Document> GetEnumerator() => documents.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentCreatedEventArgs : EventArgs
    {
        internal DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentClosedEventArgs : EventArgs
    {
        internal DocumentClosedEventArgs(int documentId) { DocumentId = documentId; }
        public int DocumentId { get; }
    }

    public class DocumentSavedEventArgs : EventArgs
    {
        internal DocumentSavedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSavedAsEventArgs : EventArgs
    {
        internal DocumentSavedAsEventArgs(Document document, string originalPath) { Document = document; OriginalPath = originalPath; }
        public Document Document { get; }
        public string OriginalPath { get; }
    }

    public class FamilyLoadedIntoDocumentEventArgs : EventArgs
    {
        internal FamilyLoadedIntoDocumentEventArgs(Document document, string familyName) { Document = document; FamilyName = familyName; }
        public Document Document { get; }
        public string FamilyName { get; }
    }
}
