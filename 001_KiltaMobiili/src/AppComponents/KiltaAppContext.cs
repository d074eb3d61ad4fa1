/*
 * Provides one shared context, created on first access to Current, whose settings, authentication
 * manager and network helper are each created lazily on first use and then reused.
 */
using KiltaMobiili.Asetukset;

namespace KiltaMobiili.AppComponents
{
    public class KiltaAppContext
    {
        AsetuksetBase _asetukset;
        KiltaAuthenticationManager _kiltaAuthenticationManager;
        NetworkHelper _networkHelper;

        public AsetuksetBase Asetukset
        {
            get
            {
                return _asetukset ?? (_asetukset = AsetuksetBase.HaeAsetukset());
            }
        }

        public KiltaAuthenticationManager KiltaAuthenticationManager
        {
            get
            {
                // GetInstance returns an already created manager unchanged, so the settings URL is
                // used only if no manager existed yet.
                return _kiltaAuthenticationManager ?? (_kiltaAuthenticationManager = KiltaAuthenticationManager.GetInstance(Asetukset.WebApiUrl));
            }
        }

        public NetworkHelper NetworkHelper
        {
            get
            {
                return _networkHelper ?? (_networkHelper = new NetworkHelper());
            }
        }

        static KiltaAppContext _current;

        public static KiltaAppContext Current
        {
            get { return _current ?? (_current = new KiltaAppContext()); }
        }
    }
}
