using System;
using System.Threading.Tasks;
using KiltaMobiili.Asetukset;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using Garvivel.WebApi;

namespace Garvivel.AppComponents
{
    public class LoginHelperGarvivel
    {
        private readonly AsetuksetBase _asetukset;

        public LoginHelperGarvivel(AsetuksetBase asetukset)
        {
            _asetukset = asetukset;
        }

        public static async Task DoLoginLogic(string webApiUrl, KiltaAuthenticationManager authManager)
        {
            AppUserData.UserName = await AppUserData.GetUserName(webApiUrl, authManager.AuthenticationToken);

            DataManager.Instance =
                new DataManager(webApiUrl, authManager.AuthenticationToken, authManager.UserData.TahoId, TimeSpan.FromHours(1));

        }

        /// <summary>
        /// Tarkistaa jäsennumeron, sukunimen ja syntymäajan Kiltakortilta. Palvelimen tila kertoo
        /// jatkon: rekisteröitymätön käyttäjä rekisteröityy, rekisteröityneelle lähetetään
        /// kirjautumiskoodi (MobiilikorttiKayttajaUnconfirmed). Ok kirjaa sisään vain laitteelle jo
        /// tallennetulla tunnistuksella; ilman sitä käyttäjä vahvistaa kirjautumisen koodilla.
        /// </summary>
        /// <returns>Tarkistuksen tulos; Result on mobiilikortin käyttäjän id.</returns>
        public async Task<ApiResult<int?>> DoLoginWithDetails(string jasennumero, string sukunimi, DateTime syntymaaika,
            KiltaAuthenticationManager authManager)
        {
            var result = await new GarvivelLoginWebRepository(_asetukset.WebApiUrl).OnkoKayttajaRekisterissa(jasennumero, syntymaaika, sukunimi);

            if (result.StatusCode == ApiResultStatusCode.Ok)
            {
                if (authManager.UserIsAuthenticated)
                {
                    await DoLoginLogic(_asetukset.WebApiUrl, authManager);
                }
                else
                {
                    result.StatusCode = ApiResultStatusCode.MobiilikorttiKayttajaUnconfirmed;
                }
            }

            return result;
        }
    }
}
