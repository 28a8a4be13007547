/*
 * Tests drive the running example site over HTTP through the shared Site fixture. Add creates each
 * newcomer by posting the insert form as hr, then reads the new ID back from the list page. The
 * tests then fetch pages with Get or post their forms with PostBack, read values with Field and
 * Image, and check photo files with Photo. Data and the static nextStart persist across tests, so
 * each test uses its own names and relies on Add making its newcomer the newest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace DORDATIA.Galdefen.NewComers.Tests
{
    /// <summary>
    /// One test a job, over HTTP against the started example site; "hr" is in the HR group,
    /// "staff" is not.
    /// </summary>
    [Collection("Site")]
    public class JobTests : IClassFixture<Site>
    {
        /// <summary>
        /// Two distinct contents let a test tell which upload the site serves after a replacement;
        /// NewSiteTests uses them as well.
        /// </summary>
        internal static readonly byte[] PhotoA = Encoding.ASCII.GetBytes("photo A");
        internal static readonly byte[] PhotoB = Encoding.ASCII.GetBytes("photo B");
        // Each newcomer added without a given date starts a day after the one before, so it is
        // the newest and shows on the first page.
        private static DateTime nextStart = new DateTime(2100, 1, 1);
        /// <summary>
        /// The class fixture hands every test the same running site, so items from earlier tests
        /// are still in its lists.
        /// </summary>
        private readonly Site site;

        public JobTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void OverviewShowsTheNewestWithPhotoAndLinks()
        {
            int id = Add("Olivia", "Overview", "olivia.png", PhotoA);
            string html = site.Get("staff", "");
            Assert.Contains("Olivia Overview, Developer", html);
            // The stored photo is named first name, last name, ID and the uploaded file's
            // extension, e.g. "olivia.png" with ID 7 gives "OliviaOverview7.png".
            Assert.Contains("src=\"" + PhotoUrl("OliviaOverview" + id + ".png") + "\"", html);
            // The expected href has &amp; because the page HTML-encodes the ampersand.
            Assert.Contains("href=\"" + Site.Page + "?page=newcomerinfomation&amp;value=" + id + "\"", html);
            Assert.Contains("href=\"" + Site.Page + "?page=allnewcomer\"", html);
            Assert.Equal(PhotoA, Photo("OliviaOverview" + id + ".png"));
        }

        [Fact]
        public void AllNewcomersNewestFirstPagedWithEditLinksForHROnly()
        {
            // More than the 30 items a page of the list's default view shows.
            for (int i = 0; i < 31; i++)
                Add("Paging" + i, "Row", startDate: new DateTime(2001, 1, 1).AddDays(i).ToString("yyyy-MM-dd"));
            // An empty date, unlike null, skips nextStart and stores the newcomer with no start
            // date.
            Add("NoDate", "Row", startDate: "");
            string query = "?page=allnewcomer";
            string html = site.Get("staff", query);
            string pages = html;
            int page = 2;
            // Each postback of "Page$n" to the grid returns page n, which carries the link to page
            // n+1 while more pages remain; the pages' HTML is joined in order.
            for (; html.Contains("Page$" + page); page++)
            {
                HttpResponseMessage response = site.PostBack("staff", query, html, "GridViewNewComer", "Page$" + page);
                html = response.Content.ReadAsStringAsync().Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                pages += html;
            }
            // At least one postback ran, so the rows did not fit on one page.
            Assert.True(page > 2);
            // Staff get no links to a newcomer's details.
            Assert.DoesNotContain("page=newcomerinfomation", pages);
            // Newest first: Paging30 (2001-01-31) must come before Paging29, and so on down to
            // Paging0 (2001-01-01).
            for (int i = 30; i > 0; i--)
                Assert.True(pages.IndexOf("<td>Paging" + i + "</td>") < pages.IndexOf("<td>Paging" + (i - 1) + "</td>"));
            // The undated row follows even the oldest dated one.
            Assert.True(pages.IndexOf("<td>Paging0</td>") < pages.IndexOf("<td>NoDate</td>"));
            // The pattern stays within one table row, since it may not cross "</tr>"; there the
            // start date label is empty for the undated row and holds text for a dated one.
            Assert.Matches("(?s)<td>NoDate</td>(?:(?!</tr>).)*_lbStartDate[^\"]*\"></span>", pages);
            Assert.Matches("(?s)<td>Paging0</td>(?:(?!</tr>).)*_lbStartDate[^\"]*\">[^<]+</span>", pages);

            html = site.Get("hr", query);
            // Value -1 is the link that opens the insert form.
            Assert.Contains("href=\"" + Site.Page + "?page=newcomerinfomation&amp;value=-1\"", html);
            // Edit links carry IDs starting with a nonzero digit, so real items count from 1.
            Assert.Matches("<a [^>]*_linkEdit[^\"]*\" href=\"[^\"]*page=newcomerinfomation&amp;value=[1-9]", html);
        }

        [Fact]
        public void DetailsAreReadOnlyForStaff()
        {
            int id = Add("Dora", "Details", "dora.png", PhotoA);
            string html = site.Get("staff", "?page=newcomerinfomation&value=" + id);
            Assert.Equal("Dora", Field(html, "_txtFirstName"));
            // The name field is still shown to staff, but as a read-only input.
            Assert.Contains("readonly", Regex.Match(html, "<input [^>]*_txtFirstName[^>]*>").Value);
            Assert.Equal(PhotoUrl("DoraDetails" + id + ".png"), Image(html));
            // None of the editing controls is rendered for staff, not just disabled.
            foreach (string control in new[] { "_btUpdate", "_btDelete", "_btUploadPicture", "_btDeletePicture", "_imageUpload" })
                Assert.DoesNotContain(control, html);
        }

        [Fact]
        public void HRAddsNewcomersWithAndWithoutPhoto()
        {
            int withPhoto = Add("Ada", "Addition", "ada.JPG", PhotoA);
            int without = Add("Noah", "Nophoto");
            string html = site.Get("staff", "?page=newcomerinfomation&value=" + withPhoto);
            Assert.Equal("Addition", Field(html, "_txtLastName"));
            Assert.Equal("Developer", Field(html, "_txtJobTitle"));
            Assert.Equal("Galdefen", Field(html, "_txtProject"));
            Assert.Equal("Boss", Field(html, "_txtReportTo"));
            Assert.Equal("C#", Field(html, "_txtSkill"));
            Assert.Equal("Referral", Field(html, "_txtSource"));
            Assert.NotEqual("", Field(html, "_txtStartDate"));
            // The uploaded extension keeps its case, so ".JPG" stays upper case in the stored
            // name.
            Assert.Equal(PhotoA, Photo("AdaAddition" + withPhoto + ".JPG"));
            Assert.Equal("Nophoto", Field(site.Get("staff", "?page=newcomerinfomation&value=" + without), "_txtLastName"));
        }

        [Fact]
        public void HREditsFieldsAndReplacesThePhoto()
        {
            int id = Add("Eve", "Editor", "eve.png", PhotoA);
            string query = "?page=newcomerinfomation&value=" + id;
            Dictionary<string, string> changes = new Dictionary<string, string> { { "_txtLastName", "Edited" }, { "_txtJobTitle", "Lead" } };
            // The update posts new field values and a new photo, and must redirect back to the
            // list.
            AssertBackOnList(site.PostBack("hr", query, site.Get("hr", query), "_btUpdate", "", changes, "eve.jpg", PhotoB));
            string html = site.Get("hr", query);
            Assert.Equal("Edited", Field(html, "_txtLastName"));
            Assert.Equal("Lead", Field(html, "_txtJobTitle"));
            // The photo is renamed after the new last name and takes the new file's extension.
            Assert.Equal(PhotoUrl("EveEdited" + id + ".jpg"), Image(html));
            Assert.Equal(PhotoB, Photo("EveEdited" + id + ".jpg"));
            // The old file no longer exists on the site, so the request answers 404.
            Assert.Null(Photo("EveEditor" + id + ".png"));
        }

        [Fact]
        public void HRUploadsAPictureShownAtOnce()
        {
            int id = Add("Uma", "Upload");
            string query = "?page=newcomerinfomation&value=" + id;
            // Uploading answers 200 with the same page instead of redirecting, so the new image
            // shows at once.
            HttpResponseMessage response = site.PostBack("hr", query, site.Get("hr", query), "_btUploadPicture", "", null, "uma.png", PhotoB);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(PhotoUrl("UmaUpload" + id + ".png"), Image(response.Content.ReadAsStringAsync().Result));
            Assert.Equal(PhotoB, Photo("UmaUpload" + id + ".png"));
        }

        [Fact]
        public void HRDeletesThePicture()
        {
            int id = Add("Pia", "Picture", "pia.png", PhotoA);
            string query = "?page=newcomerinfomation&value=" + id;
            Assert.Equal(HttpStatusCode.OK, site.PostBack("hr", query, site.Get("hr", query), "_btDeletePicture").StatusCode);
            // With no image, Image finds no src and gives "".
            Assert.Equal("", Image(site.Get("hr", query)));
            Assert.Null(Photo("PiaPicture" + id + ".png"));
        }

        [Fact]
        public void HRDeletesANewcomer()
        {
            int id = Add("Dan", "Deletion", "dan.png", PhotoA);
            string query = "?page=newcomerinfomation&value=" + id;
            AssertBackOnList(site.PostBack("hr", query, site.Get("hr", query), "_btDelete"));
            Assert.DoesNotContain("<td>Dan</td>", site.Get("hr", "?page=allnewcomer"));
            // A deleted ID still opens the details page, but with empty fields.
            Assert.Equal("", Field(site.Get("hr", query), "_txtFirstName"));
            Assert.Null(Photo("DanDeletion" + id + ".png"));
        }

        [Fact]
        public void CancelReturnsToTheListChangingNothing()
        {
            int id = Add("Carl", "Cancel");
            string query = "?page=newcomerinfomation&value=" + id;
            Dictionary<string, string> changes = new Dictionary<string, string> { { "_txtFirstName", "Changed" } };
            // Cancel redirects back to the list even with changed fields posted.
            AssertBackOnList(site.PostBack("hr", query, site.Get("hr", query), "_btCancel", "", changes));
            Assert.Equal("Carl", Field(site.Get("hr", query), "_txtFirstName"));
        }

        [Fact]
        public void StaffPostingUpdateOrDeleteChangesNothing()
        {
            int id = Add("Sam", "Staffcheck", "sam.png", PhotoA);
            string query = "?page=newcomerinfomation&value=" + id;
            // The hr page holds the Update and Delete buttons; staff's page does not, so PostBack
            // could not name them as the event target from it.
            string hrPage = site.Get("hr", query);
            Dictionary<string, string> changes = new Dictionary<string, string> { { "_txtFirstName", "Changed" } };
            // The server still answers 200 to staff, but neither change takes effect.
            Assert.Equal(HttpStatusCode.OK, site.PostBack("staff", query, hrPage, "_btUpdate", "", changes).StatusCode);
            Assert.Equal(HttpStatusCode.OK, site.PostBack("staff", query, hrPage, "_btDelete").StatusCode);
            Assert.Equal("Sam", Field(site.Get("hr", query), "_txtFirstName"));
            Assert.Equal(PhotoA, Photo("SamStaffcheck" + id + ".png"));
        }

        /// <summary>
        /// Adds a newcomer as hr through the insert form, and returns its ID from the edit links of
        /// the list's first page, or -1 when it isn't there.
        /// </summary>
        internal int Add(string first, string last, string photoName = "", byte[] photo = null, string startDate = null)
        {
            // Null means the next date after the last one handed out; an explicit date, even "",
            // is used as given.
            if (startDate == null)
            {
                startDate = nextStart.ToString("yyyy-MM-dd");
                nextStart = nextStart.AddDays(1);
            }
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                { "_txtFirstName", first }, { "_txtLastName", last }, { "_txtJobTitle", "Developer" }, { "_txtProject", "Galdefen" },
                { "_txtReportTo", "Boss" }, { "_txtSkill", "C#" }, { "_txtSource", "Referral" }, { "_txtStartDate", startDate }
            };
            // Value -1 opens an empty form, and Update on it inserts a new newcomer.
            string query = "?page=newcomerinfomation&value=-1";
            AssertBackOnList(site.PostBack("hr", query, site.Get("hr", query), "_btUpdate", "", fields, photoName, photo));
            // The list is newest first, so the first row with this first name is the one just
            // added; the first "value=" after it is that row's edit link, e.g. "value=12" gives
            // 12.
            Match row = Regex.Match(site.Get("hr", "?page=allnewcomer"), "<td>" + first + "</td>.*?value=(\\d+)", RegexOptions.Singleline);
            return row.Success ? int.Parse(row.Groups[1].Value) : -1;
        }

        internal static void AssertBackOnList(HttpResponseMessage response)
        {
            // Found is 302; the client does not follow redirects, so the response and its Location
            // are seen as sent.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal(Site.Page + "?page=allnewcomer", response.Headers.Location.ToString());
        }

        private static string Field(string html, string id)
        {
            // Control names carry their containers' prefixes, so a field is found by the "$" and
            // ID at the end; Single throws unless exactly one field matches.
            return Site.Fields(html).Single(field => field.Key.EndsWith("$" + id)).Value;
        }

        private static string Image(string html)
        {
            // A page with no such image gives "", since a failed match's group value is empty.
            return WebUtility.HtmlDecode(Regex.Match(html, "<img id=\"[^\"]*__image\" src=\"([^\"]*)\"").Groups[1].Value);
        }

        private static string PhotoUrl(string fileName)
        {
            return Site.Root + "Lists/PictureNewComer/" + fileName;
        }

        /// <summary>
        /// The photo's bytes as the site serves them, or null when it is not found.
        /// </summary>
        internal byte[] Photo(string fileName)
        {
            // Any user may fetch photos; only a 404 counts as absent, and any other status returns
            // its body.
            HttpResponseMessage response = site.Send("staff", HttpMethod.Get, PhotoUrl(fileName), null);
            return response.StatusCode == HttpStatusCode.NotFound ? null : response.Content.ReadAsByteArrayAsync().Result;
        }
    }
}
