using Xunit;

namespace DORDATIA.Galdefen.NewComers.Tests
{
    /// <summary>
    /// Cases that need a site of their own, whose newcomers' IDs start at 1; the "Site" collection
    /// keeps them from running beside JobTests on the same port.
    /// </summary>
    [Collection("Site")]
    public class NewSiteTests : IClassFixture<Site>
    {
        private readonly Site site;
        private readonly JobTests jobs;

        public NewSiteTests(Site site)
        {
            this.site = site;
            jobs = new JobTests(site);
        }

        [Fact]
        public void HRDeletingANewcomerKeepsThePhotoOfAnotherWithTheSameNames()
        {
            Assert.Equal(1, jobs.Add("Anna", "Smith", "anna.png", JobTests.PhotoA));
            string query = "?page=newcomerinfomation&value=1";
            site.PostBack("hr", query, site.Get("hr", query), "_btDeletePicture");
            // "AnnaSmith1", the first one's photo name without extension, is part of "AnnaSmith10.png".
            for (int id = 2; id <= 10; id++)
                Assert.Equal(id, jobs.Add("Anna", "Smith", "anna.png", JobTests.PhotoB));
            JobTests.AssertBackOnList(site.PostBack("hr", query, site.Get("hr", query), "_btDelete"));
            Assert.Equal(JobTests.PhotoB, jobs.Photo("AnnaSmith10.png"));
        }
    }
}
