/*
 * Exception for a failed code translation; its message names the translation type and the rejected
 * input, and it can wrap a cause.
 */
namespace LORRITOR.Bumblebee.Common.Exceptions
{
    using System;

    public class MessageCodeTranslationFailedException : ApplicationException
    {
        public MessageCodeTranslationFailedException(string trnType, string inputCode, Exception exception = null) :
            base(string.Format("Code translation failed for {0}. Illegal input: {1}", trnType, inputCode), exception)
        {
        }
    }
}
