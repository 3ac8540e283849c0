/*
 * Represents one downloadable family from an online catalog: its metadata, its place in a folder
 * tree of up to three levels under the manager's OperatingFolder, and the files fetched for it. An
 * instance is built either from a cached Family element in attribute form, as GetXml writes it, or
 * from a web record in child-element form; the web form also adds unseen categories to the
 * manager's shared Categories list. Both paths end in CreateFolders, which builds the folder chain
 * and decides whether DownloadFiles must fetch the RFA file, the thumbnail and an optional text
 * attachment. The preview image is loaded lazily from the downloaded thumbnail and released by
 * Dispose.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.IO;
using RaldeRio;
using System.Web;
using System.Drawing;
using RaldeRio.Revit;

namespace FamilyDownloaderPlugin
{
    public class RfaFamily
    {
        /// <summary>
        /// Set by the constructor and replaced by Update; every path, status and category operation
        /// below goes through it, so it must be non-null before any of them runs.
        /// </summary>
        private FamilyManager manager = null;
        
        public FamilyManager Manager
        {
            get { return manager; }
        }
        /// <summary>
        /// Cached preview; it stays null until PreviewImage first loads it, and Dispose and
        /// DownloadFiles reset it to null.
        /// </summary>
        private Image previewImage = null;

        /// <summary>
        /// Catalog file name of the definition; DownloadFiles derives the attachment URL from it by
        /// swapping ".rfa" for ".TXT".
        /// </summary>
        private string definitionFile;
        /// <summary>
        /// Catalog-side thumbnail name; it is used as given in the download URL, and only its
        /// file-name part is used for the local copy.
        /// </summary>
        private string thumbnailFile;

        public string DefinitionFile
        {
            get { return definitionFile; }
            set { definitionFile = value; }
        }
        public string ThumbnailFile
        {
            get { return thumbnailFile; }
            set { thumbnailFile = value; }
        }

        /// <summary>
        /// Local name of the downloaded family file, e.g. ID 42 gives "A42.RFA"; DownloadFiles and
        /// CreateFolders build the same name inline.
        /// </summary>
        public string FamilyFile
        {
            get { return "A" + this.ID.ToString() + ".RFA"; }
        }

        /// <summary>
        /// Each longer path is only taken when all shorter-level IDs are present. For example,
        /// GroupID 3, ParentID 12 and no CategoryID give OperatingFolder\3\12. A ParentID without a
        /// GroupID still yields just OperatingFolder, so this matches the folder CreateFolders
        /// picks.
        /// </summary>
        public string Location
        {
            get 
            {
                string result = manager.OperatingFolder;
                if(GroupID != null)
                    result = manager.OperatingFolder + "\\" + GroupID.Value.ToString();
                if(GroupID != null && ParentID != null)
                    result = manager.OperatingFolder + "\\" + GroupID.Value.ToString() + "\\" + ParentID.ToString();
                if (GroupID != null && ParentID != null && CategoryID != null)
                    result = manager.OperatingFolder + "\\" + GroupID.Value.ToString() + "\\" + ParentID.Value.ToString() + "\\" + CategoryID.Value.ToString();
                return result; 
            }
        }

        private int id;
        private string name;
        private string originalName;
        private string descriptionCZ;
        private string descriptionEN;
        private string keywords;
        private string fileFormatVersion;
        private bool is3D;
        private bool isDynamic;
        private bool hasAttachment;
        private string uploader;
        private string manufacturer;
        private DateTime dateUploaded;
        private DateTime dateDownloaded;

        public int ID { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string OriginalName { get { return originalName; } set { originalName = value; } }
        public string DescriptionCZ { get { return descriptionCZ; } set { descriptionCZ = value; } }
        public string DescriptionEN { get { return descriptionEN; } set { descriptionEN = value; } }
        public string Keywords { get { return keywords; } set { keywords = value; } }
        public string FileFormatVersion { get { return fileFormatVersion; } set { fileFormatVersion = value; } }
        public bool Is3D { get { return is3D; } set { is3D = value; } }
        public bool IsDynamic { get { return isDynamic; } set { isDynamic = value; } }
        public bool HasAttachment { get { return hasAttachment; } set { hasAttachment = value; } }
        public string Uploader { get { return uploader; } set { uploader = value; } }
        public string Manufacturer { get { return manufacturer; } set { manufacturer = value; } }
        public DateTime DateUploaded { get { return dateUploaded; } set { dateUploaded = value; } }
        public DateTime DateDownloaded { get { return dateDownloaded; } set { dateDownloaded = value; } }

        /// <summary>
        /// Loads on first access; if the thumbnail file is missing the field stays null, null is
        /// returned, and the next access tries the file again.
        /// </summary>
        public Image PreviewImage
        {
            get
            {
                if (previewImage.IsNull())
                    this.LoadPreviewImage();
                return previewImage;
            }
        }

        private int? groupID;
        private int? parentID;
        private int? categoryID;
        private int? baseCategoryID;

        public int? GroupID { get { return groupID; } set { groupID = value; } }
        public int? ParentID { get { return parentID; } set { parentID = value; } }
        public int? CategoryID { get { return categoryID; } set { categoryID = value; } }
        public int? BaseCategoryID { get { return baseCategoryID; } set { baseCategoryID = value; } }

        /// <summary>
        /// Řetězec obsahující všechna proměnná pole s informacemi o rodině.
        /// </summary>
        public string SearchField
        {
            // Text used for searching: the name, the description in the manager's language ("cs"
            // selects the Czech one, anything else the English one), the manufacturer and the
            // keywords. Null parts concatenate as empty strings, and the whole is lowercased so
            // callers can match case-insensitively.
            get
            {
                string temp = null;
                if (Manager.Language == "cs")
                    temp = Name + " " + DescriptionCZ + " " + Manufacturer + " " + Keywords;
                else
                    temp = Name + " " + DescriptionEN + " " + Manufacturer + " " + Keywords;
                return temp.ToLower();
            }
        }

        /// <summary>
        /// Třída definující rodinu z Catalogu.
        /// </summary>
        public RfaFamily(XmlNode node, FamilyManager manager, bool db)
        {
            this.manager = manager;
            // db selects the cached attribute form written by GetXml; otherwise the node is a web
            // record whose fields are child elements.
            if (db)
            {
                // ID must convert to a number, since .Value is taken directly; the category IDs
                // stay nullable and may be absent.
                this.ID = node.Attributes["ID"].Value.ConvertToInt32().Value;
                this.Name = node.Attributes["Name"].Value;
                this.OriginalName = node.Attributes["OriginalName"].Value;
                this.GroupID = node.Attributes["GroupID"].Value.ConvertToInt32();
                this.ParentID = node.Attributes["ParentID"].Value.ConvertToInt32();
                this.CategoryID = node.Attributes["CategoryID"].Value.ConvertToInt32();
                this.BaseCategoryID = node.Attributes["BaseCategoryID"].Value.ConvertToInt32();
                this.DescriptionCZ = node.Attributes["DescriptionCZ"].Value;
                this.DescriptionEN = node.Attributes["DescriptionEN"].Value;
                this.Keywords = node.Attributes["Keywords"].Value;
                this.DefinitionFile = node.Attributes["Definition"].Value;
                this.ThumbnailFile = node.Attributes["Thumbnail"].Value;
                this.FileFormatVersion = node.Attributes["FormatVersion"].Value;
                // Only the exact text "True" counts as true, which is what bool.ToString writes in
                // GetXml; "true" or "1" would read as false.
                this.Is3D = node.Attributes["Is3D"].Value == "True" ? true : false;
                this.IsDynamic = node.Attributes["IsDynamic"].Value == "True" ? true : false;
                this.HasAttachment = node.Attributes["Attachment"].Value == "True" ? true : false;
                this.Uploader = node.Attributes["Uploader"].Value;
                // The pattern matches the one GetXml writes, so cached dates round-trip, minus the
                // seconds that format drops.
                this.DateUploaded = DateTime.ParseExact(node.Attributes["DateUploaded"].Value, "dd.MM.yyyy HH\\:mm", System.Globalization.CultureInfo.InvariantCulture);
                this.DateDownloaded = DateTime.ParseExact(node.Attributes["DateDownloaded"].Value, "dd.MM.yyyy HH\\:mm", System.Globalization.CultureInfo.InvariantCulture);
                this.Manufacturer = node.Attributes["Manufacturer"].Value;
                // exists is true here, so no XML file is moved and files are only downloaded if
                // the upload is newer or a local file is missing; a false result aborts
                // construction.
                if (!this.CreateFolders(true)) throw new Exception("ErrorCreatingFolders");
            }
            else
            {
                // Name and OriginalName start equal; in this class only the cached path can give
                // them different values.
                this.ID = node["id"].InnerText.ConvertToInt32().Value;
                this.Name = node["name"].InnerText.ConvertToUTF8();
                this.OriginalName = node["name"].InnerText.ConvertToUTF8();
                int? gid = node["cat0id"].InnerText.ConvertToInt32();
                int? pid = node["cat1id"].InnerText.ConvertToInt32();
                int? cid = node["cat2id"].InnerText.ConvertToInt32();
                // The cat element is the base category used in the thumbnail and attachment URLs
                // and as the ID of any Category created below.
                int? bcid = node["cat"].InnerText.ConvertToInt32();
                this.BaseCategoryID = bcid;
                // Each of the three checks adds a category only when no existing entry has that ID
                // at that level, so repeated records from the same category do not add duplicates
                // to the shared list.
                if (gid != null && !manager.Categories.Any(p => p.GroupID == gid.Value))
                {
                    Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, NameCZ = node["cat0jmn"].InnerText, NameEN = node["cat0nam"].InnerText, Level = 1 };
                    manager.Categories.Add(c);
                }
                if (pid != null && !manager.Categories.Any(p => p.ParentID == pid.Value))
                {
                    Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, ParentID = pid.Value, NameCZ = node["cat1jmn"].InnerText, NameEN = node["cat1nam"].InnerText, Level = 2 };
                    manager.Categories.Add(c);
                }
                if (cid != null && !manager.Categories.Any(p => p.CategoryID == cid.Value))
                {
                    Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, ParentID = pid.Value, CategoryID = cid.Value, NameCZ = node["cat2jmn"].InnerText, NameEN = node["cat2nam"].InnerText, Level = 3 };
                    manager.Categories.Add(c);
                }
                this.GroupID = gid;
                this.ParentID = pid;
                this.CategoryID = cid;
                this.DefinitionFile = node["filename"].InnerText.ConvertToUTF8();
                this.DescriptionCZ = node["popis"].InnerText.ConvertToUTF8();
                this.DescriptionEN = node["description"].InnerText.ConvertToUTF8();
                this.Keywords = node["keywords"].InnerText.ConvertToUTF8();
                this.ThumbnailFile = node["thumbnail"].InnerText.ConvertToUTF8();
                this.FileFormatVersion = node["fileformatversion"].InnerText.ConvertToUTF8();
                this.Is3D = node["is3d"].InnerText == "True" ? true : false;
                this.IsDynamic = node["isdyn"].InnerText == "True" ? true : false;
                this.HasAttachment = node["priloha"].InnerText == "True" ? true : false;
                this.Uploader = node["uploader"].InnerText.ConvertToUTF8();
                // An unparseable entry date is ignored and DateUploaded keeps DateTime.MinValue,
                // so the "newer upload" branch in CreateFolders can never fire for it.
                try
                {
                    this.DateUploaded = DateTime.Parse(node["entrydate"].InnerText);
                }
                catch (Exception) { }
                // Set to now before CreateFolders, so the DateUploaded > DateDownloaded check is
                // normally false here and the download is driven by exists being false.
                this.DateDownloaded = DateTime.Now;
                this.Manufacturer = node["vyrobce"].InnerText.ConvertToUTF8();
                // exists is false here: CreateFolders moves the record's XML file from
                // OperatingFolder into the family folder and always downloads the files.
                if (!this.CreateFolders(false)) throw new Exception("ErrorCreatingFolders");
            }
        }

        /// <summary>
        /// Aktualizuje rodinu o nová data z webu.
        /// </summary>
        public void Update(RfaFamily family, FamilyManager manager, XmlNode node)
        {
            // Metadata is copied from the freshly built family, while the category IDs are re-read
            // from the node, which must carry the same cat0id/cat1id/cat2id/cat elements as a web
            // record.
            this.manager = manager;
            this.ID = family.ID;
            this.Name = family.Name;
            this.OriginalName = family.OriginalName;
            this.DescriptionCZ = family.DescriptionCZ;
            this.DescriptionEN = family.DescriptionEN;
            this.Keywords = family.Keywords;
            this.DefinitionFile = family.DefinitionFile;
            this.ThumbnailFile = family.ThumbnailFile;
            this.FileFormatVersion = family.FileFormatVersion;
            this.Is3D = family.Is3D;
            this.IsDynamic = family.IsDynamic;
            this.HasAttachment = family.HasAttachment;
            this.Uploader = family.Uploader;
            this.DateUploaded = family.DateUploaded;
            this.DateDownloaded = family.DateDownloaded;
            this.Manufacturer = family.Manufacturer;
            int? gid = node["cat0id"].InnerText.ConvertToInt32();
            int? pid = node["cat1id"].InnerText.ConvertToInt32();
            int? cid = node["cat2id"].InnerText.ConvertToInt32();
            int? bcid = node["cat"].InnerText.ConvertToInt32();
            this.GroupID = gid;
            this.ParentID = pid;
            this.CategoryID = cid;
            this.BaseCategoryID = bcid;
            // Same category registration as the web constructor, so categories seen for the first
            // time during an update still enter the shared list.
            if (gid != null && !manager.Categories.Any(p => p.GroupID == gid.Value))
            {
                Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, NameCZ = node["cat0jmn"].InnerText, NameEN = node["cat0nam"].InnerText, Level = 1 };
                manager.Categories.Add(c);
            }
            if (pid != null && !manager.Categories.Any(p => p.ParentID == pid.Value))
            {
                Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, ParentID = pid.Value, NameCZ = node["cat1jmn"].InnerText, NameEN = node["cat1nam"].InnerText, Level = 2 };
                manager.Categories.Add(c);
            }
            if (cid != null && !manager.Categories.Any(p => p.CategoryID == cid.Value))
            {
                Category c = new Category() { ID = bcid.Value, GroupID = gid.Value, ParentID = pid.Value, CategoryID = cid.Value, NameCZ = node["cat2jmn"].InnerText, NameEN = node["cat2nam"].InnerText, Level = 3 };
                manager.Categories.Add(c);
            }
            // Run with exists set to true: folders are created if missing, and files are
            // downloaded again only if the upload date is newer or the RFA file or thumbnail is
            // gone.
            if (!this.CreateFolders(true)) throw new Exception("Rodina nebyla vytvořena");
        }

        /// <summary>
        /// Vrací Xml strukturu rodiny pro cache na disku.
        /// </summary>
        public XmlNode GetXml(XmlDocument Xml)
        {
            // The attribute names are the ones the db branch of the constructor reads, so an
            // element from here can be fed back into it; attribute order does not matter to that
            // reader.
            XmlNode result = Xml.CreateElement("Family");
            XmlAttribute id = Xml.CreateAttribute("ID");
            XmlAttribute name = Xml.CreateAttribute("Name");
            XmlAttribute originalname = Xml.CreateAttribute("OriginalName");
            XmlAttribute descriptioncz = Xml.CreateAttribute("DescriptionCZ");
            XmlAttribute descriptionen = Xml.CreateAttribute("DescriptionEN");
            XmlAttribute categoryid = Xml.CreateAttribute("CategoryID");
            XmlAttribute parentid = Xml.CreateAttribute("ParentID");
            XmlAttribute groupid = Xml.CreateAttribute("GroupID");
            XmlAttribute basecatid = Xml.CreateAttribute("BaseCategoryID");
            XmlAttribute definition = Xml.CreateAttribute("Definition");
            XmlAttribute thumbnail = Xml.CreateAttribute("Thumbnail");
            XmlAttribute is3d = Xml.CreateAttribute("Is3D");
            XmlAttribute isdynamic = Xml.CreateAttribute("IsDynamic");
            XmlAttribute attachment = Xml.CreateAttribute("Attachment");
            XmlAttribute manufacturer = Xml.CreateAttribute("Manufacturer");
            XmlAttribute formatversion = Xml.CreateAttribute("FormatVersion");
            XmlAttribute keywords = Xml.CreateAttribute("Keywords");
            XmlAttribute uploader = Xml.CreateAttribute("Uploader");
            XmlAttribute uploaded = Xml.CreateAttribute("DateUploaded");
            XmlAttribute downloaded = Xml.CreateAttribute("DateDownloaded");

            id.Value = this.ID.ToString();
            name.Value = this.Name;
            originalname.Value = this.OriginalName;
            descriptioncz.Value = this.DescriptionCZ;
            descriptionen.Value = this.DescriptionEN;
            // Nullable category IDs go through ConvertToString, and the constructor reads them
            // back with ConvertToInt32.
            categoryid.Value = CategoryID.ConvertToString(true);
            parentid.Value = ParentID.ConvertToString(true);
            groupid.Value = GroupID.ConvertToString(true);
            basecatid.Value = BaseCategoryID.ConvertToString(true);
            definition.Value = DefinitionFile;
            thumbnail.Value = this.ThumbnailFile;
            is3d.Value = this.Is3D.ToString();
            isdynamic.Value = this.IsDynamic.ToString();
            attachment.Value = this.HasAttachment.ToString();
            manufacturer.Value = this.Manufacturer;
            formatversion.Value = this.FileFormatVersion;
            keywords.Value = this.Keywords;
            uploader.Value = this.Uploader;
            // The colon is escaped so it is written literally; a time of 14:05:30 is stored as
            // "14:05" and reads back as 14:05:00.
            uploaded.Value = this.DateUploaded.ToString("dd.MM.yyyy HH\\:mm");
            downloaded.Value = this.DateDownloaded.ToString("dd.MM.yyyy HH\\:mm");

            result.Attributes.Append(id);
            result.Attributes.Append(name);
            result.Attributes.Append(originalname);
            result.Attributes.Append(descriptioncz);
            result.Attributes.Append(descriptionen);
            result.Attributes.Append(categoryid);
            result.Attributes.Append(basecatid);
            result.Attributes.Append(parentid);
            result.Attributes.Append(groupid);
            result.Attributes.Append(definition);
            result.Attributes.Append(thumbnail);
            result.Attributes.Append(is3d);
            result.Attributes.Append(isdynamic);
            result.Attributes.Append(attachment);
            result.Attributes.Append(manufacturer);
            result.Attributes.Append(formatversion);
            result.Attributes.Append(keywords);
            result.Attributes.Append(uploader);
            result.Attributes.Append(uploaded);
            result.Attributes.Append(downloaded);

            return result;
        }

        /// <summary>
        /// Vytvoří strukturu složek dle struktury Webu. Patří sem rodina a náhled.
        /// </summary>
        public bool CreateFolders(bool exists)
        {
            // Status is shown only for a new family; for cached ones this runs silently unless a
            // download is needed.
            if(!exists)
                this.manager.ManagerForm.SetStatus(true, "Vytvářím", true, 0, 5, 1);
            // Falls back to the operating folder itself when GroupID is null; each level below
            // overwrites it with a deeper path.
            string outputfolder = manager.OperatingFolder;

            bool result = false;
            try
            {
                if (GroupID != null)
                {
                    DirectoryInfo di = new DirectoryInfo(manager.OperatingFolder + "\\" + GroupID.Value.ToString());
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                    outputfolder = di.FullName;
                }

                // ParentID.ToString() on a nullable with a value gives the same digits as
                // .Value.ToString() used in the next block.
                if (GroupID != null && ParentID != null)
                {
                    DirectoryInfo di = new DirectoryInfo(manager.OperatingFolder + "\\" + GroupID.Value.ToString() + "\\" + ParentID.ToString());
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                    outputfolder = di.FullName;
                }

                if (GroupID != null && ParentID != null && CategoryID != null)
                {
                    DirectoryInfo di = new DirectoryInfo(manager.OperatingFolder + "\\" + GroupID.Value.ToString() + "\\" + ParentID.Value.ToString() + "\\" + CategoryID.Value.ToString());
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                    outputfolder = di.FullName;
                }

                // A new family's record file A{ID}.XML is expected in OperatingFolder and is moved
                // into the family folder, replacing any older copy there. If it is missing, MoveTo
                // throws, the catch below reports it and false is returned.
                if (!exists)
                {
                    FileInfo fi = new FileInfo(manager.OperatingFolder + "\\A" + ID.ToString() + ".XML");
                    if (System.IO.File.Exists(outputfolder + "\\A" + ID.ToString() + ".xml"))
                        System.IO.File.Delete(outputfolder + "\\A" + ID.ToString() + ".xml");
                    fi.MoveTo(outputfolder + "\\A" + ID.ToString() + ".xml");
                }

                // The three download branches are checked in order; only a cached family that is
                // current and has both its RFA file and its thumbnail skips the download and
                // returns true.
                if (DateUploaded > DateDownloaded) //Pokud existuje, ale bylo nahráno novější, stáhne se to nově
                {
                    result = false;
                    if (this.DownloadFiles(outputfolder))
                    {
                        result = true;
                    }
                }
                else if (!exists) //Pokud neexistuje, stáhne se to nově
                {
                    result = false;
                    if (this.DownloadFiles(outputfolder))
                    {
                        result = true;
                    }
                }
                else if (!File.Exists(Location + "\\A" + ID.ToString() + ".RFA") || !File.Exists(Location + "\\" + Path.GetFileName(ThumbnailFile))) //Pokud chybí rfa nebo thumbnail, stáhne se to nově
                {
                    result = false;
                    if (this.DownloadFiles(outputfolder))
                    {
                        result = true;
                    }
                }
                else //Pokud existuje a je aktuální, vypusté se to
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any folder, move or download failure ends here; the message is shown and result
                // stays false, which makes both callers throw.
                RevitApplication.ShowMessage("ErrorDownloadingFamily", true, new string[] { ex.Message });
            }

            return result;
        }

        /// <summary>
        /// Stáhne soubory rodiny z webu.
        /// </summary>
        public bool DownloadFiles(string outputfolder, ToolStripProgressBar bar = null)
        {
            // Releases the cached preview first, because the thumbnail is about to be replaced;
            // the next PreviewImage access reloads it from the new file.
            this.Dispose();
            this.manager.ManagerForm.SetStatus(true, ApplicationFamilyDownloaderPlugin.GetResourceString("StatusTextDownloadingLibrary", new string[0]), true, 0, 5, 2);
            using (WebClient client = new WebClient())
            try
            {
                // Uses the system proxy with the current user's credentials so downloads work
                // behind a proxy that requires authentication.
                client.Headers.Add("user-agent", "Only a test!");
                client.Proxy = WebRequest.GetSystemWebProxy();
                client.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                // The progress bar is optional; when given it is reset to 0 and its tool strip
                // repainted before the first download.
                if (bar.NotNull())
                {
                    bar.Value = 0;
                    bar.GetCurrentParent().Update();
                }
                // Files are written under Location, not the outputfolder argument, so the folders
                // for that path must already exist, as CreateFolders ensures.
                client.DownloadFile(new Uri(string.Format("http://www.catalog-host.example/catalog_en/file.asp?blk=A{0}", this.ID)), this.Location + "\\A" + this.ID.ToString() + ".RFA");

                this.manager.ManagerForm.SetStatus(true, ApplicationFamilyDownloaderPlugin.GetResourceString("StatusTextDownloadingPreview", new string[0]), true, 0, 5, 3);

                // The thumbnail URL combines BaseCategoryID with the URL-path-encoded thumbnail
                // name, and the local copy keeps only the file-name part.
                string uri = string.Format("http://www.catalog-host.example/catalog/upload/{0}/{1}", this.BaseCategoryID, HttpUtility.UrlPathEncode(this.ThumbnailFile));
                
                client.DownloadFile(uri, this.Location + "\\" + Path.GetFileName(this.ThumbnailFile));

                if (HasAttachment)
                {
                    // The attachment URL comes from the definition name, e.g. "door.rfa" becomes
                    // "door.TXT"; the Replace is case-sensitive, so a name ending in ".RFA" is
                    // left unchanged. The file is saved as A{ID}.txt.
                    uri = string.Format("http://www.catalog-host.example/catalog/upload/{0}/{1}", this.BaseCategoryID, HttpUtility.UrlPathEncode(this.DefinitionFile.Replace(".rfa", ".TXT")));

                    client.DownloadFile(uri, this.Location + "\\A" + this.ID.ToString() + ".txt");

                    this.manager.ManagerForm.SetStatus(true, ApplicationFamilyDownloaderPlugin.GetResourceString("StatusTextDownloadingAttachment", new string[0]), true, 0, 5, 4);
                }
                else
                {
                    this.manager.ManagerForm.SetStatus(true, ApplicationFamilyDownloaderPlugin.GetResourceString("StatusTextDownloadingAttachment", new string[0]), true, 0, 5, 4);
                }

                // Reached only after every download succeeds; the status is cleared before true is
                // returned.
                this.manager.ManagerForm.SetStatus(false, "", false, 0, 5, 2);
                return true;
            }
            catch (Exception ex)
            {
                // Any failed download shows the error and falls through to clear the status and
                // return false; files fetched before the failure stay on disk.
                RevitApplication.ShowMessage("ErrorDownloadingFamily", true, new string[] { ex.Message });
            }
            this.manager.ManagerForm.SetStatus(false, "", false, 0, 5, 2);
            return false;
        }

        /// <summary>
        /// Načte obrázek náhledu do instance.
        /// </summary>
        public void LoadPreviewImage()
        {
            // If the thumbnail file is absent nothing happens and previewImage keeps its current
            // value.
            if(File.Exists(Location + "\\" + Path.GetFileName(ThumbnailFile)))
            using (FileStream fs = new FileStream(Location + "\\" + Path.GetFileName(ThumbnailFile), System.IO.FileMode.Open, FileAccess.Read))
            {
                // Obrázek čte ze svého proudu po celou dobu života, proto dostane kopii v paměti.
                MemoryStream ms = new MemoryStream();
                // The memory stream is kept rather than disposed, since the image goes on reading
                // it; the file stream can close once the copy is done.
                fs.CopyTo(ms);
                previewImage = Image.FromStream(ms);
            }
        }

        /// <summary>
        /// Smaže stahované soubory rodiny.
        /// </summary>
        public void DeleteFiles()
        {
            // Each deletion has its own try, so a locked or missing file does not stop the others,
            // and all errors are ignored. The folders and the XML record file are left in place.
            try
            {
                if (System.IO.File.Exists(Location + "\\" + FamilyFile))
                    System.IO.File.Delete(Location + "\\" + FamilyFile);
            }
            catch { }
            try
            {
                if (System.IO.File.Exists(Location + "\\" + Path.GetFileName(ThumbnailFile)))
                    System.IO.File.Delete(Location + "\\" + Path.GetFileName(ThumbnailFile));
            }
            catch { }
            // The .txt attachment is only removed when HasAttachment is set, matching the case
            // where DownloadFiles fetched it.
            if (HasAttachment)
            {
                try
                {
                    if (System.IO.File.Exists(Location + "\\" + "A" + ID.ToString() + ".txt"))
                        System.IO.File.Delete(Location + "\\" + "A" + ID.ToString() + ".txt");
                }
                catch { }
            }
        }

        /// <summary>
        /// Vyčistí instanci rodiny z paměti.
        /// </summary>
        public void Dispose()
        {
            // Safe to call repeatedly: after the first call the field is null and the check skips
            // the release.
            if (this.previewImage.NotNull())
            {
                this.previewImage.Dispose();
                this.previewImage = null;
            }
        }
    }
}
