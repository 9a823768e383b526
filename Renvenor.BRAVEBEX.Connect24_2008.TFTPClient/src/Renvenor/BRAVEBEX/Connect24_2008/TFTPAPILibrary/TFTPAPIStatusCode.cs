namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary
{
	/// <summary>
	/// Description of TFTP StatusCode.
	/// </summary>
	public enum TFTPAPIStatusCode
	{
		/// <summary>
		/// These values are the integers callers receive. Changing one breaks any client that
		/// compares against it.
		/// </summary>
		Success = 0x00000001,
		NoUpdateForCurrentSystem = 0x00000002,
		InvalidParameter = 0x00000003,
		/// <summary>
		/// QueueFull is 100 and UnexpectedException is 1000, which leaves room above the small
		/// codes.
		/// </summary>
		QueueFull = 0x00000064,
		UnexpectedException = 0x000003E8
	}
}
