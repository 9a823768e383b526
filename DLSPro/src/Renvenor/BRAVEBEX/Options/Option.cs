namespace Renvenor.BRAVEBEX.Options
{
    /// <summary>
    /// The stamps written at the head of the program's binary serialized files.
    /// </summary>
    public static class Option
    {
        /// <summary>
        /// The version of the binary layout.
        /// </summary>
        public const ushort SerializationVersion = 1;

        /// <summary>
        /// The name of that version.
        /// </summary>
        public const string SerializationFileVersion = "DLSPro 1.0";
    }
}
