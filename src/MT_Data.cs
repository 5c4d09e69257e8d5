/*
 * Plain data shapes for the translation request and its JSON reply; MT_Return.data receives the
 * translated strings, of which MTClient reads only the first.
 */
namespace DradeDor
{
    public class MT_Data
    {
        public MT_Data() { }
        public string[] Texts { get; set; }
        public string source { get; set; }
        public string target { get; set; }
        public string phone { get; set; }
        public string engine { get; set; }
        public string useglossary { get; set; }
        public string password { get; set; }
        public string leadingprompt { get; set; }
    }
    public class MT_Return
    {
        public MT_Return() { }
        public string[] data { get; set; }
    }
}
