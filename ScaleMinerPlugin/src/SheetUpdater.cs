/*
 * Revit dynamic model updater that hands each modified sheet to
 * ApplicationScaleMinerPlugin.UpdateSheet. It does nothing for a change batch while that class's
 * static FirstParamaterChanging flag is set. Revit identifies it by an updater id built from the
 * add-in id and a fixed GUID.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ScaleMinerPlugin
{
    public class SheetUpdater : IUpdater
    {
        private AddInId addinID = null;
        private UpdaterId updaterID = null;
        private Document m_doc;
        private SettingsManager mManager;

        public Document Document
        {
            get { return m_doc; }
            private set { m_doc = value; }
        }

        public UpdaterId ID
        {
            get { return updaterID; }
        }

        public SettingsManager Manager
        {
            get { return mManager; }
            private set { mManager = value; }
        }

        public SheetUpdater(AddInId aid, SettingsManager manager)
        {
            addinID = aid;
            // The GUID is a constant, so this updater's id is the same every time it is
            // constructed with the same add-in id.
            updaterID = new UpdaterId(addinID,
                new Guid("69c641d9-c838-42bb-983f-d30b8d11d4bb"));
            Manager = manager;
        }

        public void Execute(UpdaterData data)
        {
            // The document is replaced on each Execute call, so the Document property reflects the
            // most recent change batch.
            Document = data.GetDocument();
            // While the flag is set, the whole batch of modified elements is skipped.
            if (!ApplicationScaleMinerPlugin.FirstParamaterChanging)
            {
                ICollection<ElementId> elements = data.GetModifiedElementIds();
                Element e;
                ViewSheet sheet;
                foreach (ElementId eleID in elements)
                {
                    e = Document.GetElement(eleID);
                    // Modified elements that are not sheets are ignored.
                    if (e is ViewSheet)
                    {
                        sheet = e as ViewSheet;
                        ApplicationScaleMinerPlugin.UpdateSheet(sheet, Document, false);
                    }
                }
            }
        }

        public string GetAdditionalInformation()
        {
            return "ScaleMinerUpdater";
        }

        public ChangePriority GetChangePriority()
        {
            // Revit uses this priority group when ordering this updater among other updaters.
            return ChangePriority.Viewports;
        }

        public UpdaterId GetUpdaterId()
        {
            return this.ID;
        }

        public string GetUpdaterName()
        {
            return "ScaleMinerUpdater";
        }
    }
}
