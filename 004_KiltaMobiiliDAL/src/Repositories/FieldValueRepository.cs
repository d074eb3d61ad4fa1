/*
 * Stores FieldValue rows per TahoId and lets a Taho's Lisakentat replace its stored set.
 * SaveValues reads the stored rows for the Taho, gives new values with a matching Key the stored
 * Id, deletes stored rows no value refers to any more, then adds or updates the rest, so a save
 * keeps existing row Ids instead of duplicating rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class FieldValueRepository : SQLiteRepositoryBase<FieldValue, FieldValueProxy>
    {
        public IEnumerable<FieldValue> GetByTahoId(int tahoId)
        {
            return Query("TahoId = ?", tahoId);
        }

        /// <summary>
        /// Matches any TahoId in the list through an IN clause built from the comma-joined ids.
        /// </summary>
        public IEnumerable<FieldValue> GetByTahoId(IEnumerable<int> tahoIdLista)
        {
            var ids = tahoIdLista.CollectionToCsv(",");
            string query = "TahoId IN(" + ids + ")";
            return Query(query);
        }

        public void SaveValues(Taho t)
        {
            // A missing Taho or a TahoId of 0 saves nothing.
            if (t == null || t.TahoId == 0)
            {
                return;
            }
            // A null Lisakentat leaves stored rows untouched, while an empty one ends up deleting
            // them all.
            if (t.Lisakentat != null)
            {
                var values = GetByTahoId(t.TahoId);
                // Check for same keys: do not delete existing lisakenttä records when TahoId is saved
                // Copy existing FieldValue Id into the new object... so that values won't be erased on FieldValue.GetByTahoId()
                if (values != null && values.Any())
                {
                    foreach (FieldValue value in t.Lisakentat)
                    {
                        // Fetch
                        FieldValue org = values.FirstOrDefault(x => x.Key == value.Key);
                        // Example: stored Key a with Id 5 and a new value a with a null Id gives
                        // the new value Id 5; an Id already set is kept.
                        if (org != null)
                        {
                            if (!value.Id.HasValue)
                                value.Id = org.Id;
                        }
                    }
                    // Example: stored Ids 5 and 6, new values ending with Ids 5 and null, so row 6
                    // is deleted as a dropped key.
                    IEnumerable<FieldValue> poistettavat = values.Where(x => t.Lisakentat.Select(s => s.Id).Contains(x.Id) == false);
                    DeleteAll(poistettavat);
                }
                // Also reached when nothing is stored yet, so a first save passes every value
                // here.
                AddOrUpdateAll(t.Lisakentat);
            }
        }

        protected override void LoadSubEntities(IEnumerable<FieldValue> entities)
        {
        }
    }
}
