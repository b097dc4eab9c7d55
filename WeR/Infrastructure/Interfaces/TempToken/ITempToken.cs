/*
 * A token string with its issue time and a token type that has no setter.
 */
using System;

namespace WeR.Infrastructure.Interfaces.TempToken
{
    public interface ITempToken
    {
        string Token { get; set; }

        DateTime IssueTime { get; set; }

        TempTokenTypeEnum TempTokenType { get; }
    }
}
