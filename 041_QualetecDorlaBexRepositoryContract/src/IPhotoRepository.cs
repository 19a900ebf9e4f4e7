/*
 * Declares the photo repository contract, whose two query roots yield IDocument rather than a
 * photo-specific type.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPhotoRepository : IUnitOfWorkRepository
    {
        IQueryable<IDocument> Find();
        IQueryable<IDocument> All();
    }
}
