/*
 * Pairs display text with an arbitrary value; ToString returns the text.
 */
namespace Reports.View
{
    public class ComboBoxItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
