// Stand-in for SharePoint: lists and picture libraries kept in memory, with the CAML queries the
// web part writes, and library files written under the web application's folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPList
    {
        internal static readonly Dictionary<string, SPList> All = new Dictionary<string, SPList>();
        private readonly List<SPListItem> items = new List<SPListItem>();
        private readonly string url;
        private readonly SPFolder rootFolder;
        private int lastId;

        internal SPList(string url)
        {
            this.url = url;
            rootFolder = new SPFolder(this);
        }

        internal string Url
        {
            get { return url; }
        }

        public SPView DefaultView
        {
            get { return new SPView(); }
        }

        public SPFolder RootFolder
        {
            get { return rootFolder; }
        }

        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(this, Snapshot()); }
        }

        public SPListItem AddItem()
        {
            return new SPListItem(this);
        }

        /// <summary>
        /// Evaluates the Where (Eq or Contains on one field) and OrderBy (one field) of the query,
        /// then its row limit; an item without the ordering field sorts lowest.
        /// </summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            List<SPListItem> found = Snapshot();
            XElement caml = XElement.Parse("<Caml>" + query.Query + "</Caml>");
            XElement where = caml.Element("Where");
            if (where != null)
            {
                XElement condition = where.Elements().Single();
                string field = (string)condition.Element("FieldRef").Attribute("Name");
                string value = condition.Element("Value").Value;
                if (condition.Name == "Eq")
                    found = found.FindAll(item => Convert.ToString(item[field]) == value);
                else if (condition.Name == "Contains")
                    found = found.FindAll(item => Convert.ToString(item[field]).IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                else
                    throw new NotSupportedException(condition.Name.LocalName);
            }
            XElement orderBy = caml.Element("OrderBy");
            if (orderBy != null)
            {
                XElement fieldRef = orderBy.Element("FieldRef");
                string field = (string)fieldRef.Attribute("Name");
                if ((string)fieldRef.Attribute("Ascending") == "False")
                    found = found.OrderByDescending(item => item[field], Comparer<object>.Default).ToList();
                else
                    found = found.OrderBy(item => item[field], Comparer<object>.Default).ToList();
            }
            if (query.RowLimit != 0)
                found = found.Take((int)query.RowLimit).ToList();
            return new SPListItemCollection(this, found);
        }

        /// <summary>
        /// Gives a new item the list's next ID (1, 2, 3, ...).
        /// </summary>
        internal void Save(SPListItem item)
        {
            lock (items)
            {
                if (item.ID == 0)
                {
                    item.ID = ++lastId;
                    items.Add(item);
                }
            }
        }

        internal void Delete(int id)
        {
            lock (items)
            {
                SPListItem item = items.Find(i => i.ID == id);
                if (item == null)
                    throw new ArgumentException("Item does not exist: " + id);
                items.Remove(item);
                if (item.FilePath != null)
                    File.Delete(item.FilePath);
            }
        }

        private List<SPListItem> Snapshot()
        {
            lock (items)
            {
                return new List<SPListItem>(items);
            }
        }
    }

    /// <summary>
    /// A list's default view, which shows 30 items a page.
    /// </summary>
    public class SPView
    {
        internal uint RowLimit
        {
            get { return 30; }
        }
    }

    public class SPQuery
    {
        public SPQuery()
        {
        }

        /// <summary>
        /// Takes the view's row limit, as SharePoint does.
        /// </summary>
        public SPQuery(SPView view)
        {
            RowLimit = view.RowLimit;
        }

        public string Query { get; set; }

        /// <summary>
        /// The most items a query returns; 0 means no limit.
        /// </summary>
        internal uint RowLimit { get; set; }
    }

    public class SPListItem
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly SPList list;

        internal SPListItem(SPList list)
        {
            this.list = list;
        }

        public int ID { get; internal set; }

        /// <summary>
        /// The file behind a library item, deleted with it.
        /// </summary>
        internal string FilePath { get; set; }

        /// <summary>
        /// A field never set reads as null.
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                object value;
                if (fieldName == "ID")
                    return ID;
                values.TryGetValue(fieldName, out value);
                return value;
            }
            set { values[fieldName] = value; }
        }

        public void Update()
        {
            list.Save(this);
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly SPList list;
        private readonly List<SPListItem> items;

        internal SPListItemCollection(SPList list, List<SPListItem> items)
        {
            this.list = list;
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public SPListItem this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void DeleteItemById(int id)
        {
            list.Delete(id);
            items.RemoveAll(item => item.ID == id);
        }
    }

    public class SPFolder
    {
        private readonly SPFileCollection files;

        internal SPFolder(SPList list)
        {
            files = new SPFileCollection(list);
        }

        public SPFileCollection Files
        {
            get { return files; }
        }
    }

    public class SPFileCollection
    {
        private readonly SPList list;

        internal SPFileCollection(SPList list)
        {
            this.list = list;
        }

        /// <summary>
        /// Writes the file under the web application's folder at the library's URL path, so the
        /// site serves it there, and adds an item whose FileLeafRef is its name.
        /// </summary>
        public void Add(string urlOfFile, byte[] file)
        {
            string path = HttpContext.Current.Server.MapPath(new Uri(list.Url).AbsolutePath + "/" + urlOfFile);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, file);
            SPListItem item = list.AddItem();
            item["FileLeafRef"] = urlOfFile;
            item.FilePath = path;
            item.Update();
        }
    }

    /// <summary>
    /// A hyperlink field's value; ToString gives what the one-string constructor reads back.
    /// </summary>
    public class SPFieldUrlValue
    {
        public SPFieldUrlValue()
        {
        }

        public SPFieldUrlValue(string fieldValue)
        {
            Url = fieldValue;
        }

        public string Url { get; set; }

        public override string ToString()
        {
            return Url;
        }
    }
}
