/*
 * Plain data record for one contact thread: its subject, submission time, optional answer time and
 * a flag for new messages.
 */
using System;

namespace KiltaMobiili.BLL
{
    public class Yhteydenotto
    {
        public int Id { get; set; }
        public string Aihe { get; set; }
        public DateTime Jatetty { get; set; }
        public DateTime? Vastattu { get; set; }
        public bool LoytyyUusiaViesteja { get; set; }
    }
}
