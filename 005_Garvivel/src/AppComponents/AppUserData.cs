/*
 * Caches the signed-in user's display name in a static property and reads a Taho's Lisatiedot
 * string to tell whether it is flagged as Toimihenkilo. The name is fetched from the user web
 * repository only while the cache is empty, and is built as first name, a space, then surname.
 */
using KT.Utils.Mobile;
using System;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using Garvivel.BLL;
using Garvivel.Language;
using Garvivel.WebApi;
using KiltaMobiili.WebApi;
using KiltaMobiili;

namespace Garvivel.AppComponents
{
    class AppUserData
    {
        public static string UserName { get; set; }

        public static async Task<string> GetUserName(string webApiUrl, AuthenticationToken authToken)
        {
            // A failed fetch leaves UserName null, so the next call asks the server again.
            if (UserName == null)
            {
                var userrepo = new GarvivelUserWebRepository(webApiUrl, authToken);
                var result = await userrepo.Get(null, null);                
                if (result.StatusOk)
                    UserName = result.Result.Etunimi + " " + result.Result.Sukunimi;
            }
            return UserName;
        }

        public static bool OnkoToimihenkilo(Taho t)
        {
            if (string.IsNullOrEmpty(t.Lisatiedot))
                return false;

            // For example, "Toimihenkilo:true;X:1" splits into two entries. The first entry whose
            // key is exactly Toimihenkilo decides the result. Entries without exactly one colon
            // are skipped. With no matching entry, the result is false.
            var splitAsetus = t.Lisatiedot.Split(new [] {';'});

            foreach (var str in splitAsetus)
            {
                var strSplit = str.Split(new [] {':'});
                
                if (strSplit.Length == 2)
                {
                    if (strSplit[0] == "Toimihenkilo")
                        return DataUtils.ParseBoolean(strSplit[1]);
                }
            }

            return false;
        }
    }
}
