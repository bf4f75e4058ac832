/*
 * One transport entry with a number, an id and a distance; CopyFrom returns a new entry holding
 * the same three values.
 */
namespace Business.Durability.EPD
{
	public class EPDTransport : IEPDTransport
	{
		public int Number { get; set; }
		public int Id { get; set; }
		public double Distance { get; set; }

		public IEPDTransport CopyFrom()
		{
			IEPDTransport res = new EPDTransport
				{ Number = Number, Id = Id, Distance = Distance };
			return res;
		}
	}
}
