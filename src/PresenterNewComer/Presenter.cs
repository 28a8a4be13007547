using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

using DORDATIA.Galdefen.NewComers.ViewNewComer;
using DORDATIA.Galdefen.NewComers.ModelNewComer;
namespace DORDATIA.Galdefen.NewComers.PresenterNewComer
{/// <summary>
    /// connect view and model
    /// </summary>
    public class Presenter
    {
        private IModel model;        
        private IView view;

        public Presenter(IView view)
        {
            this.view = view;
            // Each presenter creates its own model; the views build a new presenter on every
            // request.
            model = new Model();
        }

        /// <summary>
        /// select all new comers
        /// </summary>
        /// <returns></returns>
        public List<NewComer> SelectAllNewComer()
        {
            return model.SelectAllNewComer();
        }

        /// <summary>
        /// select new comer by id
        /// </summary>
        /// <param name="empID">empID</param>
        /// <returns></returns>
        public NewComer SelectNewComerByID(int empID)
        {
            return model.SelectNewComerByID(empID);
        }

        /// <summary>
        /// Insert new comer
        /// </summary>
        /// <param name="emp">emp</param>
        /// <returns></returns>
        public int InsertNewComer(NewComer emp)
        {
            return model.InsertNewComer(emp);
        }

        /// <summary>
        /// delete new comer by id
        /// </summary>
        /// <param name="empID">empID</param>
        /// <returns></returns>
        public int DeleteNewComer(int empID)
        {
            return model.DeleteNewComer(empID);
        }

        /// <summary>
        /// delete picture of new comer
        /// </summary>
        /// <param name="empID">empID</param>
        /// <returns></returns>
        public int DeletePictureNewComer(int empID)
        {
            return model.DeletePictureNewComer(empID);
        }

        /// <summary>
        /// edit new comer
        /// </summary>
        /// <param name="emp">new comer</param>
        /// <returns>result</returns>
        public int UpdateNewComer(NewComer emp)
        {
            return model.UpdateNewComer(emp);
        }

        /// <summary>
        /// Updates the picture new comer.
        /// </summary>
        /// <param name="empID">The emp ID.</param>
        /// <param name="pictureUrl">The picture URL.</param>
        /// <param name="pictureContent">Content of the picture.</param>
        /// <returns></returns>
        public int UpdatePictureNewComer(int empID, string pictureUrl, byte[] pictureContent)
        {
            // Returns an int that EditControl passes to SelectNewComerByID to reload the entry.
            return model.UpdatePictureNewComer(empID, pictureUrl, pictureContent);
        }

    }
}
