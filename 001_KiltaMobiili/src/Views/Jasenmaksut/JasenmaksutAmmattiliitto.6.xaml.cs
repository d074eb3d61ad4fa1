using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using KiltaMobiili.Utils;
using KiltaMobiili.Resources.Localization;
using KiltaMobiili.Models;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Net.Mime;
using System.Web;
using System.Net.Http.Headers;
using KiltaMobiili.Enums;

namespace KiltaMobiili.Views.Jasenmaksut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JasenmaksutAmmattiliitto : BasePages.BaseContentPage
    {
    }
}
