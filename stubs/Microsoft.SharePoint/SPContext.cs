// Stand-in for SharePoint: the request's site and web, and the groups of web.config's appSettings.
using System;
using System.Web;
using System.Web.Configuration;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// The site of the current request.
    /// </summary>
    public class SPContext
    {
        private readonly SPSite site = new SPSite();

        public static SPContext Current
        {
            get { return HttpContext.Current == null ? null : new SPContext(); }
        }

        public SPSite Site
        {
            get { return site; }
        }

        public SPWeb Web
        {
            get { return site.RootWeb; }
        }
    }

    public class SPSite
    {
        private readonly SPWeb rootWeb = new SPWeb();

        /// <summary>
        /// The request's scheme, host, port and application path, with no trailing slash.
        /// </summary>
        public string Url
        {
            get
            {
                HttpRequest request = HttpContext.Current.Request;
                return request.Url.GetLeftPart(UriPartial.Authority) + request.ApplicationPath.TrimEnd('/');
            }
        }

        public SPWeb RootWeb
        {
            get { return rootWeb; }
        }
    }

    public class SPWeb
    {
        private readonly SPGroupCollection groups = new SPGroupCollection();

        public SPGroupCollection Groups
        {
            get { return groups; }
        }

        /// <summary>
        /// Lists live in memory for the life of the web application; one is created empty when it
        /// is first asked for.
        /// </summary>
        public SPList GetList(string url)
        {
            lock (SPList.All)
            {
                SPList list;
                if (!SPList.All.TryGetValue(url, out list))
                {
                    list = new SPList(url);
                    SPList.All.Add(url, list);
                }
                return list;
            }
        }

        /// <summary>
        /// The current user is the signed-in name that the web server passes as REMOTE_USER; a
        /// group's members are the comma-separated logins of its appSettings entry.
        /// </summary>
        public bool IsCurrentUserMemberOfGroup(int groupId)
        {
            string user = HttpContext.Current.Request.ServerVariables["REMOTE_USER"];
            foreach (string member in WebConfigurationManager.AppSettings[groupId].Split(','))
            {
                if (!string.IsNullOrEmpty(user) && string.Equals(member.Trim(), user, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The groups are the appSettings keys "Group:name"; a group's ID is its key's position there.
    /// </summary>
    public class SPGroupCollection
    {
        public SPGroup this[string name]
        {
            get
            {
                int id = Array.IndexOf(WebConfigurationManager.AppSettings.AllKeys, "Group:" + name);
                if (id == -1)
                    throw new InvalidOperationException("Group cannot be found: " + name);
                return new SPGroup(id);
            }
        }
    }

    public class SPGroup
    {
        private readonly int id;

        internal SPGroup(int id)
        {
            this.id = id;
        }

        public int ID
        {
            get { return id; }
        }
    }
}
