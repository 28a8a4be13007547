/*
 * Contract that lets a presenter be attached to a view.
 */
using DORDATIA.Galdefen.NewComers.PresenterNewComer;

namespace DORDATIA.Galdefen.NewComers.ViewNewComer
{
    public interface IView
    {
        #region Common
        void AttachPresenter(Presenter presenter);
        #endregion
    }
}
