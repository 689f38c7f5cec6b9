/*
 * Stand-in for the program's hidden strings. It decodes nothing: eg gives back the key itself as
 * text, so every call compiles and runs with a placeholder in place of the real string.
 */
public static class ResourceStrings
{
    public static string eg(int key) => key.ToString();
}
