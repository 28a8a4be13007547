/*
 * Operations on new-comer records and their photos. In the implementation the int results are item
 * IDs, and -1 means no item matched.
 */
using System.Collections.Generic;

namespace DORDATIA.Galdefen.NewComers.ModelNewComer
{
    public interface IModel
    {
        #region Common
        List<NewComer> SelectAllNewComer();

        NewComer SelectNewComerByID(int empID);

        int InsertNewComer(NewComer emp);

        int DeleteNewComer(int empID);

        int DeletePictureNewComer(int empID);
        #endregion
        #region Update
        int UpdateNewComer(NewComer emp);

        int UpdatePictureNewComer(int empID, string fName, byte[] pictureContent);
        #endregion
    }
}
