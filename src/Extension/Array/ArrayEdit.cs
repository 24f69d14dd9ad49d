namespace Extension.Array
{
    public static class ArrayEdit
    {
        public static void Fill<T>(T[] Dest, T Value)
        {
            for (int i = 0; i < Dest.Length; i++) Dest[i] = Value;
        }

        /// <summary>
        /// Copies up to Count bytes of Src into Dest from Offset on; a shorter Src is copied whole.
        /// </summary>
        public static void WriteArray(byte[] Dest, int Offset, byte[] Src, uint Count)
        {
            System.Array.Copy(Src, 0, Dest, Offset, System.Math.Min((int)Count, Src.Length));
        }

        /// <summary>
        /// The bytes from index From to the end.
        /// </summary>
        public static byte[] ReadArrayFrom(this byte[] Src, int From)
        {
            byte[] Result = new byte[Src.Length - From];
            System.Array.Copy(Src, From, Result, 0, Result.Length);
            return Result;
        }
    }
}
