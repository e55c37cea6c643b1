/*
 * Declares async create, read, update and delete for any T. Single lookups and the elements of
 * GetAllAsync may be null.
 */
namespace CropRecordsPCL.Models
{
   public interface IGenericRepository<T>
   {
      Task<T?> GetByString(string id);

      Task<T?> GetById(Guid id);

      Task<IEnumerable<T?>> GetAllAsync();

      Task CreateAsync(T entity);

      Task UpdateAsync(T entity);

      Task Delete(T entity);
   }
}
