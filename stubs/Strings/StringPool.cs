// Stand-in for the program's pool of hidden strings, which is not part of this code and is not
// decoded: every id reads back as the placeholder "#" + id, which names the id and nothing more.
namespace Strings
{
    public static class StringPool
    {
        public static string ReadPooledString(int id)
        {
            return "#" + id;
        }
    }
}
