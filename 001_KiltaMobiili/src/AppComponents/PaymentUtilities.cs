/*
 * Produces what the app shows for an in-app payment, depending on which payment provider the app
 * settings select. GetPaymentContent reads the provider and dispatches to one handler per
 * provider. The Paytrail handler posts the payment parameters as a form body to a fixed endpoint
 * and returns the response body. The Checkout and Nordea Connect handlers make no request and
 * return a value already stored in the same parameter dictionary. Every handler wraps its outcome
 * in an ApiResult<string> with an Ok or Error status and an HTTP status code.
 */
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents
{

    public class PaymentUtilities
    {

        private string PaytrailUrl
        {
            get
            {
                return "https://payment.paytrail.com/e2";
            }

        }

        public PaymentUtilities()
        {

        }

        public async Task<ApiResult<string>> GetPaymentContent(ItsemaksavanViitetieto maksutiedot)
        {

            // The provider is read from settings on every call, so a settings change applies to
            // the next payment without creating a new instance.
            PaymentProvider paymentProvider = AsetuksetBase.HaeAsetukset().Maksupalveluntarjoaja;

            switch (paymentProvider)
            {

                case PaymentProvider.paytrail:
                    return await GetPaytrailContent(maksutiedot);

                case PaymentProvider.checkout:
                    return await GetCheckoutContent(maksutiedot);

                case PaymentProvider.nordeaConnect:
                    return await GetNordeaConnectContent(maksutiedot);

                default:
                    // An unrecognised provider gets a fresh ApiResult with none of its fields set
                    // here.
                    return await Task.FromResult(new ApiResult<string>());

            }

        }

        private async Task<ApiResult<string>> GetPaytrailContent(ItsemaksavanViitetieto maksutiedot)
        {

            // The body is the parameter dictionary joined by QueryString, with each pair written
            // as key=value.
            var httpContent = new StringContent(QueryString(maksutiedot.MaksuParams), Encoding.UTF8, "application/x-www-form-urlencoded");

            // Redirects are followed, so the status and body examined below come from the final
            // response in the redirect chain.
            HttpClientHandler handler = new HttpClientHandler() { AllowAutoRedirect = true };
            HttpClient client = new HttpClient(handler);

            HttpResponseMessage response = await client.PostAsync(PaytrailUrl, httpContent);

            // The HTTP status is copied before the success check, so callers can see it on failure
            // as well.
            ApiResult<string> result = new ApiResult<string>
            {
                HttpStatusCode = response.StatusCode
            };

            // Any 2xx status counts as success. The body becomes the result only in that case.
            if (response.IsSuccessStatusCode)
            {

                var content = await response.Content.ReadAsStringAsync();

                result.StatusCode = ApiResultStatusCode.Ok;
                result.Result = content;

                return result;

            }

            result.StatusCode = ApiResultStatusCode.Error;

            return result;

        }

        private async Task<ApiResult<string>> GetCheckoutContent(ItsemaksavanViitetieto maksutiedot)
        {

            ApiResult<string> result = new ApiResult<string>();

            string out_checkoutUrl = string.Empty;

            // No request is made for Checkout. If the "CheckoutUrl" key is missing, the method
            // reports Error with 500, although no server was contacted.
            if (maksutiedot.MaksuParams.TryGetValue("CheckoutUrl", out out_checkoutUrl))
            {
                result.StatusCode = ApiResultStatusCode.Ok;
                result.HttpStatusCode = HttpStatusCode.OK;
                result.Result = out_checkoutUrl;
                return result;
            }

            result.StatusCode = ApiResultStatusCode.Error;
            result.HttpStatusCode = HttpStatusCode.InternalServerError;

            return await Task.FromResult(result);

        }

        private static async Task<ApiResult<string>> GetNordeaConnectContent(ItsemaksavanViitetieto maksutiedot)
        {

            ApiResult<string> result = new ApiResult<string>();

            string out_content = string.Empty;

            // Unlike the Checkout path, a key that is present but holds null is also treated as a
            // failure.
            if (maksutiedot.MaksuParams.TryGetValue("NordeaConnectContent", out out_content) && out_content != null)
            {

                result.StatusCode = ApiResultStatusCode.Ok;
                result.HttpStatusCode = HttpStatusCode.OK;
                result.Result = out_content;
                return result;

            }

            result.StatusCode = ApiResultStatusCode.Error;
            result.HttpStatusCode = HttpStatusCode.InternalServerError;

            return await Task.FromResult(result);

        }

        /// <summary>
        /// Joins the pairs in the dictionary's enumeration order. For example, {"A":"1","B":"2"}
        /// gives "A=1&amp;B=2", and an empty dictionary gives "".
        /// </summary>
        private static string QueryString(IDictionary<string, string> dict)
        {

            var list = new List<string>();

            foreach (var item in dict)
            {
                list.Add(item.Key + "=" + item.Value);
            }

            return string.Join("&", list);

        }

    }

}
