/*
 * Plain data record for one message in a thread, with a flag that marks whether the member sent
 * it.
 */
using System;

namespace KiltaMobiili.BLL
{
    public class YhteydenottoViesti
    {
        public int Id { get; set; }
        public string Teksti { get; set; }
        public DateTime Lahetetty { get; set; }
        public bool JasenenViesti { get; set; }
    }
}
