/*
 * Generic async store for T items: add, bulk add, update, delete, list.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ObriVex.Core
{
	public interface IDataService<T>
	{
		Task Add(T item);

		Task AddAll(IEnumerable<T> item);

		Task Update(T item);

		Task Delete(T item);

		Task<IEnumerable<T>> All();
	}
}
