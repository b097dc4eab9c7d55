namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A field whose formatter reads its own length from the text, so the field takes the rest
    /// of the data.
    /// </summary>
    public abstract class BasicArgumentFormatterNoLength : BasicArgumentFormatter
    {
        protected BasicArgumentFormatterNoLength(int order, bool isOptional) : base(order, 0, isOptional)
        {
        }

        public override string GetSubstring(string data)
        {
            return data;
        }
    }
}
