/*
 * Loads LuottamustoimiTehtavaryhma rows and gives each one the Luottamustoimi list stored by
 * RyhmanluottamustoimiRepository.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KiltaMobiili.BLL;
using SQLiteRepository;

namespace KiltaMobiili.DAL.Repositories
{
    public class LuottamustoimihenkilotRepository : SQLiteRepositoryBase<LuottamustoimiTehtavaryhma, LuottamustoimihenkilotProxy>
    {
        private readonly RyhmanluottamustoimiRepository _luottamustoimetRepo;

        public LuottamustoimihenkilotRepository()
        {
            _luottamustoimetRepo = new RyhmanluottamustoimiRepository();
        }

        protected override void LoadSubEntities(IEnumerable<LuottamustoimiTehtavaryhma> entities)
        {
            // Every stored Luottamustoimi is read once, not filtered by group, and all groups
            // share this one collection, so a change made through one group shows in all.
            var toimet = new ObservableCollection<Luottamustoimi>(_luottamustoimetRepo.GetAll().Select(x => x).ToList());
            foreach (var ryhma in entities)
            {
                ryhma.Luottamustoimet = toimet;
            }
        }
    }
}
