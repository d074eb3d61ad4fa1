/*
 * Three shapes of an app-version answer. Two XML-serializable classes mirror the wire form with
 * every field as a string. MobileAppVersionStatus holds the same data with the status typed as
 * MobileAppVersionStatusCode, and no conversion between the shapes appears here.
 */
using System.Xml.Serialization;

namespace KiltaMobiili.BLL
{
	/// <summary>
	/// Ties the root element and its type to one fixed XML namespace. IsNullable false means a null
	/// root is not written as xsi:nil.
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = "http://schemas.datacontract.org/2004/07/KiltaMobiilijasenkortti.BLL")]
	[XmlRoot(Namespace = "http://schemas.datacontract.org/2004/07/KiltaMobiilijasenkortti.BLL", IsNullable = false)]
	public class ApiResultOfMobileAppVersionStatusxX2II3o5
	{
		public ApiResultOfMobileAppVersionStatusxX2II3o5Result Result { get; set; }

		public string StatusCode { get; set; }
	}
	/// <summary>
	/// AnonymousType keeps this nested type from being emitted as a named schema type.
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = "http://schemas.datacontract.org/2004/07/KiltaMobiilijasenkortti.BLL")]
	public class ApiResultOfMobileAppVersionStatusxX2II3o5Result
	{
		public string MobileAppVersionInfo { get; set; }

		public string MobileAppVersionStatusCode { get; set; }
	}
	/// <summary>
	/// The typed form; callers must parse the string status code to fill it.
	/// </summary>
	public class MobileAppVersionStatus
	{
		public MobileAppVersionStatusCode MobileAppVersionStatusCode { get; set; }

		public string MobileAppVersionInfo { get; set; }
	}
}
