// Wire format (stubs/Server follows the same):
// - Request URL = apiUrl (the WebApiUrl, ends with "/") + relative path (never starts with "/").
// - Every request carries the headers platform, version and language (NetworkRequestHeaderConstants,
//   a null one is skipped).
// - Token: type Bearer/bearerToken, OAuth or AccessToken goes as "Authorization: Bearer <Data>"; any other
//   type (Kilta, Deviceid, Ordinary/Normal, stringLiteral) as query authToken=<Data>, left out when the
//   path already has an authToken key. A caller's own Authorization header wins. With no token (null)
//   the OAuthManager's current bearer token is used when it is initialised (not for OAuthApi's empty
//   controller name); a token with empty Data sends nothing.
// - GetAll(id, action, query): GET {controller}[/{action}]?tahoId={id}[&authToken=..][&{query}]
// - Get(id): GET {controller}/{id};  Get(action, query): GET {controller}[/{action}][?{query}]
// - Save(entity, action, query): POST {controller}[/{action}][?{query}], JSON body (a string entity
//   goes as a JSON string).  Delete(id, tahoId): DELETE {controller}/{id}[?tahoId=..], true on 2xx.
// - PostDataAsync: a form goes as multipart/form-data (the token endpoint refuses urlencoded), a json
//   string as application/json. PostDataAsyncWithApiResult: a string as JSON, a dictionary as a form.
// - Replies: {"StatusCode": <ApiResultStatusCode>, "Result": <payload>} (Newtonsoft), except the OAuth
//   token endpoint "login" (top-level access_token, refresh_token, token_type, expires_in) and
//   VersionStatus (XML).
// - HTTP 200 on success, 401 bad/missing token (StatusCode TokenExpired), 404 unknown item, 409 a
//   limited benefit used up, 400 bad input. Client: no connection gives StatusCode ConnectionError; an
//   HTTP error the envelope's StatusCode when it parses (else Error) and HttpStatusCode; success
//   HttpStatusCode 200 and the envelope's StatusCode.
// - A 401 to a bearer token refreshes once through OAuthApi.RefreshTokens (when OAuthManager holds a
//   refresh token) and the request is sent again with the new token.
using KiltaMobiili.BLL;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace KiltaMobiili.WebApi
{
    /// <summary>
    /// Web API -repositorioiden yhteinen kanta: rakentaa pyynnöt, liittää otsakkeet ja tunnisteen ja
    /// purkaa vastauksen ApiResult-rakenteeseen.
    /// </summary>
    /// <typeparam name="T">Entity the controller serves</typeparam>
    public abstract class WebRepositoryBase<T>
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Web Api server url, ends with "/"
        /// </summary>
        protected string apiUrl;

        /// <summary>
        /// Controller name, the first part of the relative path
        /// </summary>
        protected string controllerName;

        /// <summary>
        /// Authentication token for requests; may be null
        /// </summary>
        protected AuthenticationToken AuthToken;

        protected WebRepositoryBase(string webApiUrl, string controllerName)
            : this(webApiUrl, controllerName, (AuthenticationToken)null)
        { }

        protected WebRepositoryBase(string webApiUrl, string controllerName, string authToken)
            : this(webApiUrl, controllerName, new AuthenticationToken(authToken))
        { }

        protected WebRepositoryBase(string webApiUrl, string controllerName, AuthenticationToken authToken)
        {
            apiUrl = webApiUrl;
            this.controllerName = controllerName;
            AuthToken = authToken;
        }

        /// <summary>
        /// Request all entities: GET {controller}[/{action}]?tahoId={id}[&amp;{query}]
        /// </summary>
        public async Task<ApiResult<IEnumerable<T>>> GetAll(int id = 0, string action = null, string query = null)
        {
            var path = WithQueryToken(Route(action) + "?tahoId=" + id, RequestToken(null));
            if (!string.IsNullOrEmpty(query))
            {
                path += "&" + query;
            }
            return ToApiResult<IEnumerable<T>>(await SendAsync(HttpMethod.Get, path, null).ConfigureAwait(false));
        }

        /// <summary>
        /// Request one entity: GET {controller}/{id}
        /// </summary>
        public async Task<ApiResult<T>> Get(int id)
        {
            return ToApiResult<T>(await SendAsync(HttpMethod.Get, controllerName + "/" + id, null).ConfigureAwait(false));
        }

        /// <summary>
        /// Request one entity: GET {controller}[/{action}][?{query}]
        /// </summary>
        public async Task<ApiResult<T>> Get(string action = null, string query = null)
        {
            return ToApiResult<T>(await SendAsync(HttpMethod.Get, WithQuery(Route(action), query), null).ConfigureAwait(false));
        }

        /// <summary>
        /// Save an entity: POST {controller}[/{action}][?{query}] with the entity as JSON
        /// </summary>
        public async Task<ApiResult<object>> Save(object entity, string action = null, string query = null)
        {
            var json = SerializeEntity(entity);
            var raw = await SendAsync(HttpMethod.Post, WithQuery(Route(action), query), () => CreateContent(json)).ConfigureAwait(false);
            return ToApiResult<object>(raw);
        }

        /// <summary>
        /// Delete an entity: DELETE {controller}/{id}[?tahoId={tahoId}]
        /// </summary>
        /// <returns>True when the server answers 2xx</returns>
        public async Task<bool> Delete(int id, int? tahoId = null)
        {
            var path = controllerName + "/" + id + (tahoId.HasValue ? "?tahoId=" + tahoId.Value : string.Empty);
            var raw = await SendAsync(HttpMethod.Delete, path, null).ConfigureAwait(false);
            return raw.StatusOk;
        }

        /// <summary>
        /// GET; Result is the raw body. StatusCode is Ok on 2xx.
        /// </summary>
        /// <param name="path">Path relative to the Web Api url</param>
        /// <param name="headers">Extra headers, e.g. Authorization</param>
        /// <param name="authToken">Token for this request instead of AuthToken</param>
        protected async Task<ApiResult<string>> ReadDataAsync(string path, Dictionary<string, string> headers = null, AuthenticationToken authToken = null)
        {
            return await SendAsync(HttpMethod.Get, path, null, headers, authToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST a form (multipart/form-data) or, when json is given, a JSON body; Result is the raw
        /// body. StatusCode is Ok on 2xx.
        /// </summary>
        protected async Task<ApiResult<string>> PostDataAsync(string path, Dictionary<string, string> form, string json = null)
        {
            return await SendAsync(HttpMethod.Post, path, () => CreateContent((object)json ?? form)).ConfigureAwait(false);
        }

        /// <summary>
        /// POST a JSON string, a form (Dictionary) or nothing (null) and read the reply into ApiResult.
        /// </summary>
        protected async Task<ApiResult<T>> PostDataAsyncWithApiResult(string path, object data)
        {
            return ToApiResult<T>(await SendAsync(HttpMethod.Post, path, () => CreateContent(data)).ConfigureAwait(false));
        }

        /// <summary>
        /// Reads the body of a successful reply into ApiResult&lt;T&gt;
        /// </summary>
        protected ApiResult<T> DeserializeData(string data)
        {
            return DeserializeData<T>(data);
        }

        /// <summary>
        /// Reads the body of a successful reply into ApiResult&lt;TR&gt;; ParsingFailed if it does not parse.
        /// </summary>
        protected ApiResult<TR> DeserializeData<TR>(string data)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<ApiResult<TR>>(data);
                if (result != null)
                {
                    result.HttpStatusCode = HttpStatusCode.OK;
                    return result;
                }
            }
            catch (Exception)
            {
            }
            return new ApiResult<TR> { StatusCode = ApiResultStatusCode.ParsingFailed, HttpStatusCode = HttpStatusCode.OK };
        }

        /// <summary>
        /// Reads the body of a successful reply into ApiResult&lt;IEnumerable&lt;T&gt;&gt;
        /// </summary>
        protected ApiResult<IEnumerable<T>> DeserializeCollection(string data)
        {
            return DeserializeData<IEnumerable<T>>(data);
        }

        /// <summary>
        /// Reads an XML body with XmlSerializer into Result; ParsingFailed if it does not parse.
        /// </summary>
        protected ApiResult<TR> DeserializeXMLData<TR>(string data)
        {
            try
            {
                using (var reader = new StringReader(data))
                {
                    var result = (TR)new XmlSerializer(typeof(TR)).Deserialize(reader);
                    return new ApiResult<TR> { StatusCode = ApiResultStatusCode.Ok, HttpStatusCode = HttpStatusCode.OK, Result = result };
                }
            }
            catch (Exception)
            {
                return new ApiResult<TR> { StatusCode = ApiResultStatusCode.ParsingFailed, HttpStatusCode = HttpStatusCode.OK };
            }
        }

        protected string SerializeEntity(object entity)
        {
            return JsonConvert.SerializeObject(entity);
        }

        /// <summary>
        /// "authToken=&lt;Data&gt;" for a query string
        /// </summary>
        protected string GetAuthTokenParameter()
        {
            return "authToken=" + Uri.EscapeDataString(AuthToken?.Data ?? string.Empty);
        }

        private string Route(string action)
        {
            return string.IsNullOrEmpty(action) ? controllerName : controllerName + "/" + action;
        }

        private static string WithQuery(string path, string query)
        {
            return string.IsNullOrEmpty(query) ? path : path + "?" + query;
        }

        private static bool IsBearer(AuthenticationToken token)
        {
            return token.Type == TokenType.Bearer || token.Type == TokenType.OAuth || token.Type == TokenType.AccessToken;
        }

        /// <summary>
        /// The given token, else AuthToken, else (when there is none) the OAuthManager's bearer token;
        /// null when there is nothing to send.
        /// </summary>
        private AuthenticationToken RequestToken(AuthenticationToken token)
        {
            token = token ?? AuthToken;
            if (token == null && !string.IsNullOrEmpty(controllerName) && OAuthManager.Instance().IsInitialized)
            {
                token = OAuthManager.Instance().AuthenticationToken;
            }
            return string.IsNullOrEmpty(token?.Data) ? null : token;
        }

        private static string WithQueryToken(string path, AuthenticationToken token)
        {
            if (token == null || IsBearer(token))
            {
                return path;
            }
            var queryStart = path.IndexOf('?');
            if (queryStart >= 0 && path.Substring(queryStart + 1).Split('&')
                .Any(x => x.Split('=')[0].Equals("authToken", StringComparison.OrdinalIgnoreCase)))
            {
                return path;
            }
            return path + (queryStart >= 0 ? "&" : "?") + "authToken=" + Uri.EscapeDataString(token.Data);
        }

        private static HttpContent CreateContent(object data)
        {
            switch (data)
            {
                case null:
                    return null;
                case string json:
                    return new StringContent(json, Encoding.UTF8, "application/json");
                case Dictionary<string, string> form:
                    var content = new MultipartFormDataContent();
                    foreach (var field in form)
                    {
                        content.Add(new StringContent(field.Value ?? string.Empty), field.Key);
                    }
                    return content;
                default:
                    return new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            }
        }

        /// <summary>
        /// Reply of a request into ApiResult&lt;TR&gt;: the envelope on success, else the status codes only.
        /// </summary>
        private ApiResult<TR> ToApiResult<TR>(ApiResult<string> raw)
        {
            if (!raw.StatusOk)
            {
                return new ApiResult<TR> { StatusCode = raw.StatusCode, HttpStatusCode = raw.HttpStatusCode };
            }
            var result = DeserializeData<TR>(raw.Result);
            result.HttpStatusCode = raw.HttpStatusCode;
            return result;
        }

        private async Task<ApiResult<string>> SendAsync(HttpMethod method, string path, Func<HttpContent> content,
            Dictionary<string, string> headers = null, AuthenticationToken authToken = null)
        {
            var result = new ApiResult<string>();
            var ownAuthorization = headers != null && headers.Keys.Any(x => x.Equals("Authorization", StringComparison.OrdinalIgnoreCase));
            var token = ownAuthorization ? null : RequestToken(authToken);
            try
            {
                var response = await SendOnceAsync(method, path, content, headers, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.Unauthorized && token != null && IsBearer(token))
                {
                    var newToken = await RefreshAsync(token).ConfigureAwait(false);
                    if (newToken != null)
                    {
                        response.Dispose();
                        response = await SendOnceAsync(method, path, content, headers, newToken).ConfigureAwait(false);
                    }
                }
                using (response)
                {
                    result.HttpStatusCode = response.StatusCode;
                    result.Result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    result.StatusCode = response.IsSuccessStatusCode ? ApiResultStatusCode.Ok : ErrorStatusCode(result.Result);
                }
            }
            catch (HttpRequestException)
            {
                result.StatusCode = ApiResultStatusCode.ConnectionError;
            }
            catch (TaskCanceledException)
            {
                // Timeout
                result.StatusCode = ApiResultStatusCode.ConnectionError;
            }
            catch (Exception)
            {
                result.StatusCode = ApiResultStatusCode.Error;
            }
            return result;
        }

        private async Task<HttpResponseMessage> SendOnceAsync(HttpMethod method, string path, Func<HttpContent> content,
            Dictionary<string, string> headers, AuthenticationToken token)
        {
            using (var request = new HttpRequestMessage(method, apiUrl + WithQueryToken(path, token)))
            {
                foreach (var header in NetworkRequestHeaderConstants.GetHeaders().Concat(headers ?? new Dictionary<string, string>()))
                {
                    if (header.Value != null)
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                if (token != null && IsBearer(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.Data);
                }
                request.Content = content?.Invoke();
                return await client.SendAsync(request).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Renews the OAuth tokens with the stored refresh token (one shared refresh for concurrent
        /// callers). The repository's own token takes the new access token, as it is the session's.
        /// </summary>
        /// <returns>The token to send again, or null when there was nothing to renew with or renewal failed</returns>
        private async Task<AuthenticationToken> RefreshAsync(AuthenticationToken sentToken)
        {
            var oauthManager = OAuthManager.Instance();
            if (!oauthManager.IsInitialized || oauthManager.RefreshToken == null)
            {
                return null;
            }
            var refreshResult = await new OAuthApi(oauthManager.webApiUrl).RefreshTokens(oauthManager.RefreshToken).ConfigureAwait(false);
            var newToken = oauthManager.AuthenticationToken;
            if (!refreshResult.StatusOk || string.IsNullOrEmpty(newToken?.Data))
            {
                return null;
            }
            if (sentToken == AuthToken)
            {
                AuthToken.Data = newToken.Data;
                return AuthToken;
            }
            return newToken;
        }

        /// <summary>
        /// StatusCode of an error reply: the envelope's when it parses, else Error.
        /// </summary>
        private static ApiResultStatusCode ErrorStatusCode(string body)
        {
            try
            {
                var envelope = JsonConvert.DeserializeObject<ApiResult<object>>(body);
                if (envelope != null && envelope.StatusCode != 0 && envelope.StatusCode != ApiResultStatusCode.Ok)
                {
                    return envelope.StatusCode;
                }
            }
            catch (Exception)
            {
            }
            return ApiResultStatusCode.Error;
        }
    }
}
