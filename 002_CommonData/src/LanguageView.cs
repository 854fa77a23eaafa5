/*
 * Holds a language's numeric ID together with its display name; the constructor sets both, and
 * both stay publicly settable afterwards.
 */
namespace CommonData
{
    /// <summary>
    /// class used to display available languages in combobox
    /// </summary>
    public class LanguageView
    {
        #region Properties

        public int ID { get; set; }
        public string name { get; set; }
        #endregion

        #region Constructor

        public LanguageView(int id, string n)
        {
            ID = id;
            name = n;
        }
        #endregion
    }
}
