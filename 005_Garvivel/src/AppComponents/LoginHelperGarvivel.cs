using System;
using System.Threading.Tasks;
using KiltaMobiili.Asetukset;
using KiltaMobiili.AppComponents;
using KiltaMobiili.WebApi;

namespace Garvivel.AppComponents
{
    public class LoginHelperGarvivel
    {
        public static async Task DoLoginLogic(string webApiUrl, KiltaAuthenticationManager authManager)
        {
            AppUserData.UserName = await AppUserData.GetUserName(webApiUrl, authManager.AuthenticationToken);

            DataManager.Instance =
                new DataManager(webApiUrl, authManager.AuthenticationToken, authManager.UserData.TahoId, TimeSpan.FromHours(1));

        }
    }
}
