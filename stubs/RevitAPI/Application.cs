// Stand-in for Autodesk Revit's API: the application object, its document events and the updater registry.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs;

        public Document OpenDocumentFile(string fileName)
        {
            var document = Document.Read(this, fileName);
            if (DocumentOpened != null) DocumentOpened(this, new DocumentOpenedEventArgs(document));
            return document;
        }

        /// <summary>A new, untitled project holding the template's content.</summary>
        public Document NewProjectDocument(string templateFileName)
        {
            var template = Document.Read(this, templateFileName);
            var document = new Document(this);
            document.elements.AddRange(template.elements);
            template.elements.ForEach(e => e.Document = document);
            document.ParameterBindings.entries = template.ParameterBindings.entries;
            document.SetNextId(template);
            document.ActiveView = template.ActiveView;
            if (DocumentCreated != null) DocumentCreated(this, new DocumentCreatedEventArgs(document));
            return document;
        }

        internal void OnSavingAs(Document document, string path)
        {
            if (DocumentSavingAs != null) DocumentSavingAs(this, new DocumentSavingAsEventArgs(document, path));
        }
    }

    public partial class ControlledApplication
    {
        readonly Application application;

        internal ControlledApplication(Application application) { this.application = application; }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add { application.DocumentOpened += value; } remove { application.DocumentOpened -= value; } }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add { application.DocumentCreated += value; } remove { application.DocumentCreated -= value; } }
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs { add { application.DocumentSavingAs += value; } remove { application.DocumentSavingAs -= value; } }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class RevitAPIEventArgs : EventArgs
    {
    }

    public partial class DocumentOpenedEventArgs : RevitAPIEventArgs
    {
        internal DocumentOpenedEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    public partial class DocumentCreatedEventArgs : RevitAPIEventArgs
    {
        internal DocumentCreatedEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    public partial class DocumentSavingAsEventArgs : RevitAPIEventArgs
    {
        internal DocumentSavingAsEventArgs(Document document, string pathName)
        {
            Document = document;
            PathName = pathName;
        }

        public Document Document { get; private set; }
        public string PathName { get; private set; }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class AddInId
    {
        readonly Guid guid;

        public AddInId(Guid guid) { this.guid = guid; }

        public Guid GetGUID() { return guid; }
    }

    public partial class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid updaterGuid)
        {
            AddInId = addInId;
            UpdaterGuid = updaterGuid;
        }

        public AddInId AddInId { get; private set; }
        public Guid UpdaterGuid { get; private set; }

        public override bool Equals(object obj) { var other = obj as UpdaterId; return other != null && other.AddInId.GetGUID() == AddInId.GetGUID() && other.UpdaterGuid == UpdaterGuid; }
        public override int GetHashCode() { return UpdaterGuid.GetHashCode(); }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public partial class UpdaterData
    {
        readonly Document document;
        readonly ICollection<ElementId> modified;

        internal UpdaterData(Document document, ICollection<ElementId> modified)
        {
            this.document = document;
            this.modified = modified;
        }

        public Document GetDocument() { return document; }
        public ICollection<ElementId> GetModifiedElementIds() { return modified; }
    }

    /// <summary>Updaters run when a transaction commits, on the changed elements that pass their triggers.</summary>
    public static partial class UpdaterRegistry
    {
        static readonly List<IUpdater> updaters = new List<IUpdater>();
        static readonly List<KeyValuePair<UpdaterId, ElementFilter>> triggers = new List<KeyValuePair<UpdaterId, ElementFilter>>();

        public static void RegisterUpdater(IUpdater updater)
        {
            if (IsUpdaterRegistered(updater.GetUpdaterId())) throw new Exceptions.ArgumentException("The updater is already registered.");
            updaters.Add(updater);
        }

        public static bool IsUpdaterRegistered(UpdaterId id) { return updaters.Any(u => u.GetUpdaterId().Equals(id)); }

        /// <summary>
        /// The change argument is ignored here: every trigger fires for both added and modified
        /// elements that pass its filter, whereas Revit fires a trigger only for the kind of change
        /// its ChangeType names.
        /// </summary>
        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            if (!IsUpdaterRegistered(id)) throw new Exceptions.ArgumentException("The updater is not registered.");
            triggers.Add(new KeyValuePair<UpdaterId, ElementFilter>(id, filter));
        }

        public static void UnregisterUpdater(UpdaterId id)
        {
            updaters.RemoveAll(u => u.GetUpdaterId().Equals(id));
            triggers.RemoveAll(t => t.Key.Equals(id));
        }

        internal static void Run(Document document, List<ElementId> added, List<ElementId> modified)
        {
            foreach (var updater in updaters.OrderBy(u => u.GetChangePriority()).ToList())
            {
                var filters = triggers.Where(t => t.Key.Equals(updater.GetUpdaterId())).Select(t => t.Value).ToList();
                bool addedPassing = added.Any(id => filters.Any(f => f.PassesFilter(document, id)));
                var modifiedPassing = modified.Where(id => filters.Any(f => f.PassesFilter(document, id))).ToList();
                // Added elements can cause the call but are not handed over: this stub's
                // UpdaterData exposes only modified ids, while Revit's UpdaterData also gives
                // added and deleted ids through GetAddedElementIds and GetDeletedElementIds.
                if (addedPassing || modifiedPassing.Count > 0)
                    updater.Execute(new UpdaterData(document, modifiedPassing));
            }
        }
    }
}
