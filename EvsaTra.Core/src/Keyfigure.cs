/*
 * Generic, sealed keyfigure subtype that adds an IsEstimation flag.
 */
namespace EvsaTra.Core
{
	public sealed class Keyfigure<TType> : Keyfigure
	{
		public Keyfigure(KeyfigureType type)
			: base(type)
		{ 
		}

		public bool IsEstimation { get; set; }
	}
}
