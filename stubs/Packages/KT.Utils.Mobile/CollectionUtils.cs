// Stand-in for the collection helpers of the maker's KT.Utils.Mobile package, which no registry serves:
// joins a collection into a separated string and attaches related entities to their owners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace KT.Utils.Mobile
{
    public static class CollectionUtils
    {
        /// <summary>
        /// Joins the items with the separator, e.g. 3 and 7 with "," give "3,7". No items give "".
        /// </summary>
        public static string CollectionToCsv<T>(this IEnumerable<T> items, string separator)
        {
            return items == null ? string.Empty : string.Join(separator, items);
        }

        /// <summary>
        /// For each entity, hands the first related item that matches to assign (skipped when none matches).
        /// </summary>
        public static void JoinEntities<TEntity, TRelated>(IEnumerable<TEntity> entities, IEnumerable<TRelated> related,
                                                           Func<TEntity, TRelated, bool> match, Action<TEntity, TRelated> assign)
        {
            if (entities == null || related == null)
                return;
            var relatedList = related.ToList();
            foreach (var entity in entities)
            {
                foreach (var item in relatedList)
                {
                    if (match(entity, item))
                    {
                        assign(entity, item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each entity, hands all related items that match (possibly none) to assign.
        /// </summary>
        public static void JoinEntitiesManyToOne<TEntity, TRelated>(IEnumerable<TEntity> entities, IEnumerable<TRelated> related,
                                                                    Func<TEntity, TRelated, bool> match, Action<TEntity, IEnumerable<TRelated>> assign)
        {
            if (entities == null)
                return;
            var relatedList = related?.ToList() ?? new List<TRelated>();
            foreach (var entity in entities)
            {
                assign(entity, relatedList.Where(x => match(entity, x)).ToList());
            }
        }
    }
}
