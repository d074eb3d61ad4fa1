/*
 * Shared log of when the viestit data was last fetched; the minutes value stays null until
 * AsetaViestitHaetuksi has been called.
 */
namespace KiltaMobiili.AppComponents
{
    public class KiltaMobiilikorttiDataFetchLog
    {
        private static KiltaMobiilikorttiDataFetchLog _instance;
        public static KiltaMobiilikorttiDataFetchLog Instance
        {
            get
            {
                // Created on first access and then stored, so every caller shares one log.
                var instance = _instance ?? new KiltaMobiilikorttiDataFetchLog();
                _instance = instance;
                return instance;
            }
        }
        DataFetchLog log = new DataFetchLog();

        public void AsetaViestitHaetuksi()
        {
            log.SetDataFetched("viestit");
        }
        public double? ViestitHaettuMinuuttiaSitten { get { return log.GetDataAgeInMinutes("viestit"); } }
    }
}
