/*
 * Defines three category checks under the IValidation contract; each IsValid property queries the
 * repositories every time it is read, and each Exception property builds a new exception carrying
 * a fixed message. One rejects a category name held by another record, one requires a category id
 * to resolve to a record, and one rejects an id that any product refers to.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    class CategoryDuplicateValidation : IValidation
    {
        private Service.Common.DTO.ItemCategory _category;
        public CategoryDuplicateValidation(Service.Common.DTO.ItemCategory category)
        {
            _category = category;
        }

        public Exception Exception
        {
            get { return new Exception("Category name already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // A blank or whitespace name is not checked for duplicates and passes.
                if (string.IsNullOrWhiteSpace(_category.CategoryName))
                    return true;

                // The name match ignores case under invariant culture, so "Tools" and "TOOLS"
                // collide, and only the first match is examined.
                var category = Repositories.ItemCategoryRepository.Find().FirstOrDefault(c => c.CategoryName.Equals(_category.CategoryName, StringComparison.InvariantCultureIgnoreCase));
                if (category == null)
                    return true;

                // A match with the same Id is the record itself, so updating a category without
                // renaming it passes.
                return category.Id == _category.Id;
            }
        }
    }

    class CategoryNotFoundValidation : IValidation
    {
        private Guid _categoryId;
        public CategoryNotFoundValidation(Guid categoryId)
        {
            _categoryId = categoryId;
        }


        public Exception Exception
        {
            get { return new Exception("Category not found"); }
        }

        public bool IsValid
        {
            get
            {
                var request = new FindCategoryRequest { CategoryId = _categoryId };
                var findCategory = Repositories.ItemCategoryRepository.FindCategory(request);
                var category = findCategory.Records.FirstOrDefault();
                return category != null;
            }
        }
    }

    class CategoryUsedValidation : IValidation
    {
        Guid _categoryId;
        public CategoryUsedValidation(Guid categoryId)
        {
            _categoryId = categoryId;
        }
        public Exception Exception
        {
            get { return new Exception("Category cannot be deleted as this category has been used in one or more products."); }
        }

        public bool IsValid
        {
            // Valid only when no product carries this category id; a single product using it
            // blocks the delete.
            get { return !Repositories.ProductRepository.Find().Any(p => p.CategoryId == _categoryId); }
        }
    }
}
