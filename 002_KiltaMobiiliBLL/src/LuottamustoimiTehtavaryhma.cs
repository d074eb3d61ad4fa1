/*
 * Groups Luottamustoimi records under a title and an integer type. Id can be set only by this
 * class or a subclass.
 */
namespace KiltaMobiili.BLL
{
	public class LuottamustoimiTehtavaryhma
	{
		public virtual int? Id { get; protected set; }

		public string TehtavaryhmaOtsikko { get; set; }

		public int TehtavaryhmaTyyppi { get; set; }

		/// <summary>
		/// ObservableCollection raises change notifications on add and remove. It starts null until
		/// assigned.
		/// </summary>
		public virtual System.Collections.ObjectModel.ObservableCollection<Luottamustoimi> Luottamustoimet { get; set; }
	}
}
