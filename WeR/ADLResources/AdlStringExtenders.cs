namespace ADLResources
{
    /// <summary>
    /// The texts of ADL reports. A text is shown as it is stored; a text that takes a value has it
    /// in place of "{0}".
    /// </summary>
    public static class AdlStringExtenders
    {
        public static string ToADLStr(this string text)
        {
            return text;
        }

        public static string ToADLStr(this string text, string value)
        {
            return text?.Replace("{0}", value);
        }
    }
}
