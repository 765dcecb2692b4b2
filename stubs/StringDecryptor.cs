// Stand-in for the missing StringDecryptor, which hides the names of the license event log and
// its source. It decodes nothing and holds no text: each id gives a placeholder made of its own
// number, so one id always names the same log.
internal static class StringDecryptor
{
    public static string Decrypt(int id)
    {
        return id.ToString();
    }
}
