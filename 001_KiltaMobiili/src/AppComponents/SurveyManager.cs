/*
 * Keeps an in-memory list of the signed-in user's surveys and launches them. HaeKyselytVerkosta
 * fetches the user's surveys from the web API using the current auth token and user id. It appends
 * any that are not already listed as unanswered, then invokes the completion callback. SurveyModel
 * wraps one fetched survey, and Show hands it to the platform ISurveyMonkey service.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents
{

    public class SurveyManager : List<SurveyModel>
    {

        public static bool KyselyTyonAlla { get; set; }

        /// <summary>
        /// Because this is async void, callers cannot await it, and the completion callback is the
        /// only signal that it has finished. The callback runs whenever user data exists, even if
        /// the fetch failed, and does not run at all when no user is signed in.
        /// </summary>
        public async void HaeKyselytVerkosta(Action completion = null)
        {

            int uusia = 0;

            var repositoryKyselyt = new KyselytWebRepository(AsetuksetBase.HaeAsetukset().WebApiUrl, KiltaAppContext.Current.KiltaAuthenticationManager.AuthenticationToken);
            Taho taho = KiltaAppContext.Current.KiltaAuthenticationManager.UserData;

            if (taho != null)
            {

                ApiResult<IEnumerable<Kysely>> resultKyselyt = await repositoryKyselyt.GetAll(taho.TahoId);

                if (resultKyselyt.StatusOk)
                {
                    foreach (var item in resultKyselyt.Result)
                    {
                        // A survey is skipped only if an unanswered entry with the same id already
                        // exists. If the existing entry is marked answered, a second, unanswered
                        // copy is added.
                        if (!(this.Any(f => f.SurveyKiltaId == item.Id && !f.IsAnswered)))
                        {
                            this.Add(new SurveyModel(item));
                            uusia += 1;
                        }

                    }
                }

                completion?.Invoke();

            }

        }

    }

    public class SurveyModel
    {

        public SurveyModel(Kysely kysely)
        {
            this.SurveyHash = kysely.KyselyHash;
            this.Title = kysely.Otsikko;
            // Every model is created with the SurveyMonkey type, which is the only type Show acts
            // on.
            this.Tyyppi = KyselyTyyppi.SurveyMonkey;
            this.SurveyKiltaId = kysely.Id;
            this.IsAnonymous = !kysely.TunnistaVastaaja;
        }

        public void Show(Action<bool> completion, int? tahoId)
        {

            if (this.Tyyppi == KyselyTyyppi.SurveyMonkey)
            {
                var surveyMonkeyApi = DependencyService.Get<ISurveyMonkey>();
                // An anonymous survey is launched with a null user id, so the respondent is not
                // identified.
                surveyMonkeyApi.Launch(this, completion, IsAnonymous ? default(int?) : tahoId);
            }
        }

        public KyselyTyyppi Tyyppi { get; set; }

        public string SurveyHash { get; set; }

        public int SurveyKiltaId { get; set; }

        public string Title { get; set; }

        public bool IsAnswered { get; set; }

        public bool IsAnonymous { get; set; }


    }

}
