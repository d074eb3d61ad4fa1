/*
 * Contract for records that track who created and last updated them and when; both timestamps are
 * nullable.
 */
using System;

namespace KiltaMobiili.BLL
{
    public interface IEditable
    {
        string Luoja { get; set; }
        DateTime? Luotu { get; set; }
        string Paivittaja { get; set; }
        DateTime? Paivitetty { get; set; }
    }
}
