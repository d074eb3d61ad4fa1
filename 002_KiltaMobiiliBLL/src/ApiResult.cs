/*
 * A generic envelope that carries a Result of type T, an application status code and an HTTP
 * status code.
 */
using System.Net;

namespace KiltaMobiili.BLL
{
	public class ApiResult<T>
	{
		public ApiResultStatusCode StatusCode { get; set; }

		public HttpStatusCode HttpStatusCode { get; set; }

		/// <summary>
		/// True only when StatusCode is ApiResultStatusCode.Ok. HttpStatusCode plays no part in it.
		/// </summary>
		public bool StatusOk => StatusCode == ApiResultStatusCode.Ok;

		public T Result { get; set; }
	}
}
