using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.BLL;

namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// Kirjautuneen käyttäjän palvelimelle tallennetut asetukset. Luodaan kirjautumisessa
    /// (LoginHelper) ja täytetään DataManagerin kautta.
    /// </summary>
    public class UserSettings
    {
        public static UserSettings KayttajanAsetukset { get; set; }

        public IEnumerable<KayttajanAsetus> Asetukset { get; private set; } = Enumerable.Empty<KayttajanAsetus>();

        /// <summary>
        /// Hakee käyttäjän asetukset; epäonnistunut haku jättää aiemmat arvot voimaan.
        /// </summary>
        public async Task TaytaAsetukset()
        {
            var result = await DataManager.Instance.HaeKayttajanAsetukset();
            if (result.StatusOk && result.Result != null)
            {
                Asetukset = result.Result;
            }
        }
    }
}
