// Stands in for UnityEngine.WWW: only its URL escaping, which the game uses.
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        // Letters, digits and - _ . ~ stay; a space becomes '+'; every other UTF-8 byte becomes %XX.
        public static string EscapeURL(string s)
        {
            StringBuilder result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_'
                    || c == '.' || c == '~')
                {
                    result.Append(c);
                }
                else if (c == ' ')
                {
                    result.Append('+');
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
            return result.ToString();
        }
    }
}
