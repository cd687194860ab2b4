/// <summary>
/// Holds the library's fixed strings as one byte table, which the static constructor restores in
/// place by XORing each byte with its index and 170; C# runs that constructor before any getter.
/// Each GetStringEntryN decodes one UTF-8 slice on its first call and caches it in CachedStrings,
/// so later calls return the cached string. The slices are contiguous and cover all 152 bytes:
/// entry 0 takes 5 bytes from offset 0, entry 1 takes 15 from offset 5, and so on up to entry 10,
/// which takes 8 from offset 144.
/// </summary>
internal static class StringTable
{
    internal static byte[] EncodedBytes;
    internal static string[] CachedStrings;

    private static string DecodeString(int index, int startIndex, int length)
    {
        var constantValue = System.Text.Encoding.UTF8.GetString(
            EncodedBytes,
            startIndex,
            length
        );
        CachedStrings[index] = constantValue;
        return constantValue;
    }

    public static string GetStringEntry0()
    {
        var alternativeValue = CachedStrings[0];
        return alternativeValue != null ? alternativeValue : DecodeString(0, 0, 5);
    }

    public static string GetStringEntry1()
    {
        var alternativeValue = CachedStrings[1];
        return alternativeValue != null ? alternativeValue : DecodeString(1, 5, 15);
    }

    public static string GetStringEntry2()
    {
        var alternativeValue = CachedStrings[2];
        return alternativeValue != null ? alternativeValue : DecodeString(2, 20, 6);
    }

    public static string GetStringEntry3()
    {
        var alternativeValue = CachedStrings[3];
        return alternativeValue != null ? alternativeValue : DecodeString(3, 26, 17);
    }

    public static string GetStringEntry4()
    {
        var alternativeValue = CachedStrings[4];
        return alternativeValue != null ? alternativeValue : DecodeString(4, 43, 3);
    }

    public static string GetStringEntry5()
    {
        var alternativeValue = CachedStrings[5];
        return alternativeValue != null ? alternativeValue : DecodeString(5, 46, 11);
    }

    public static string GetStringEntry6()
    {
        var alternativeValue = CachedStrings[6];
        return alternativeValue != null ? alternativeValue : DecodeString(6, 57, 14);
    }

    public static string GetStringEntry7()
    {
        var alternativeValue = CachedStrings[7];
        return alternativeValue != null ? alternativeValue : DecodeString(7, 71, 22);
    }

    public static string GetStringEntry8()
    {
        var alternativeValue = CachedStrings[8];
        return alternativeValue != null ? alternativeValue : DecodeString(8, 93, 22);
    }

    public static string GetStringEntry9()
    {
        var alternativeValue = CachedStrings[9];
        return alternativeValue != null ? alternativeValue : DecodeString(9, 115, 29);
    }

    public static string GetStringEntry10()
    {
        var alternativeValue = CachedStrings[10];
        return alternativeValue != null ? alternativeValue : DecodeString(10, 144, 8);
    }

    static StringTable()
    {
        CachedStrings = new string[11];
        EncodedBytes = new byte[]
        {
            216, 223, 222, 194, 220, 226, 205, 195, 203, 197, 197, 210, 210, 241, 193, 215,
            201, 210, 215, 215, 250, 236, 212, 220, 192, 195, 252, 216, 212, 197, 213, 199,
            243, 219, 250, 230, 254, 234, 254, 249, 235, 230, 243, 192, 246, 238, 205, 235,
            243, 239, 241, 248, 242, 246, 239, 248, 224, 210, 243, 229, 255, 248, 250, 198,
            143, 153, 158, 128, 141, 138, 159, 168, 175, 179, 180, 184, 185, 176, 173, 161,
            189, 190, 172, 166, 189, 176, 178, 169, 179, 186, 190, 180, 164, 140, 196, 136,
            234, 162, 187, 233, 160, 186, 160, 161, 226, 172, 178, 225, 171, 174, 183, 182,
            179, 181, 191, 154, 145, 145, 154, 148, 149, 134, 130, 144, 130, 158, 155, 155,
            117, 103, 103, 110, 105, 102, 98, 106, 125, 96, 104, 96, 104, 105, 97, 105,
            118, 114, 107, 109, 97, 116, 121, 100
        };
        for (int i = 0; i < EncodedBytes.Length; i++)
        {
            EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 170);
        }
    }
}
