using System;

namespace DORDATIA.Galdefen.NewComers.ModelNewComer
{/// <summary>
    /// containe new comer information
    /// </summary>
    public class NewComer
    {
        private int id;
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        private string firstName;
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }
        private string lastName;
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }
        private string jobTitle;
        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>The job title.</value>
        public string JobTitle
        {
            get { return jobTitle; }
            set { jobTitle = value; }
        }
        private string project;
        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>The project.</value>
        public string Project
        {
            get { return project; }
            set { project = value; }
        }
        private string reportTo;
        /// <summary>
        /// Gets or sets the report to.
        /// </summary>
        /// <value>The report to.</value>
        public string ReportTo
        {
            get { return reportTo; }
            set { reportTo = value; }
        }
        private string skill;
        /// <summary>
        /// Gets or sets the skill.
        /// </summary>
        /// <value>The skill.</value>
        public string Skill
        {
            get { return skill; }
            set { skill = value; }
        }
        private string source;
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source
        {
            get { return source; }
            set { source = value; }
        }
        /// <summary>
        /// A value type, so an unset date is DateTime.MinValue rather than null, and the views
        /// check that value.
        /// </summary>
        private DateTime startDate;
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        /// <summary>
        /// Holds the uploaded file name on input; the edit view shows it as the image URL when it
        /// reads an entry.
        /// </summary>
        private string pictureUrl;
        /// <summary>
        /// Gets or sets the picture URL.
        /// </summary>
        /// <value>The picture URL.</value>
        public string PictureUrl
        {
            get { return pictureUrl; }
            set { pictureUrl = value; }
        }
        /// <summary>
        /// Filled with the uploaded bytes on insert; left null on update when no new file was
        /// chosen.
        /// </summary>
        private byte[] pictureContent;
        /// <summary>
        /// Gets or sets the content of the picture.
        /// </summary>
        /// <value>The content of the picture.</value>
        public byte[] PictureContent
        {
            get { return pictureContent; }
            set { pictureContent = value; }
        }
    }

}
