/*
 * Declares a class with no fields, whose constructor sets no state.
 */
namespace DataModel
{
    public class KeyWords
    {
        public KeyWords()
        {
        }
    }
}
