// Stand-in for the missing TextResources, which hides the wizard's captions, control names,
// font names and resource keys. It decodes nothing and holds no text: each id gives a
// placeholder made of its own number, so captions show placeholders.
internal static class TextResources
{
    public static string dl(int id)
    {
        return id.ToString();
    }
}
