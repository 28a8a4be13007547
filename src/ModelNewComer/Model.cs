/*
 * Stores new-comer records as items of the NewComerList list on the current SharePoint site, and
 * their photos as files in its PictureNewComer list. It copies values between those items and
 * NewComer objects. Lists are resolved through GetList, and lookups run CAML text through
 * QueryOnList. A photo file is named from first name, last name and item ID plus the uploaded
 * name's extension, and GetPictureByName finds it again from that stem. This lets deletes and
 * replacements remove the old file first. Update and delete methods return the item ID, or -1 when
 * no item has that ID; insert returns the new ID.
 */
using Microsoft.SharePoint;
using System.Collections.Generic;
using System.IO;

namespace DORDATIA.Galdefen.NewComers.ModelNewComer
{
    public class Model : IModel
    {
        #region Common
        public List<NewComer> SelectAllNewComer()
        {
            SPList list = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/NewComerList");
            // Has no Where clause, so every item comes back, ordered by StartDate descending so
            // the latest start date is first.
            string qry = "<Query></Query><OrderBy><FieldRef Name='StartDate' Ascending='False' /></OrderBy>";
            SPListItemCollection SpListItemCollection = QueryOnList(list, qry);
            if (SpListItemCollection.Count != 0)
            {
                List<NewComer> NewComerList = new List<NewComer>();
                foreach (SPListItem item in SpListItemCollection)
                {
                    NewComer NewComer = CopyFromItem(item);
                    NewComerList.Add(NewComer);
                }
                return NewComerList;
            }
            // An empty list yields null, not an empty collection.
            return null;
        }
        public NewComer SelectNewComerByID(int empID)
        {
            SPListItem item = GetItemInListByID(empID);
            if (item != null)
            {
                return CopyFromItem(item);
            }
            return null;
        }
        public int InsertNewComer(NewComer emp)
        {
            if (emp == null)
                throw new System.ArgumentNullException("argument must not be null");
            SPList list = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/NewComerList");

            SPListItem item = list.AddItem();
            item[ComonFile.Title] = emp.FirstName;
            item[ComonFile.LastName] = emp.LastName;
            item[ComonFile.JobTitle] = emp.JobTitle;
            item[ComonFile.Project] = emp.Project;

            item[ComonFile.ReportTo] = emp.ReportTo;
            item[ComonFile.Skill] = emp.Skill;
            item[ComonFile.Source] = emp.Source;

            // DateTime.MinValue stands for no date, so the field is left unset.
            if (emp.StartDate != System.DateTime.MinValue)
                item[ComonFile.StartDate] = emp.StartDate;

            // This first Update saves the new item and gives it the ID that the photo file name
            // below needs.
            item.Update();

            SPList listPicture = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
            string extension = Path.GetExtension(emp.PictureUrl);
            // For example, FirstName "Anna", LastName "Smith", new ID 12 and PictureUrl
            // "photo.png" give "AnnaSmith12.png".
            string fileName = emp.FirstName + emp.LastName + item.ID.ToString() + extension;
            listPicture.RootFolder.Files.Add(fileName, emp.PictureContent);
            string pictureUrl = SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer/" + fileName;

            SPFieldUrlValue value = new SPFieldUrlValue();
            value.Url = pictureUrl;

            item[ComonFile.Picture] = value;
            // A second Update stores the photo URL on the already saved item.
            item.Update();

            return item.ID;
        }
        public int DeleteNewComer(int empID)
        {
            SPListItem item = GetItemInListByID(empID);
            if (item != null)
            {
                // Rebuilds the photo stem from the stored Title, LastName and ID, the same parts
                // the insert used.
                int IdPicture = GetPictureByName(item[ComonFile.Title].ToString() + item[ComonFile.LastName].ToString() + item.ID.ToString());
                if (IdPicture != -1)
                {
                    SPList listPicture = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
                    if (listPicture != null)
                    {
                        listPicture.Items.DeleteItemById(IdPicture);
                    }
                }
                // The photo is removed before the record, while the names needed to find it can
                // still be read.
                SPList list = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/NewComerList");
                list.Items.DeleteItemById(item.ID);
                return item.ID;
            }
            return -1;
        }
        private SPListItem GetItemInListByID(int empID)
        {
            SPList list = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/NewComerList");
            // Matches the item's ID column as a Counter value; at most one item can match.
            string qry = "<Where><Eq><FieldRef Name='ID' /><Value Type='Counter'>" + empID.ToString() + "</Value></Eq></Where>";
            SPListItemCollection SpListItemCollection = QueryOnList(list, qry);
            if (SpListItemCollection.Count != 0)
                return SpListItemCollection[0];
            else
                return null;
        }
        private SPList GetList(string url)
        {
            // Every list is looked up from the root web of the current site.
            return SPContext.Current.Site.RootWeb.GetList(url);
        }
        private SPListItemCollection QueryOnList(SPList list, string query)
        {
            if (list == null)
                throw new System.ArgumentNullException("argument must not be null");
            // Not built on the default view, whose row limit would return only its first page of
            // items.
            SPQuery SpQuery = new SPQuery();
            SpQuery.Query = query;

            return list.GetItems(SpQuery);
        }
        private string CheckNullValue(object item)
        {
            // Turns a missing field into an empty string, so optional text fields never come back
            // null.
            if (item == null)
                return "";
            return item.ToString();
        }
        private NewComer CopyFromItem(SPListItem item)
        {
            if (item == null)
                throw new System.ArgumentNullException("argument must not be null");

            NewComer newcomer = new NewComer();
            newcomer.ID = item.ID;
            // Title and LastName are read without CheckNullValue, so both must be present on the
            // item.
            newcomer.FirstName = item[ComonFile.Title].ToString();
            newcomer.LastName = item[ComonFile.LastName].ToString();
            newcomer.JobTitle = CheckNullValue(item[ComonFile.JobTitle]);
            if (item[ComonFile.Picture] == null)
                newcomer.PictureUrl = "";
            else
            {
                // SPFieldUrlValue parses the stored URL field text, and only its Url part is kept.
                SPFieldUrlValue url = new SPFieldUrlValue(item[ComonFile.Picture].ToString());
                newcomer.PictureUrl = url.Url;
            }

            newcomer.Project = CheckNullValue(item[ComonFile.Project]);
            newcomer.ReportTo = CheckNullValue(item[ComonFile.ReportTo]);
            newcomer.Skill = CheckNullValue(item[ComonFile.Skill]);
            newcomer.Source = CheckNullValue(item[ComonFile.Source]);
            // Convert.ToDateTime(null) gives DateTime.MinValue, the same value insert and update
            // treat as no date.
            newcomer.StartDate = System.Convert.ToDateTime(item[ComonFile.StartDate]);

            return newcomer;
        }
        /// <summary>
        /// Returns the ID of the file named with the text and any extension, or -1 when none is.
        /// </summary>
        private int GetPictureByName(string pictureName)
        {
            SPList list = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
            // The name is XML-escaped because it is placed inside the CAML text.
            string qry = "<Where><Contains><FieldRef Name='FileLeafRef' /><Value Type='File'>" + System.Security.SecurityElement.Escape(pictureName) + "</Value></Contains></Where>";
            SPListItemCollection SpListItemCollection = QueryOnList(list, qry);
            // Contains also finds longer names, such as "AnnaSmith12.jpg" for "AnnaSmith1".
            foreach (SPListItem file in SpListItemCollection)
            {
                string name = file["FileLeafRef"].ToString();
                // Accepts an exact name or a name whose part before the extension matches. The
                // first such file wins.
                if (name == pictureName || Path.GetFileNameWithoutExtension(name) == pictureName)
                    return file.ID;
            }
            return -1;
        }
        public int DeletePictureNewComer(int empID)
        {
            SPListItem item = GetItemInListByID(empID);
            if (item != null)
            {
                int IdPicture = GetPictureByName(item[ComonFile.Title].ToString() + item[ComonFile.LastName].ToString() + item.ID.ToString());
                if (IdPicture != -1)
                {
                    SPList listPicture = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
                    listPicture.Items.DeleteItemById(IdPicture);
                }

                // The record stays; only its Picture field is emptied by storing a URL value with
                // an empty Url.
                SPFieldUrlValue value = new SPFieldUrlValue();
                value.Url = "";
                item[ComonFile.Picture] = value;
                item.Update();

                return item.ID;
            }
            return -1;
        }
        #endregion
        #region Update
        public int UpdateNewComer(NewComer emp)
        {
            if (emp == null)
                throw new System.ArgumentNullException("argument must not be null");

            SPListItem item = GetItemInListByID(emp.ID);
            if (item != null)
            {
                // The stem is captured before the name fields are overwritten.
                string oldPicture = item["Title"].ToString() + item[ComonFile.LastName].ToString() + item.ID.ToString();
                item[ComonFile.Title] = emp.FirstName;
                item[ComonFile.LastName] = emp.LastName;
                item[ComonFile.JobTitle] = emp.JobTitle;
                item[ComonFile.Project] = emp.Project;
                item[ComonFile.ReportTo] = emp.ReportTo;
                item[ComonFile.Skill] = emp.Skill;
                item[ComonFile.Source] = emp.Source;
                // Unlike insert, MinValue here clears any stored start date.
                if (emp.StartDate != System.DateTime.MinValue)
                    item[ComonFile.StartDate] = emp.StartDate;
                else
                    item[ComonFile.StartDate] = null;

                // Fields are saved first; the photo is replaced only when the block below runs.
                item.Update();

                // The stored photo is kept unless both new content and a non-empty picture name
                // are supplied.
                if (emp.PictureContent != null && emp.PictureUrl != "")
                {
                    SPList listPicture = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
                    // The old photo is found by the names stored before this update; the fields
                    // above already hold the new ones.
                    int idPicture = GetPictureByName(oldPicture);
                    if (idPicture != -1)
                    {
                        listPicture.Items.DeleteItemById(idPicture);
                    }
                    string extension = Path.GetExtension(emp.PictureUrl);
                    // The new file is named from the new names, so the photo stem follows a
                    // renamed record.
                    string fileName = emp.FirstName + emp.LastName + item.ID.ToString() + extension;
                    listPicture.RootFolder.Files.Add(fileName, emp.PictureContent);
                    string pictureUrl = SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer/" + fileName;
                    // Assigns the URL as plain text rather than an SPFieldUrlValue.
                    item[ComonFile.Picture] = pictureUrl;
                    item.Update();
                }
                return item.ID;
            }
            return -1;
        }
        public int UpdatePictureNewComer(int empID, string fName, byte[] pictureContent)
        {
            // Both an empty file name and missing content are rejected before any item is read.
            if (fName == "" || pictureContent == null)
                throw new System.ArgumentNullException("argument must not be null");

            SPListItem item = GetItemInListByID(empID);
            if (item != null)
            {
                // The stem comes from the stored names; only the extension of fName is used.
                string stringPicture = item["Title"].ToString() + item[ComonFile.LastName].ToString() + item.ID.ToString();
                int IdPicture = GetPictureByName(stringPicture);
                SPList listPicture = GetList(SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer");
                if (IdPicture != -1)
                {
                    listPicture.Items.DeleteItemById(IdPicture);
                }
                string extension = Path.GetExtension(fName);

                // For example, stem "AnnaSmith12" with fName "new.jpg" gives "AnnaSmith12.jpg".
                string fileName = stringPicture + extension;
                listPicture.RootFolder.Files.Add(fileName, pictureContent);
                string pictureUrl = SPContext.Current.Site.Url.ToString() + "/Lists/PictureNewComer/" + fileName;

                SPFieldUrlValue value = new SPFieldUrlValue();
                value.Url = pictureUrl;

                item[ComonFile.Picture] = value;
                item.Update();
                return item.ID;
            }
            return -1;
        }
        #endregion
    }
}
