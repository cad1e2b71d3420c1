/*
 * Pairs a tag with its count and displays it as the tag followed by the count in parentheses, e.g.
 * "math (3)".
 */
namespace CharMapMe.Common
{
    public class ChartagGlobalInfo
    {
        public int Count { get; set; }
        public string Tag { get; set; }

        public ChartagGlobalInfo(int count, string tag)
        {
            Count = count;
            Tag = tag;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Tag, Count);
        }
    }
}
