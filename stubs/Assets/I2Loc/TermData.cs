// Stands in for the I2 Localization plugin's TermData: one term and its text in each language of the source.
namespace I2.Loc
{
    public class TermData
    {
        public string Term;
        /// <summary>The term's text per language, in the order of the source's languages.</summary>
        public string[] Languages;
        /// <summary>Touch-device variants per language; null or empty where the term has none (the CSV source has none).</summary>
        public string[] Languages_Touch;
    }
}
