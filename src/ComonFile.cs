/*
 * Shared helpers for the new comer views: a URL trimmer used to build links back to the hosting
 * page, and string constants named after the new comer record fields.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace DORDATIA.Galdefen.NewComers
{
    public static class ComonFile
    {
        /// <summary>
        /// get root page of the url
        /// root page is like this : "url?attribute=..."
        /// </summary>
        /// <param name="directionUrl">direction Url</param>
        /// <returns>the page doesn't have attribute</returns>
        public static string getRootPage(string directionUrl)
        {
            // Only the first '?' counts. For "page.aspx?page=allnewcomer&value=3" the index is 9
            // and the result is "page.aspx". A URL with no '?' comes back unchanged.
            int index = directionUrl.IndexOf("?");
            if (index != -1)
            {
                return directionUrl.Substring(0, index);
            }
            return directionUrl;
        }

        #region XmlFileField
        /// <summary>
        /// Each constant's value is its own name, used as a field key.
        /// </summary>
        public static string Title = "Title";
        public static string FirstName = "FirstName";
        public static string LastName = "LastName";
        public static string JobTitle = "JobTitle";
        public static string Project = "Project";
        public static string ReportTo = "ReportTo";
        public static string Skill = "Skill";
        public static string Source = "Source";
        public static string StartDate = "StartDate";
        public static string Picture = "Picture";
        #endregion
 
    }
}
