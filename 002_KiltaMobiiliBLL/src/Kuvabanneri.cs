/*
 * A record with an image URL, a navigation URL, an integer order value, a required start date and
 * an optional end date.
 */
using System;

namespace KiltaMobiili.BLL
{
	public class Kuvabanneri
	{
		public virtual int Id { get; set; }

		public string NavigateUrl { get; set; }

		public string KuvaUrl { get; set; }

		public int Jarjestys { get; set; }

		public DateTime Alkupvm { get; set; }

		public DateTime? Loppupvm { get; set; }
	}
}
