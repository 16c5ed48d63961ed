namespace Infrastructure
{
	public class IPComp
	{
		/// <summary>
		/// Only placeholder field; the class holds no behaviour.
		/// </summary>
		int nDummy; // class must exhibit at least one member
	}
}
