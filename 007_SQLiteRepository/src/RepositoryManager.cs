using System.Linq;
using System.Reflection;

namespace SQLiteRepository
{
    /// <summary>
    /// Researches the executing assembly to find the PCE concrete implementation of an interface
    /// </summary>
    public class RepositoryManager
    {
        /// <summary>
        /// Explores the executing assembly and looks for a concrete PCE
        /// </summary>
        /// <typeparam name="T"> The interface' type</typeparam>
        /// <typeparam name="U"> The PCE type</typeparam>
        public static SQLiteRepositoryBase<T, U> GetRepository<T, U>() where T : class, new() where U : class, T, new()
        {
            // get the executing assembly
            TypeInfo implementation = typeof(U).GetTypeInfo().Assembly.DefinedTypes
                // filter the defined classes
                .FirstOrDefault(x =>
                                    // must be a subclass of this
                                    x.IsSubclassOf(typeof(SQLiteRepositoryBase<T, U>)));

            
            
            return implementation != null ? (SQLiteRepositoryBase<T, U>)System.Activator.CreateInstance(implementation.AsType()) : null;
        }
    }
}
