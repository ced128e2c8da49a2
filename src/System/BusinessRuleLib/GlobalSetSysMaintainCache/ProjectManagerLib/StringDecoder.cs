/// <summary>
/// Turns Base64 text into a string by reading its bytes as little-endian UTF-16.
/// </summary>
internal class StringDecoder
{
    internal static string Decode(string encoded)
    {
        byte[] bytes = System.Convert.FromBase64String(encoded);
        return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }
}
